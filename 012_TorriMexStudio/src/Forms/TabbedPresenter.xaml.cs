/*
 * Shows each child presenter as a tab of contentArea, whose items come from PresentersView.
 */
using log4net;
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Studio.Forms
{
	/// <summary>
	/// Interaction logic for TabbedPresenter.xaml
	/// </summary>
	public partial class TabbedPresenter : CompositePresenterBase
	{
		private bool showTabHeaders;

		public TabbedPresenter()
		{
			InitializeComponent();
			contentArea.ItemsSource = PresentersView;

			// The field starts false, so this assignment applies the headered style.
			ShowTabHeaders = true;
			contentArea.Padding = new System.Windows.Thickness(0);
		}

		public bool ShowTabHeaders
		{
			get { return showTabHeaders; }
			set
			{
				if (showTabHeaders != value)
				{
					showTabHeaders = value;
					// FindResource throws if the style key is missing.
					contentArea.ItemContainerStyle = (Style)FindResource(showTabHeaders ? "HeaderedTabItem" : "HeaderlessTabItem");
				}
			}
		}

		protected override void CancelControlSelection()
		{
			// Sets the tab selection back to the view's current position.
			contentArea.SelectedIndex = PresentersView.CurrentPosition;
		}
	}
}
