using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using TorriMex.Common.Utils;

using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using Microsoft.VisualStudio.Shell;

using System.Windows.Forms.Integration;
using System.Windows.Forms;

namespace TorriMex.Studio
{
    /// <summary>
    /// Exposed to COM under its Guid so the shell can create the page by class id.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [Guid(Guids.guidApplicationPropertyPageString)]
    public class GartaniaApplicationPropertyPage : FreeFormPropertyPage
    {
        #region private members

        private IContainer components;
        /// <summary>
        /// Hosts the WPF properties screen inside this Windows Forms page.
        /// </summary>
        private ElementHost eh = new ElementHost();

        public TorriMex.Studio.ApplicationProperties.ApplicationPropertiesScreen applicationPropertiesScreen;
        // This static member indicates, if at least instance of this class has been initialized (doesn't indicates, if it was properly disposed).
        // It is used to avoid executing register the commands more than once.
        private static bool commandAdded = false;
        #endregion

        #region static ctor
        static GartaniaApplicationPropertyPage()
        {
        }
        #endregion

        public GartaniaApplicationPropertyPage()
        {
            // register event handlers
            RegisterEventHandlers();
            InitializeComponent();
            this.Title = TorriMex.Studio.Properties.Resources.Application_s;
        }

        #region CommandHandling
        void addCommand(CommandType Command)
        {
            CommandID menuCommandID = new CommandID(Guids.guidMagicStudioCmdSet, (int)Command.ID);
            OleMenuCommand command = new OleMenuCommand(HandleCommand, menuCommandID);
            command.BeforeQueryStatus += QueryCommandStatus;

            // commandAdded is static and shared by all pages. Only the first page that finds mcs
            // non-null adds the command, and later command objects are dropped.
            if ((mcs != null) && (commandAdded == false))
            {
                // Verify existence of mcs - it's possible that the propertiy page has not been initialized which will cause it to be null
                mcs.AddCommand(command);
                commandAdded = true; // used to enforce adding the command only once.
            }
        }

        private void HandleCommand(object sender, EventArgs e)
        {
            int cmdId = ((MenuCommand)sender).CommandID.ID;

            // Only the zoom command is acted on. Other ids are ignored.
            switch (cmdId)
            {
                case (int)StudioCommand.MGZoom:
                    // Null is passed for both arguments.
                    CommonCommands.ZoomCommand.Execute(null, null);
                    break;
            }
        }
        private void QueryCommandStatus(object sender, EventArgs e)
        {
            OleMenuCommand command = (OleMenuCommand)sender;
            int id = ((MenuCommand)sender).CommandID.ID;

            switch (id)
            {
                // Zoom is always enabled and visible whenever this page answers the status query.
                case (int)StudioCommand.MGZoom:
                    command.Enabled = true;
                    command.Visible = true;
                    break;
            }
        }
        #endregion


        private void GartaniaApplicationPropertyPage_Load(object sender, EventArgs e)
        {
            // Command registration and screen creation wait for Load rather than running in the
            // constructor.
            addCommand(new CommandType(StudioCommand.MGZoom));
            eh.Dock = DockStyle.Fill;
            applicationPropertiesScreen = new TorriMex.Studio.ApplicationProperties.ApplicationPropertiesScreen();
            eh.Child = applicationPropertiesScreen;
            // Unhooked again in UnregisterEventHandlers.
            applicationPropertiesScreen.DirtyIndicationChanged += applicationPropertiesScreen_DirtyIndicationChanged;
            this.Controls.Add(eh);
        }

        void applicationPropertiesScreen_DirtyIndicationChanged(bool newValue)
        {
            // Mirrors the screen's unsaved-changes state onto the page.
            this.IsDirty = newValue;
        }


        #region event handlers
        public override int Apply()
        {
            int errorCode = 0;

            // If the screen was never created or has been released, errorCode stays 0 and Apply
            // reports success.
            if (this.applicationPropertiesScreen != null)
            {
                //save data on presenter
                this.applicationPropertiesScreen.SaveDocData(out errorCode);
            }
            // If invalid to Save so return 1 otherwise return 0
            if (errorCode != 0)
                return 1;
            else
                return 0;
        }

       

        /// <summary>
        /// Register event handlers against the associated events
        /// </summary>
        private void RegisterEventHandlers()
        {
            this.Load += new EventHandler(this.GartaniaApplicationPropertyPage_Load);
        }

        /// <summary>
        /// Unregister event handlers against the associated events
        /// </summary>
        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            // Removing a new delegate instance works because delegates compare equal by target and
            // method.
            this.Load -= new EventHandler(this.GartaniaApplicationPropertyPage_Load);
            if (this.applicationPropertiesScreen != null)
            {
                applicationPropertiesScreen.DirtyIndicationChanged -= applicationPropertiesScreen_DirtyIndicationChanged;
            }
            // After this, Apply no longer saves anything, since the screen reference is gone.
            this.applicationPropertiesScreen = null;
        }
        #endregion



        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GartaniaApplicationPropertyPage
            // 
            this.Name = "Application Properties";
            this.Size = new System.Drawing.Size(266, 207);
            this.ResumeLayout(false);

        }
    }
}
