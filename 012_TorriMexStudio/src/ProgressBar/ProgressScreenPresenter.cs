/*
 * Presents the progress screen as dialog content: the control itself, an optional Cancel button
 * and command handling. The Cancel command or the dialog's close command sets IsCancelPressed,
 * which passes the cancel request to the native library. Every command is reported as performed,
 * and the dialog returns no data.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using TorriMex.Common.Forms;
using System.Windows;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Bridge;
using System.Windows.Input;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.ProgressBar
{
    public class ProgressScreenPresenter : ProgressScreen, IDialogContentProvider
    {
        #region members
        public readonly RoutedCommand CancelCommand = new RoutedCommand();
        #endregion members

        #region c'tor

        /// <summary>
        /// When canCancel is false, ButtonsData stays null and no button is offered. Otherwise a
        /// single right-docked Cancel button bound to CancelCommand is created, with int.MaxValue
        /// as its first argument.
        /// </summary>
        internal ProgressScreenPresenter(bool canCancel)
        {
            if (canCancel)
            {
                ButtonsData = new List<DialogButtonData>();
                ButtonsData.Add(new DialogButtonData(int.MaxValue, DockSide.Right, Studio.Properties.Resources.Cancel_s, CancelCommand, true, false, false));
            }
        }

        #endregion c'tor

        #region IDialogContentProvider Implementation

        /// <summary>
        /// Any other command changes nothing but is still reported as performed.
        /// </summary>
        public CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            if (cmd == CancelCommand || cmd == CommonCommands.CloseCommand)
            {
                IsCancelPressed = true;
                return CommandResult.PERFORMED;
            }
            return CommandResult.PERFORMED;
        }

        /// <summary>
        /// Every command is allowed at all times.
        /// </summary>
        public bool CanExecuteCommand(ICommand cmd)
        {
            return true;
        }

        public Control ContentPresenter
        {
            get { return this; }
        }

        public Size PreferredSize
        {
            get;
            set;
        }

        public Size PreferredMinimumSize
        {
            get;
            set;
        }

        public CallDefaultButtonCommandDelegate CallDefaultButtonCommand { get; set; }

        public List<DialogButtonData> ButtonsData
        {
            get;
            set;
        }

        public virtual string Title { get; set; }


        #endregion IDialogContentProvider Implementation

        #region IDialogContentProvider Members


        /// <summary>
        /// Always null, because the progress dialog produces no result data.
        /// </summary>
        public object Data
        {
            get { return null; }
        }

        #endregion

        #region IDialogContentProvider Methods
        public void PrepareToShowDialog() { }
        #endregion IDialogContentProvider Methods
    }
}
