/*
 * Wraps an existing MenuCommand. Checked, Enabled, Supported, Visible, Properties, CommandID and
 * both Invoke overloads all go to the original command. The base class is built with the
 * original's CommandID and the given handler. OleStatus also disables the original command when
 * the current editable form is a frameset or the selection is read-only.
 */
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Project;
using TorriMex.Studio.Designer;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;



namespace TorriMex.Studio.Designer.Menu
{
    /// <summary>
    /// wrapper handle the enabled status dynamically based on the HostSurface.
    /// </summary>
    public class MenuCommandWrapper : MenuCommand
    {
        private MenuCommand orgCommand;
        public HostSurface HostSurface { get; set; }

        /// <summary>
        /// The handler is kept only by the base class; the Invoke overrides here call the original
        /// command and not the handler.
        /// </summary>
        public MenuCommandWrapper(MenuCommand command, EventHandler handler) : base(handler, command.CommandID)
        {
            orgCommand = command;
        }

        public override bool Checked
        {
            get
            {
                return orgCommand.Checked;
            }
            set
            {
                orgCommand.Checked = value;
            }
        }

        public override bool Enabled
        {
            get
            {
                return orgCommand.Enabled;
            }
            set
            {
                orgCommand.Enabled = value;
            }
        }

        public override CommandID CommandID
        {
            get { return orgCommand.CommandID; }
        }

        public override void Invoke()
        {
            orgCommand.Invoke();
        }

        public override int OleStatus
        {
            get
            {
                // The disable is written to the original command and is never undone here. Once
                // turned off, it stays off until other code sets Enabled to true.
                if (this.HostSurface.CurrentEditableForm is DesignerFormFrameSet || ProjectManager.Instance.IsSelectedItemsReadOnly)
                {
                    Enabled = false;
                }

                // The status always comes from the original command, after any disable above has
                // taken effect.
                return orgCommand.OleStatus;
            }
        }

        public override void Invoke(object arg)
        {
            orgCommand.Invoke(arg);
        }

        protected override void OnCommandChanged(EventArgs e)
        {
            base.OnCommandChanged(e);
        }

        public override System.Collections.IDictionary Properties
        {
            get
            {
                return orgCommand.Properties;
            }
        }

        public override bool Supported
        {
            get
            {
                return orgCommand.Supported;
            }
            set
            {
                orgCommand.Supported = value;
            }
        }

        public override bool Visible
        {
            get
            {
                return orgCommand.Visible;
            }
            set
            {
                orgCommand.Visible = value;
            }
        }
    }
}
