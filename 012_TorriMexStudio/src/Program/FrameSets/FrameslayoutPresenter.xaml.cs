/*
 * Code-behind for the frames layout picker. Each constructor loads the XAML and then attaches a
 * new FrameslayoutDialogViewModel, optionally preselecting a layout by its numeric value.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using com.torrimex.util;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Program.FrameSets
{
    /// <summary>
    /// Interaction logic for FramesLayoutPresenter.xaml
    /// </summary>
	public partial class FramesLayoutPresenter : PresenterBase
	{
		public FramesLayoutPresenter()
			: base()
		{
			this.InitializeComponent();
			this.DataContext = new FrameslayoutDialogViewModel();
		}

		public FramesLayoutPresenter(UInt16 selectedLayout)
			: base()
		{
			this.InitializeComponent();
			this.DataContext = new FrameslayoutDialogViewModel(selectedLayout);
		}

		/// <summary>
		/// Focuses the list on load. When a layout is preselected, it queues a move of focus to the
		/// first element inside the list, rather than running it inline.
		/// </summary>
		private void PresenterBase_Loaded(object sender, RoutedEventArgs e)
		{
			this.listBox1.Focus();
    		if ((this.DataContext as FrameslayoutDialogViewModel).SelectedLayout != null)
    		{
        		this.Dispatcher.BeginInvoke(new Action(() => { this.listBox1.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.First)); }));
    		}
		}

	}
}
