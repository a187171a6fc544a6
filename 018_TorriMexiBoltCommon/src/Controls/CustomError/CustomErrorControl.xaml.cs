/*
 * An error panel that meets IiBGeneric with fixed answers: an empty title, save always valid,
 * never dirty, an empty help key, and empty save and navigation steps. Its one action is the OK
 * button, which raises onClose when a handler is attached. onSave and onCancel are declared but
 * not raised here.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Torrimex.iBolt.Common.Controls.CustomError
{
    /// <summary>
    /// Interaction logic for CustomErrorControl.xaml
    /// </summary>
    public partial class CustomErrorControl : UserControl, IiBGeneric
    {
        public CustomErrorControl()
        {
            InitializeComponent();
        }


        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (onClose != null)
            {
                onClose();
            }
        }

        #region IiBGeneric Members

        public string GetTitle()
        {
            return string.Empty;
        }

        public event CancelData onCancel;

        public event SaveData onSave;

        /// <summary>
        /// Explicit implementations like this one are reachable only through an IiBGeneric
        /// reference, unlike GetTitle and the events, which are public members.
        /// </summary>
        bool IiBGeneric.IsSaveValid(out string CtrlName, out string ErrorMessage)
        {
            CtrlName = string.Empty;
            ErrorMessage = string.Empty;
            return true;
        }

       

        bool IiBGeneric.IsDirty()
        {
            return false;
        }

        void IiBGeneric.SaveData()
        {
            
        }

        /// <summary>
        /// Plain auto-properties that nothing in this control reads or sets.
        /// </summary>
        Common.StudioError.NavigateArgs IiBGeneric.ErrorToNavigate
        {
            get;
            set;
        }

        List<Common.StudioError.NavigateArgs> IiBGeneric.NavigateArgsErrorsCollection
        {
            get;
            set;
        }

        void IiBGeneric.NavigateToError()
        {
           
        }

        string IiBGeneric.GetHelpKey()
        {
            return string.Empty;
        }

        public event CloseWindow onClose;
        #endregion
    }
}
