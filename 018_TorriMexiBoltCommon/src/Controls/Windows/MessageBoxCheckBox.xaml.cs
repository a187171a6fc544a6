/*
 * Shows a message with a check box inside a studio window and reports how the user closed it. The
 * view model supplies the message and check box text and holds the check state. Its OK command
 * raises OnOk, while the control's uc_WindowContext_Ok and uc_WindowContext_Cancel record
 * CloseResult and raise onClose or onCancel for the host. The check state stays on the view model,
 * so it can be read from the instance passed to the constructor.
 */
using TorriMex.Studio.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Torrimex.iBolt.Common;
using Torrimex.iBolt.Common.Help;
using Torrimex.iBolt.Common.StudioError;

namespace Torrimex.iBolt.Common.Controls.Windows
{
    public partial class MessageBoxCheckBox : UserControl, IiBGeneric, IVsCommandHandler
    {
        /// <summary>
        /// Null when the parameterless constructor is used; that path also leaves DataContext
        /// unset.
        /// </summary>
        private readonly MessageBoxCheckBoxVm _messageBoxCheckBoxVm;
        public string WindowTitle
        {
            get;
            protected set;
        }
        public NavigateArgs ErrorToNavigate { get; set; }
        public List<NavigateArgs> NavigateArgsErrorsCollection { get; set; }
        /// <summary>
        /// Stays at its default value until one of the two close handlers below sets it.
        /// </summary>
        public DialogCloseResult CloseResult { get; private set; }

        public MessageBoxCheckBox()
        {
            InitializeComponent();
        }

        public MessageBoxCheckBox(string title, MessageBoxCheckBoxVm messageBoxCheckBoxVm)
        {
            _messageBoxCheckBoxVm = messageBoxCheckBoxVm;
            // DataContext is assigned before InitializeComponent, so bindings created while the
            // markup loads already see the view model.
            DataContext = _messageBoxCheckBoxVm;
            WindowTitle = title;
            InitializeComponent();
        }

        public event SaveData onSave;
        public event CancelData onCancel;

        #region IVsCommandHandler Members

        public void HandleCommand(CommandType command)
        {
            switch (command.ID)
            {
                case StudioCommand.Help:
                    HelpPage.ShowHelp(GetHelpKey());
                    break;
            }
        }

        /// <summary>
        /// Only CreateLine and DeleteLine report as executable; every other command ID, Help
        /// included, returns false.
        /// </summary>
        public bool CanExec(CommandType command)
        {
            switch (command.ID)
            {
                case StudioCommand.CreateLine:
                    return true;
                case StudioCommand.DeleteLine:
                    return true;
                default:
                    return false;
            }
        }

        public string GetTitle()
        {
            return WindowTitle;
        }

        #endregion

        public virtual string GetHelpKey()
        {
            return "";
        }

        #region IiBGeneric Members

        public virtual bool IsSaveValid(out string ctrlName, out string errorMessage)
        {
            ctrlName = string.Empty;
            errorMessage = string.Empty;
            return true;
        }

        public virtual bool IsDirty()
        {
            return false;
        }

        /// <summary>
        /// Raises onSave with a null first argument and true when a handler is attached; nothing
        /// else is saved here.
        /// </summary>
        public virtual void SaveData()
        {
            if (onSave != null)
                onSave(null, true);
        }

        public void NavigateToError()
        {
        }

        #endregion

        #region Events

        public event CloseWindow onClose;

        public void uc_WindowContext_Ok()
        {
            CloseResult = DialogCloseResult.OK;
            if (onClose != null)
                onClose();
        }

        /// <summary>
        /// Unlike the OK path, this raises onCancel rather than onClose, so a host that listens
        /// only to onClose is not notified of a cancel.
        /// </summary>
        public void uc_WindowContext_Cancel()
        {
            CloseResult = DialogCloseResult.Cancel;
            if (onCancel != null)
                onCancel();
        }

        #endregion
    }

    public class MessageBoxCheckBoxVm : INotifyPropertyChanged
    {
        private MessageBoxImage _messageBoxImage;
        public ICommand ClickOkCommand { get; set; }
        public event CloseWindow OnOk;
        private string _messageText;

        public string MessageText
        {
            get { return _messageText; }
            set
            {
                // Setting the same string again raises no PropertyChanged.
                if (value != _messageText)
                {
                    _messageText = value;
                    OnPropertyChanged("MessageText");
                }
            }
        }

        private string _checkBoxText;

        public string CheckBoxText
        {
            get
            {
                return _checkBoxText;
            }
            set
            {
                if (value != _checkBoxText)
                {
                    _checkBoxText = value;
                    OnPropertyChanged("CheckBoxText");
                }
            }
        }

        /// <summary>
        /// Plain auto-property: assigning it in code raises no PropertyChanged.
        /// </summary>
        public bool WarningCheckIsChecked { get; set; }

        public MessageBoxCheckBoxVm(string messageText, string checkBoxText)
        {
            ClickOkCommand = new RelayCommand(OkCommandExecute, param => OkCommandCanExecute());
            // Backing fields are written directly, so no change notification fires during
            // construction.
            _messageText = messageText;
            _checkBoxText = checkBoxText;
        }

        #region Event handlers

        protected virtual void OkCommandExecute(object obj)
        {
            Ok();
        }

        protected virtual bool OkCommandCanExecute()
        {
            return true;
        }

        protected virtual void Ok()
        {
            if (OnOk != null)
                OnOk();
        }

        #endregion

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local means a handler removed on another thread between
            // the null check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        #endregion
    }
}
