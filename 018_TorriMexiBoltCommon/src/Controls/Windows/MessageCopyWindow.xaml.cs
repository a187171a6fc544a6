/*
 * Shows a connection refresh error in a dialog owned by the main window. The title, header and
 * content text come from the view model, and the user can copy the statement to the clipboard or
 * close the dialog.
 */
using System.Windows;
using Torrimex.iBolt.Common.ViewModels;

namespace Torrimex.iBolt.Common.Controls.Windows
{
    /// <summary>
    /// Interaction logic for MessageCopyWindow.xaml
    /// </summary>
    public partial class MessageCopyWindow : Window
    {
        private ConnectionRefreshErrorViewModel vm;

        public string HeaderText { get; set; }

        public string ContentText { get; set; }

        public MessageCopyWindow(ConnectionRefreshErrorViewModel vm)
        {
            Window owner = Application.Current.MainWindow;
            Owner = owner;

            InitializeComponent();
            this.vm = vm;
            if (vm != null)
            {
                Title = vm.GetTitle();
                HeaderText = vm.GetDisplayMessage();
                ContentText = vm.GetContentMessage(); ;
            }
            // The window binds to itself, and HeaderText and ContentText raise no change
            // notification, so they have to be set before this line.
            DataContext = this;
        }

        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            if (vm != null)
            {
                vm.CopyStatementToClipBord();
            }
        }
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
