using TorriMex.Studio.Forms;
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Studio.JumpToRow
{
	/// <summary>
	/// Interaction logic for JumpToRowScreen.xaml
	/// </summary>
	public partial class JumpToRowScreen : PresenterBase
	{
        internal JumpToRowData jumpToRowData;
		//this member is used by the resource file as the title of the dialog
		public string Title;

		public override HelpWindowId HelpWindowId
		{
			get { return HelpWindowId.QuickAccessMenu; }
		}

		public JumpToRowScreen(JumpToRowData jumpToRowDataObj) : base()
		{
			this.Title = Properties.Resources.JumpToRow_s;
            // Set before InitializeComponent, so the JumpToRowObject binding starts against this
            // data.
            DataContext = jumpToRowData = jumpToRowDataObj;
            IsInReadOnlyMode = false;
			InitializeComponent();
		}

        private void JumpToRowObject_TextChanged(object sender, TextChangedEventArgs e)
        {
            // "0" is the initial value; selecting it makes the first keystroke replace it, so
            // typing 5 gives "5" rather than "05".
            if (JumpToRowObject.Text.Equals("0"))
            {
                JumpToRowObject.SelectAll();
            }
        }
	}
}
