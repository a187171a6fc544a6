/*
 * A dialog content provider that shows a web verification results control with a single Close
 * button. It accepts every command and reports it as executed without acting on it. It gives a
 * fixed title and a 450 by 100 preferred size. As Data it hands back whatever list has been put in
 * its public results field, which this class never fills in itself.
 */
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Program.WebClientGenerator;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Studio.Forms.Dialog.Web.WebVerificationResults
{
    class WebVerificationResultContentProvider : IDialogContentProvider
    {
        public List<WebVerificationResult> results;
        public UserControl control;

        public WebVerificationResultContentProvider(UserControl control)
        {
            this.control = control;
        }

        public List<DialogButtonData> ButtonsData
        {
            get
            {
                // One button, docked right at order 0, bound to the common close command and
                // marked as the default button.
                return new List<DialogButtonData>{
                    new DialogButtonData(
                        0, //order
                        DockSide.Right, //side
                        Properties.Resources.Close_s, //title
                        CommonCommands.CloseCommand, //command
                        isDefault: true,
                        isCancel: false)
                };
            }
            set
            {
                // The buttons and the preferred size are fixed; assigning either one throws
                // NotSupportedException.
                throw new System.NotSupportedException();
            }
        }

        public CallDefaultButtonCommandDelegate CallDefaultButtonCommand
        {
            get;set;
        }

        public Control ContentPresenter
        {
            get
            {
                return control;
            }
        }

        public object Data
        {
            get
            {
                return this.results;
            }
        }

        /// <summary>
        /// This is the only settable size, and it stays at 0 by 0 until a caller assigns it.
        /// </summary>
        public Size PreferredMinimumSize
        {
            get;
            set;
        }

        public Size PreferredSize
        {
            get
            {
                return new Size(450, 100);
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }

        public string Title
        {
            get
            {
                return Properties.Resources.VerifyEnvironment_s;
            }
        }

        public bool CanExecuteCommand(System.Windows.Input.ICommand cmd)
        {
            return true;
        }

        public CommandResult ExecuteCommand(DialogWindow d, System.Windows.Input.ICommand cmd)
        {
            // Nothing is run here; every command is reported as MarkedAsExecuted.
            return CommandResult.MarkedAsExecuted;
        }

        public void PrepareToShowDialog()
        {

        }

    }
}
