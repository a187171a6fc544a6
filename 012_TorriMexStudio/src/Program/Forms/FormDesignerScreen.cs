/*
 * Presenter that hosts a form designer's Windows Forms surface inside WPF and passes most work on
 * to the wrapped IFormDesigner. The constructor puts a WindowsFormsHost in Content and subscribes
 * to each current form's FormData property changes and close event, and to the designer's
 * selection event; UnregisterEventHandlers and Dispose detach these. Commands pass three gates:
 * CanExec first blocks anything outside an allowed list when the selected items are read-only,
 * IsCommandVisible decides visibility, and HandleCommand routes designer commands to the designer
 * when it implements ICommandHandler. Selection changes are re-raised after a dispatcher delay,
 * and ResetFormData rebinds each form to a reloaded FormData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms.Integration;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Property;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using MS = TorriMex;
using DialogResult = System.Windows.Forms.DialogResult;
using Clipboard = System.Windows.Clipboard;
using Point = System.Windows.Point;
using IDataObject = System.Windows.IDataObject;
using MG = com.torrimex;
using System.Windows.Controls;
using FormsControl = System.Windows.Forms.Control;

namespace TorriMex.Studio.Program.Forms
{
    public class FormDesignerScreen : PresenterBase, IFormDesigner, IDisposable, INotifyNewSelection, IDesignerPresenter
    {
        /// <summary>
        /// Commands still allowed when ProjectManager reports the selected items as read-only;
        /// CanExec checks this list before its own switch.
        /// </summary>
        static List<StudioCommand> commandsAllowedInReadOnlyMode =
            new List<StudioCommand> { StudioCommand.Help, StudioCommand.ExternalCommand, StudioCommand.ShowZOrder, StudioCommand.IndicateParent, StudioCommand.OpenExpressionEditor, StudioCommand.ExecuteChecker,
                                      StudioCommand.ExecuteNextChecker, StudioCommand.ExecuteCheckerToEnd, StudioCommand.GotoObject, StudioCommand.ReturnFromObject, StudioCommand.GenerateFormComponent,
                                      StudioCommand.GenerateControlsAccessor, StudioCommand.OpenInVisualCode, StudioCommand.GenerateHTMLAll, StudioCommand.GenerateHTMLMetaData };

        public bool IsUnSelectingAllControls { get; set; }
        protected IFormDesigner formDesigner;
        private WindowsFormsHost windowsFormsHost;
        private bool isDisposed = false;

        public IFormDesigner FormDesigner
        {
            get { return formDesigner; }
        }

        public void InitializeEvents(Object o)
        {
            formDesigner.InitializeEvents(o);
        }
        
        public Object HostedControl
        {
            get { return formDesigner.HostedControl; }
        }

        public IDesignerHost DesignerHost
        {
            get
            {
                return FormDesigner.DesignerHost;
            }
        }

        /// <summary>
        /// Rebuilt on each read from the designer's forms, keeping their order and count, so index
        /// i here matches FormsList[i]; ResetFormData depends on that match.
        /// </summary>
        protected List<FormData> formDataCollection
        {
            get { return formDesigner.FormsList.Select(x => x.DesignerComponentPeer.ParentForm).ToList(); }
        }

        public List<DesignerForm> FormsList
        {
            get { return formDesigner.FormsList; }
        }




        public FormDesignerScreen(IFormDesigner formDesigner)
        {
            // The host stays empty until SetChildControl supplies the Windows Forms control.
            windowsFormsHost = new WindowsFormsHost();
            this.Content = windowsFormsHost;

            this.formDesigner = formDesigner;
            // Register FormData events

            foreach (FormData currFormData in formDataCollection)
            {
                // Only forms present at construction are subscribed here.
                currFormData.PropertyChanged += FormData_PropertyChanged;
                currFormData.Closed += FormData_Closed;
            }

            formDesigner.NewSelection += formDesigner_NewSelection;
        }

        /// <summary>
        /// Detaches both handlers when a form closes, so a closed FormData no longer reaches this
        /// presenter; sender is expected to be a FormData.
        /// </summary>
        private void FormData_Closed(object sender, EventArgs e)
        {
            (sender as FormData).PropertyChanged -= FormData_PropertyChanged;
            (sender as FormData).Closed -= FormData_Closed;
        }

        protected override bool ManagesKeyboardFocus
        {
            get { return false; }
        }

        /// <summary>
        /// Re-raises the designer's selection event as a routed event from this presenter.
        /// </summary>
        void formDesigner_NewSelection(object sender, NewSelectionEventArgs eventArgs)
        {
            this.RaiseEvent(eventArgs);
        }

        /// <summary>
        /// Reacts to three property names: PropList refreshes the selection, Name pushes the new
        /// name to the designer form, and a FramesLayout value change refreshes the form's
        /// collection.
        /// </summary>
        protected virtual void FormData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //when property list is changed, we should raise SelectionChanged event in order to really update the selected item
            if (e.PropertyName == "PropList")
            {
                OnSelectionChanged(this.SelectedItems);
            }

            //when the form changes its name, the form designer should be notified about it
            if (e.PropertyName == "Name")
            {
                // Requires a designer form whose peer is bound to this FormData; the new name
                // reaches that peer as its FormName property.
                FormData formDataRef = sender as FormData;
                FormsList.Find(x => x.DesignerComponentPeer.ParentForm == formDataRef).DesignerComponentPeer.ApplyProperty(PropType.FormName, formDataRef.PropList.FormName);
            }

            // need to refresh frames ZIndex due to frameLayout (absolute, stacking) changes
            if (e.PropertyName == "PropertyValue" && e is PropertyValueChangedEventArgs && ((PropertyValueChangedEventArgs)e).PropType == PropType.FramesLayout)
            {
                // The refresh runs inside one designer transaction, so the resulting control
                // changes are grouped as a single unit.
                using (DesignerHost.CreateTransaction("Change Frame Layout"))
                {
                    (sender as FormData).RefreshCollection();
                }
            }
        }

        /// <summary>
        /// Removes the PropertyChanged handler from the current forms and the selection handler,
        /// then lets the designer unregister its own handlers.
        /// </summary>
        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            foreach (FormData currFormData in formDataCollection)
            {
                currFormData.PropertyChanged -= FormData_PropertyChanged;
            }

            formDesigner.NewSelection -= formDesigner_NewSelection;
            formDesigner.UnregisterEventHandlers();
        }

        /// <summary>
        /// Sets the winFormsControl as child of this presenter
        /// </summary>
        /// <param name="winFormsControl">The control to be set as child</param>
        public void SetChildControl(FormsControl winFormsControl)
        {
            windowsFormsHost.Child = winFormsControl;
        }

        /// <summary>
        /// Determines whether the Form Designer is Dirty.
        /// </summary>
        /// <returns>True is the form is dirty, otherwise - false</returns>
        public override bool IsDocDataDirty()
        {
            // Reports clean unconditionally, and ReloadDocData and SaveDocData below do nothing,
            // so no document persistence happens in this presenter.
            return false;
        }

        public override void ReloadDocData(bool isClosing)
        {
        }

        public override void SaveDocData(out int saveCanceled)
        {
            // Zero reports that the save was not canceled.
            saveCanceled = 0;
        }

        public override IList SelectedItems
        {
            get 
            {
                // Read from the designer on each access; nothing is cached here.
                return SelectedComponents;
            }
        }

        /// <summary>
        /// HostedControl must be a DesignerForm, or the cast throws; focus is given before the base
        /// activation runs.
        /// </summary>
        public override bool Activate()
        {
            ((DesignerForm)HostedControl).Focus();
            return base.Activate();
        }
        #region ICommandTargetProvider Members
        public bool CanExecuteExternalCommand(CommandID commandID)
        {
            return formDesigner.CanExecuteExternalCommand(commandID);
        }

        public void ExecuteExternalCommand(CommandID commandID)
        {
            formDesigner.ExecuteExternalCommand(commandID);
        }
        /// <summary>
        /// gets the status of the external command from the designer
        /// </summary>
        /// <param name="commandID"> the external command ID defined by devenv </param>
        public object GetExternalCommandStatus(CommandID commandID)
        {
            return formDesigner.GetExternalCommandStatus(commandID);
        }

        /// <summary>
        /// determines if external command is visible or not ...
        /// </summary>
        /// <param name="commandID"> the external command ID defined by devenv </param>
        public bool IsExternalCommandVisible(CommandID commandID)
        {
            return formDesigner.IsExternalCommandVisible(commandID);
        }
        #endregion

        /// <summary>
        /// Does nothing when the designer does not implement ICommandHandler; the two helpers below
        /// return false in that case.
        /// </summary>
        private void FormDesignerExecuteCommand(CommandType command)
        {
            if (formDesigner is ICommandHandler)
            {
                (formDesigner as ICommandHandler).HandleCommand(command);
            }
        }

        private bool CanFormDesignerExecuteCommand(CommandType command, IUIContext context)
        {
            return ((formDesigner is ICommandHandler) && ((formDesigner as ICommandHandler).CanExec(command, context)));
        }

        private bool IsFormDesignerCommandVisible(CommandType command)
        {
            return ((formDesigner is ICommandHandler) && ((formDesigner as ICommandHandler).IsCommandVisible( command)));
        }

        /// <summary>
        /// Guarded by isDisposed so later calls do nothing; the host's child and Content are
        /// cleared before the designer itself is disposed.
        /// </summary>
        public void Dispose()
        {
            if (!isDisposed)
            {
                UnregisterEventHandlers();
                windowsFormsHost.Child = null;
                Content = null;
                formDesigner.Dispose();
            }
            isDisposed = true;
        }

        public bool IsToolboxItemSupported(object pDO)
        {
            return formDesigner.IsToolboxItemSupported(pDO);
        }

        public void InitializeSelection()
        {
            formDesigner.InitializeSelection();
        }

        #region IDesignerPresenterProvider members

       /// <summary>
       /// Both accessors go straight to the designer; setting through here keeps
       /// formDesigner_NewSelection attached, unlike SelectComponentsQuietly.
       /// </summary>
       public IList SelectedComponents 
        {
            get
            {
                return formDesigner.SelectedComponents;
            }
            set 
            {
                formDesigner.SelectedComponents = value;
            }
        }

        #endregion


        /// <summary>
        /// The designer's IsUnSelectingAllControls flag is true while the selection is cleared and
        /// then reset to just the hosted control, and false again afterwards.
        /// </summary>
        public void UnSelectAll()
        {
            formDesigner.IsUnSelectingAllControls = true;
            formDesigner.UnSelectAll();
            System.Collections.ArrayList arr = new System.Collections.ArrayList() { formDesigner.HostedControl };
            formDesigner.SelectedComponents = arr;
            formDesigner.IsUnSelectingAllControls = false;
        }

        #region AbstractPresenter command methods
        
        /// <summary>
        /// Handle the given command
        /// </summary>
        /// <param name="command"></param>
        public override void HandleCommand(CommandType command)
        {
            // Commands in the first group go to the designer's ICommandHandler, ExternalCommand is
            // run by its CommandID, and anything else is ignored.
            switch (command.ID)
            {
                case StudioCommand.Copy:
                case StudioCommand.Cut:
                case StudioCommand.Paste:
                case StudioCommand.Delete:
                case StudioCommand.Undo:
                case StudioCommand.Redo:
                case StudioCommand.ShowZOrder:
                case StudioCommand.IndicateParent:
                case StudioCommand.UnlinkParent:
                case StudioCommand.LinkParent:
                case StudioCommand.FitControlSize:
                case StudioCommand.MoveForward:
                case StudioCommand.MoveBackward:
                case StudioCommand.CheckerPreviewPane:
                case StudioCommand.CRFPreviewPane:
                case StudioCommand.GotoObject:
                case StudioCommand.ReturnFromObject:
                case StudioCommand.MobileDesignMode:
                case StudioCommand.FitToForm:
                case StudioCommand.Help:
                case StudioCommand.GenerateFormComponent:
                case StudioCommand.OpenInVisualCode:
                case StudioCommand.GenerateControlsAccessor:
                case StudioCommand.GenerateHTMLAll:
                case StudioCommand.GenerateHTMLMetaData:
                    FormDesignerExecuteCommand(command);
                    break;

                case StudioCommand.ExternalCommand:
                    // Parameters must hold a CommandID, or the cast throws.
                    ExecuteExternalCommand((CommandID)(command.Parameters));
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Chcek if the given command is executable
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public override bool CanExec(CommandType command, IUIContext context)
        {
            // whhen the IDE is in read only mode, we can disallow some of the commands here..
            if (ProjectManager.Instance.IsSelectedItemsReadOnly && !commandsAllowedInReadOnlyMode.Contains(command.ID))
            {
                return false;
            }

            // Example: Delete on a read-only selection stops at the check above; on a writable
            // selection of one button it returns true, but with a DesignerForm in the selection it
            // returns false.
            switch (command.ID)
            {
                case StudioCommand.Delete:
                    return AllSelectedItemsAreControls();

                case StudioCommand.ExternalCommand:
                    return CanExecuteExternalCommand((CommandID)(command.Parameters));

                case StudioCommand.ExecuteChecker:
                case StudioCommand.OpenExpressionEditor:
                case StudioCommand.ExecuteNextChecker:
                case StudioCommand.ExecuteCheckerToEnd:
                // These are enabled here without asking the designer.
                case StudioCommand.Help:                 
                    return true;

                case StudioCommand.ShowZOrder:
                case StudioCommand.IndicateParent:
                case StudioCommand.UnlinkParent:
                case StudioCommand.LinkParent:
                case StudioCommand.FitControlSize:
                case StudioCommand.MoveForward:
                case StudioCommand.MoveBackward:
                case StudioCommand.GotoObject:
                case StudioCommand.ReturnFromObject:
                case StudioCommand.FitToForm:
                case StudioCommand.GenerateFormComponent:
                case StudioCommand.OpenInVisualCode:
                case StudioCommand.GenerateControlsAccessor:
                case StudioCommand.GenerateHTMLAll:
                case StudioCommand.GenerateHTMLMetaData:
                    // Enabled only if the designer implements ICommandHandler and its CanExec
                    // agrees.
                    return CanFormDesignerExecuteCommand(command, context);

                // Every other command returns false, including Copy, Cut, Paste, Undo and Redo.
                default:
                    return false;
            }
        }

        bool IsTableChild(IDesignerComponent component)
        {
            if ((component == null) || (component.DesignerComponentPeer.ParentControlData == null))
                return false;
            return ((component.DesignerComponentPeer.ParentControlData.IsTable) &&
                    (!component.DesignerComponentPeer.ControlData.IsColumn));
        }

        bool AllSelectedItemsAreTableChildren()
        {
            if (this.SelectedComponents != null)
            {
                foreach (object component in this.SelectedComponents)
                {
                    if (!IsTableChild(component as IDesignerComponent))
                    {
                        return false;
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// False for a null or empty selection and for any selection holding a DesignerForm or
        /// DesignerFrame, so forms and frames never enable Delete.
        /// </summary>
        bool AllSelectedItemsAreControls()
        {
            if(this.SelectedComponents != null && this.SelectedComponents.Count > 0)
            {
                foreach(object obj in this.SelectedComponents)
                {
                    if((obj is DesignerForm) || (obj is DesignerFrame))
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the command should be visible or hidden
        /// </summary>
        /// <param name="command">The command</param>
        /// <returns>Whther the command should be vidible or hidden</returns>
        public override bool IsCommandVisible(CommandType command)
        {
            // Visibility differs from CanExec: Delete, the checker commands and the generate
            // commands are always shown, while the layout commands depend on the designer.
            switch (command.ID)
            {
                case StudioCommand.Delete:
                case StudioCommand.ExternalCommand:
                case StudioCommand.ExecuteChecker:
                case StudioCommand.OpenExpressionEditor:
                case StudioCommand.ExecuteNextChecker:
                case StudioCommand.ExecuteCheckerToEnd:
                case StudioCommand.Help:
                case StudioCommand.GenerateFormComponent:
                case StudioCommand.OpenInVisualCode:
                case StudioCommand.GenerateControlsAccessor:
                case StudioCommand.GenerateHTMLAll:
                case StudioCommand.GenerateHTMLMetaData:
                    return true;

                case StudioCommand.ShowZOrder:
                case StudioCommand.IndicateParent:
                case StudioCommand.UnlinkParent:
                case StudioCommand.LinkParent:
                case StudioCommand.FitControlSize:
                case StudioCommand.MoveForward:
                case StudioCommand.MoveBackward:
                case StudioCommand.GotoObject:
                case StudioCommand.ReturnFromObject:
                case StudioCommand.FitToForm:
                    // Hidden if the designer does not implement ICommandHandler.
                    return IsFormDesignerCommandVisible(command);

                default:
                    return false;
            }
        }
#endregion
        /// <summary>
        /// Ignores the passed list and re-reads SelectedItems when the queued call runs at Input
        /// priority, so the base sees the selection as it stands then, not as it was when the
        /// change was reported.
        /// </summary>
        protected override void OnSelectionChanged(IList newSelection)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                base.OnSelectionChanged(this.SelectedItems);
            }), System.Windows.Threading.DispatcherPriority.Input);
        }

        /// <summary>
        /// Detaches the selection handler around the assignment so setting the selection does not
        /// re-raise NewSelection from this presenter.
        /// </summary>
        public void SelectComponentsQuietly(IList newSelection)
        {
            formDesigner.NewSelection -= formDesigner_NewSelection;
            formDesigner.SelectedComponents = newSelection;
            formDesigner.NewSelection += formDesigner_NewSelection;
        }

        /// <summary>
        /// Resets the form data after a test run. 
        /// 
        /// Reloads each form's FormData, resets its info and sets it as the form's PropertyListContainer,
        /// then lets the form designer reset its own data.
        /// </summary>
        public void ResetFormData()
        {
            // Index i is shared by formDataList, formDataCollection and FormsList, all taken from
            // the designer's forms in the same order.
            List<FormData> formDataList = formDataCollection;

            if (formDataList.Count > 0)
            {
                for (int i = 0; i < formDataList.Count; i++)
                {
                    // Looks up, by the same Isn, the FormData now held in the form's collection; a
                    // null or non-FormData result leaves that form unchanged.
                    var tempFormData = formDataList[i].FormsCollection.DataElementCollection.ByIsn(formDataCollection[i].Isn) as FormData;
                    if (tempFormData != null)
                    {
                        var formDataInfo = GetNewFormDataInfo();
                        ResetInfoInFormData(tempFormData, formDataInfo);                        
                        FormDesigner.FormsList[i].DesignerComponentPeer.PropertyListContainer = tempFormData;
                    }
                }
            }

            // The designer resets its own state only after every form has been rebound.
            formDesigner.ResetFormData();
        }

        /// <summary>
        /// Gets new Info of the FormData, to be used after TestRun.
        /// </summary>
        /// <returns></returns>
        protected virtual object GetNewFormDataInfo()
        {
            // Returns null here, and ResetInfoInFormData below is empty, so unless both are
            // overridden a reset only rebinds forms.
            return null;
        }

        /// <summary>
        /// Resets the FormData Info including Form PropertyList after TestRun.
        /// </summary>
        /// <param name="formData">The FormData to reset.</param>
        /// <param name="newFormDataInfo">The new info to use</param>
        protected virtual void ResetInfoInFormData(FormData formData,object newFormDataInfo)
        { }

        public void ResetUndoRedoCounters()
        {
            formDesigner.ResetUndoRedoCounters();
        }
    }
}
