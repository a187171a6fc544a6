using System.Windows;

namespace Torrimex.iBolt.Common.Controls.CustomError
{
    /// <summary>
    /// A message window: the text, its icon, and whether the details part is shown.
    /// </summary>
    public class CustomErrorView : Window
    {
        public string Message
        {
            get { return Content as string; }
            set { Content = value; }
        }

        public bool IsShowDetails { get; set; }

        public MessageBoxImages MessageBoxImages { get; set; }
    }
}
