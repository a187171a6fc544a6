/*
 * Code-behind for a user control that, once its property-type combo box has loaded, binds the
 * combo's text to PropertyType on the combo's data context.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Program.Forms;
using log4net;

namespace TorriMex.Studio.Navigation {
	/// <summary>
	/// Interaction logic for LocateObject.xaml
	/// </summary>
	public partial class LocateObject : UserControl {
		public LocateObject() {
			InitializeComponent();
		}

		private void PropTypeCombo_Loaded(object sender, RoutedEventArgs e) {
			(sender as ComboBox).SetBinding(ComboBox.TextProperty, new Binding("PropertyType"));
		}
	}
}
