/*
 * Form designer for a set of IO forms hosted in panels of one enhanced split container, which is
 * the root component. It keeps the forms' widths in sync and follows the selection by switching
 * the current editable form, expanding its panel and activating splitters for the forms in edit.
 * It works out which forms a designer transaction touches from the transaction's description text.
 * Editing commands are allowed only while every selected component belongs to the current editable
 * form, and the handlers hooked on each form in the constructor are removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.IOForms;
using TorriMex.Studio.Forms;
using Control = System.Windows.Forms.Control;

namespace TorriMex.Studio.Designer
{
    public class IOFormDesigner : FormDesigner
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Casts the root component on every access; the root must be a
        /// DesignerEnhancedSplitContainer.
        /// </summary>
        private DesignerEnhancedSplitContainer splitContainer
        {
            get { return (DesignerEnhancedSplitContainer)DesignerHost.RootComponent; }
        }

        public IOFormDesigner(HostSurfaceManager hostSurfaceManager, List<IOForm> forms, IMenuCommandService menuCommandService)
            : base(hostSurfaceManager, forms.ConvertAll(x => (IDesignerComponentData)x), menuCommandService)
        {
            // The View getter is read and its value discarded, so only the getter's side effects
            // matter before the events are registered.
            _ = HostControl.HostSurface.View;
            RegisterEvents();
        }

        private void RegisterEvents()
        {
            foreach (DesignerForm form in FormsList)
            {
                form.TextChanged += Form_TextChanged;
                ((DesignerIOFormPeer)form.DesignerComponentPeer).IOFormWidthChanged += IOFormDesigner_IOFormWidthChanged;
            }
        }

        private void UnregisterEvents()
        {
            foreach (DesignerForm form in FormsList)
            {
                form.TextChanged -= Form_TextChanged;
                ((DesignerIOFormPeer)form.DesignerComponentPeer).IOFormWidthChanged -= IOFormDesigner_IOFormWidthChanged;
            }
        }

        /// <summary>
        /// Unhooks the form handlers before the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            UnregisterEvents();
            base.Dispose();
        }
     
        /// <summary>
        /// Hides the duplicate command for IO forms; every other command falls back to the base
        /// decision.
        /// </summary>
        public override bool IsExternalCommandVisible(CommandID commandID)
        {
            switch (commandID.ID)
            {
                case (int)TorriMex.Studio.Shell.StudioMenuButtons.MsoMagicDuplicate:
                    return false;
            }
            return base.IsExternalCommandVisible(commandID);
        }

        protected override void HostSurface_NewSelection(object sender, NewSelectionEventArgs eventArgs)
        {
            // Only the first selected item decides the new current editable form, and only when it
            // is a designer component.
            if (eventArgs.NewSelection.Count > 0 && eventArgs.NewSelection[0] is IDesignerComponent)
            {
                DesignerForm newParent = ((IDesignerComponent)(eventArgs.NewSelection[0])).DesignerComponentPeer.GetParentForm();
                HostControl.HostSurface.CurrentEditableForm = newParent;
                // A panel is expanded only for a single selection; for a multi-selection no panel
                // is expanded.
                if (eventArgs.NewSelection.Count == 1)
                    EnsureVisibility((IDesignerComponent)eventArgs.NewSelection[0]);
                // An empty description skips both text checks in GetCurrentlyEditingForms, so the
                // panels come from the forms of the selected components.
                List<Panel> formsInEdit = GetCurrentlyEditingForms(string.Empty).Select(x => ((DesignerComponentPeer)x).GetParentForm().Parent as Panel).ToList();
                splitContainer.EnhancedSplitContainer.ActivateSplitters(formsInEdit);
            }
            base.HostSurface_NewSelection(sender, eventArgs);
        }

        void Form_TextChanged(object sender, EventArgs e)
        {
            splitContainer.UpdateText((DesignerForm)sender);
        }

        /// <summary>
        /// Copies the sender form's Width to every form whose width differs, so all IO forms share
        /// one width; the sender already matches and is skipped.
        /// </summary>
        private void IOFormDesigner_IOFormWidthChanged(object sender, EventArgs e)
        {
            long newWidth = ((MagicPropListBase)((DesignerIOFormPeer)sender).PropertyListContainer.PropList).Width;
            foreach (DesignerForm form in ((IDesignerContainer)DesignerHost.RootComponent).FormsList)
            {
                if (((MagicPropListBase)form.DesignerComponentPeer.ParentForm.PropList).Width != newWidth)
                    ((MagicPropListBase)form.DesignerComponentPeer.ParentForm.PropList).Width = newWidth;
            }
        }

        protected override void RefreshFormDesigner(bool refreshProperties)
        {
            foreach (DesignerForm form in ((IDesignerContainer)DesignerHost.RootComponent).FormsList)
            {
                form.DesignerComponentPeer.ParentForm.RefreshCollection(refreshProperties, true);
            }
        }

        public override List<DesignerFormPeer> GetCurrentlyEditingForms(string transactionDescription)
        {
            List<DesignerFormPeer> editedForms = new List<DesignerFormPeer>();
            if (transactionDescription.Contains("Resizing splitter with panel index"))
            {
                // The first run of digits is the panel index: a description such as "Resizing
                // splitter with panel index 2" selects Controls[2], and that panel's first control
                // must be a DesignerForm.
                int panelIndex = int.Parse(System.Text.RegularExpressions.Regex.Match(transactionDescription, @"\d+").Value);
                Control panel = splitContainer.EnhancedSplitContainer.Controls[panelIndex];
                editedForms.Add(((panel.Controls[0] as DesignerForm).DesignerComponentPeer) as DesignerFormPeer);
            }
            else if (transactionDescription.ToLower().Contains("set property") && IOForm.PropertiesAffectingAllForms.Exists(x => transactionDescription.Split('\'')[1].ToLower().Contains(x.ToString().ToLower())))
            {
                // Reached when the text between the first pair of single quotes matches an entry
                // of PropertiesAffectingAllForms, ignoring case; for example "Set property
                // 'Width'" yields Width. Every form is then treated as edited.
                editedForms.AddRange(FormsList.Select(x => (x.DesignerComponentPeer) as DesignerFormPeer));
            }
            else if (SelectedComponents.Count > 0)
            {
                // Each selected component maps to the form with the same ParentForm; a form is
                // added once even when several of its components are selected.
                foreach (IDesignerComponent comp in SelectedComponents)
                {
                    DesignerFormPeer form = (FormsList.Find(x => x.DesignerComponentPeer.ParentForm == comp.DesignerComponentPeer.ParentForm)).DesignerComponentPeer as DesignerFormPeer;
                    if (!editedForms.Contains(form))
                        editedForms.Add(form);
                }
            }
            else
                editedForms.AddRange(base.GetCurrentlyEditingForms(transactionDescription));
            return editedForms;
        }

        /// <summary>
        /// Compares the Isn of each component's ParentForm with that of the current editable form;
        /// components without ControlData are ignored, and an empty selection counts as true.
        /// </summary>
        public bool AreAllSelectedCompenentsFromCurrentForm()
        {
            DesignerForm currentEditableForm = ((IDesignerContainer)DesignerHost.RootComponent).CurrentEditableForm;
            foreach (IDesignerComponent comp in SelectedComponents)
            {
                if (comp.DesignerComponentPeer.ControlData != null && comp.DesignerComponentPeer.ControlData.ParentForm.Isn != currentEditableForm.DesignerComponentPeer.ParentForm.Isn)
                    return false;
            }
            return true;
        }

        public override bool CanExecuteExternalCommand(CommandID commandID)
        {
            switch (commandID.ID)
            {
                case (int)MenuButtonConstants.Cut:
                case (int)MenuButtonConstants.Copy:
                case (int)MenuButtonConstants.Paste:
                case (int)MenuButtonConstants.Delete:
                case (int)TorriMex.Studio.Shell.StudioMenuButtons.MsoMagicArrange:
                case (int)TorriMex.Studio.Shell.StudioMenuButtons.MsoMagicHorizontalSpace:
                case (int)TorriMex.Studio.Shell.StudioMenuButtons.MsoMagicVerticalSpacee:
                case (int)TorriMex.Studio.Shell.StudioMenuButtons.MsoMagicWizardification:
                    // Cut, copy, paste, delete and the layout commands also need a selection that
                    // is not read-only and all selected components on the current editable form.
                    if (base.CanExecuteExternalCommand(commandID) && !ProjectManager.Instance.IsSelectedItemsReadOnly)
                        return AreAllSelectedCompenentsFromCurrentForm();
                    return false;
            }
            return base.CanExecuteExternalCommand(commandID);
        }

        protected override bool CanExecuteLink()
        {
            // Linking has the same requirement that every selected component belongs to the
            // current editable form.
            return base.CanExecuteLink() && AreAllSelectedCompenentsFromCurrentForm();
        }

        /// <summary>
        /// Expands the split container panel that holds the component's form so the form is
        /// visible.
        /// </summary>
        private void EnsureVisibility(IDesignerComponent control)
        {
            Form modelForm = control.DesignerComponentPeer.GetParentForm();
            splitContainer.EnhancedSplitContainer.EnsureExpanded(modelForm.Parent as Panel);
        }
    }
}
