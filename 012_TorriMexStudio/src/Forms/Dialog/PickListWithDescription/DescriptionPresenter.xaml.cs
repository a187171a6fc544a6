/*
 * Code-behind for a presenter whose layout lives in XAML; the constructor only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using TorriMex.Studio.Repositories;

namespace TorriMex.Studio.Forms.Dialog.PickListWithDescription
{
	/// <summary>
	/// Interaction logic for DescriptionPresenter.xaml
	/// </summary>
	public partial class DescriptionPresenter : PresenterBase
	{
		public DescriptionPresenter()
		{
            InitializeComponent();
		}
	}
}
