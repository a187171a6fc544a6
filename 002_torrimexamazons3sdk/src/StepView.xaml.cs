/*
 * Code-behind for the step's WPF configuration dialog, plus the view model its controls bind to.
 * The view answers the host's dirty, valid and close questions, forwarding them and the picklist
 * clicks to the StepViewModel in its DataContext. The view model keeps the step's StepData as
 * OriginalData and edits a Clone of it as WorkData until CommitChanges copies it back. Each output
 * shows as an enum choice backed by a logical flag and a variable name.
 */
using TorriMex.Studio.Forms;
using Torrimex.iBolt.Common;
using Torrimex.iBolt.Common;
using Torrimex.iBolt.Common.StudioError;
using TorriMex.Integration.UserComponents.Interfaces;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using System.Security.Cryptography.X509Certificates;


namespace torrimex.amazons3.sdk
{
    /// <summary>
    /// Interaction logic for StepView.xaml
    /// </summary>
    public partial class StepView : UserControl, IiBGeneric, IVsCommandHandler
    {
        public DialogCloseResult CloseResult { get; private set; }

        /// <summary>
        /// Casts whatever is in DataContext, so a StepViewModel must be set there before IsDirty or
        /// any click handler runs. Another type throws InvalidCastException, and an unset one gives
        /// a NullReferenceException at the call.
        /// </summary>
        private StepViewModel ViewModel
        {
            get { return (StepViewModel)this.DataContext; }
        }

        public StepView()
        {
            InitializeComponent();
        }

        public NavigateArgs ErrorToNavigate { get; set; }
        public List<NavigateArgs> NavigateArgsErrorsCollection { get; set; }

        public event SaveData onSave;
        public event CancelData onCancel;
        public event CloseWindow onClose;

        /// <summary>
        /// No command is offered: this returns false for each command, and HandleCommand below
        /// ignores any command it gets.
        /// </summary>
        public bool CanExec(CommandType command)
        {
            return false;
        }

        public string GetHelpKey()
        {
            return String.Empty;
        }

        public string GetTitle()
        {
            return "Configuration";
        }

        public void HandleCommand(CommandType command)
        {
        }

        public bool IsDirty()
        {
            return ViewModel.DataWasChanged();
        }

        /// <summary>
        /// Passes whenever CheckDetails does, and that returns true in every case; the control name
        /// is fixed and the message stays empty.
        /// </summary>
        public bool IsSaveValid(out string ctrlName, out string errorMessage)
        {
            ctrlName = "NC";
            errorMessage = String.Empty;
            return  ViewModel.CheckDetails();
        }

        public void NavigateToError()
        {
        }

        /// <summary>
        /// Marks the close as OK; Configure then commits the edits and reports the change.
        /// </summary>
        public void SaveData()
        {
            CloseResult = DialogCloseResult.OK;
        }

        /// <summary>
        /// CloseResult is set before onCancel is raised, so handlers already see the cancel result.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            CloseResult = DialogCloseResult.CancelButtonClicked;
            onCancel?.Invoke();
        }

        /// <summary>
        /// Only raises onClose; CloseResult is left as it was and becomes OK only when SaveData is
        /// called.
        /// </summary>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            onClose?.Invoke();
        }

        private void setOperationSuccess(object sender, RoutedEventArgs e)
        {
            ViewModel.editOperationSuccess(sender);
        }
        /// <summary>
        /// Both this handler and setOperationSuccessAmazonS3 open the Boolean picklist for the same
        /// output.
        /// </summary>
        private void setOperationSuccessLogical(object sender, RoutedEventArgs e)
        {
            this.ViewModel.editOperationSuccessAmazonS3(sender);
        }
        private void setOperationSuccessAmazonS3(object sender, RoutedEventArgs e)
        {
            ViewModel.editOperationSuccessAmazonS3(sender);
        }
    }

    internal class StepViewModel : System.ComponentModel.INotifyPropertyChanged
    {

        private string resourceName;
        private bool isDesign;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected StepData WorkData
        {
            get;
            private set;
        }
        protected StepData OriginalData
        {
            get;
            private set;
        }

        protected ISDKStudioUtils Utils { get; private set; }

        public string ResourceName
        {
            get { return resourceName; }
            set
            {
                resourceName = value;
                OnPropertyChanged("ResourceName");
            }
        }
        public bool IsDesign
        {
            get { return isDesign; }
            set
            {
                isDesign = value;
                OnPropertyChanged("IsDesign");
            }
        }

        public OperationSuccessEnum OperationSuccess
        {
            get
            {
                // A false flag maps to None and a true flag to Variable; no other value comes out
                // of the getter.
                if (!this.WorkData.useOperationSuccess.GetLogical())
                {
                    return OperationSuccessEnum.None;
                }
                else
                    return OperationSuccessEnum.Variable;
            }
            set
            {
                // Any value other than Variable clears the flag, so it reads back as None.
                this.WorkData.useOperationSuccess.SetLogical(value == OperationSuccessEnum.Variable);
                // The value assigned is ignored by the Need setter, which only raises its change
                // notice. Bound controls then re-read the getter, which derives the value from the
                // flag just written.
                this.NeedOperationSuccessVariable = this.WorkData.useOperationSuccess.GetLogical();
                OnPropertyChanged("OperationSuccess");
            }
        }
        public OperationSuccessEnumAmazonS3 OperationSuccessAmazonS3
        {
            get
            {
                if (!this.WorkData.useOperationSuccessAmazonS3.GetLogical())
                {
                    return OperationSuccessEnumAmazonS3.None;
                }
                else
                    return OperationSuccessEnumAmazonS3.Variable;
            }
            set
            {
                this.WorkData.useOperationSuccessAmazonS3.SetLogical(value == OperationSuccessEnumAmazonS3.Variable);
                // Same refresh as in OperationSuccess, for the AmazonS3 flag.
                this.NeedOperationSuccessVariableAmazonS3 = this.WorkData.useOperationSuccessAmazonS3.GetLogical();
                OnPropertyChanged("OperationSuccessAmazonS3");
            }
        }

        public string OperationSuccessVariable
        {
            get { return WorkData.operationSuccess.GetValue(); }
            set
            {
                WorkData.operationSuccess.SetValue(value);
                OnPropertyChanged("OperationSuccessVariable");
            }
        }

        public string OperationSuccessVariableAmazonS3
        {
            get { return WorkData.operationSuccessAmazonS3.GetValue(); }
            set
            {
                WorkData.operationSuccessAmazonS3.SetValue(value);
                OnPropertyChanged("OperationSuccessVariableAmazonS3");
            }
        }
        /// <summary>
        /// Computed from the flag each time it is read; there is no stored value behind it.
        /// </summary>
        public bool NeedOperationSuccessVariable
        {
            get => this.OperationSuccess == OperationSuccessEnum.Variable;
            set => OnPropertyChanged("NeedOperationSuccessVariable");
        }
        public bool NeedOperationSuccessVariableAmazonS3
        {
            get => this.OperationSuccessAmazonS3 == OperationSuccessEnumAmazonS3.Variable;
            set => OnPropertyChanged("NeedOperationSuccessVariableAmazonS3");
        }

        /// <summary>
        /// Edits go to the clone only, so model is not written until CommitChanges.
        /// </summary>
        public StepViewModel(StepData model, ISDKStudioUtils utils, IReadOnlyResourceConfiguration resourceData)
        {
            this.Utils = utils;
            OriginalData = model;
            WorkData = model.Clone();

            // Exact, case-sensitive match: only the text "True" turns design mode on, and any
            // other text or null gives false.
            this.IsDesign = (Utils.GetSystemProperty("IsStudioInDesignMode") == "True");
        }

        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public bool DataWasChanged()
        {
            return !WorkData.HasSameValues(OriginalData);
        }
        public virtual void CommitChanges()
        {
            // CopyFrom hands over WorkData's objects, so afterwards both properties refer to the
            // same objects. DataWasChanged then returns false from that point on, since later
            // edits go into objects both share.
            OriginalData.CopyFrom(WorkData);
        }

        internal bool CheckDetails()
        {
            return true;
        }

        /// <summary>
        /// Wraps the current name in a temporary Variable so the picklist opens on it, and limits
        /// the list to Alpha variables. The pick is written back through the property so the change
        /// notice is raised.
        /// </summary>
        internal void editOperationSuccess(object sender)
        {
            var var = new TorriMex.Integration.UserComponents.Variable();
            var.SetValue(OperationSuccessVariable);
            var rVar = Utils.OpenVariablePicklist(var, TorriMex.Integration.UserComponents.VariableFilter.Normal, TorriMex.Integration.UserComponents.DataType.Alpha);
            OperationSuccessVariable = rVar.GetValue();
        }
        internal void editOperationSuccessAmazonS3(object sender)
        {
            var var = new TorriMex.Integration.UserComponents.Variable();
            var.SetValue(OperationSuccessVariableAmazonS3);
            // Filtered to Boolean, matching the data type declared for operationSuccessAmazonS3 in
            // StepData.
            var rVar = Utils.OpenVariablePicklist(var, TorriMex.Integration.UserComponents.VariableFilter.Normal, TorriMex.Integration.UserComponents.DataType.Boolean);
            OperationSuccessVariableAmazonS3 = rVar.GetValue();
        }
    }
}
