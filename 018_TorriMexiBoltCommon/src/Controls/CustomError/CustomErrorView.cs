using System.Windows;
using System.Windows.Media;
using Torrimex.iBolt.Common.Controls.Windows;

namespace Torrimex.iBolt.Common.Controls.CustomError
{
    /// <summary>
    /// A message window hosting CustomErrorControl: the text, its icon, whether the details part is
    /// shown, and the OK button that closes it.
    /// </summary>
    public class CustomErrorView : Window
    {
        private readonly CustomErrorControl errorControl = new CustomErrorControl();
        private MessageBoxImages messageBoxImages;

        public CustomErrorView()
        {
            Content = errorControl;
            errorControl.onClose += Close;
        }

        public string Message
        {
            get { return errorControl.txbExpanderHeader.Text; }
            set { errorControl.txbExpanderHeader.Text = value; }
        }

        public bool IsShowDetails
        {
            get { return errorControl.txtDetailedError.Visibility == Visibility.Visible; }
            set { errorControl.txtDetailedError.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// The window's icon: the system icon of that name, none for None.
        /// </summary>
        public MessageBoxImages MessageBoxImages
        {
            get { return messageBoxImages; }
            set
            {
                messageBoxImages = value;
                Icon = value == MessageBoxImages.None ? null : (ImageSource)new MessageBoxIconConverter().Convert(null, null, value, null);
            }
        }
    }
}
