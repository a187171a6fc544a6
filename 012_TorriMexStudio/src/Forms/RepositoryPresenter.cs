/*
 * Shows a repository's items in the base class's grid, styling folder header rows apart from
 * ordinary item rows. The constructor that takes a repository and a filter wraps them in a
 * MultipleElementManagerViewModel and uses it as the DataContext. The parameterless constructor
 * leaves the DataContext to be set later. Both constructors put the grid in manual edit mode and
 * install a RepositoryRowStyleSelector, which looks up row styles in the container's resources the
 * first time they are needed.
 */
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Repositories;
using System;
using System.Windows;
using System.Windows.Controls;
using log4net;

namespace TorriMex.Studio.Forms
{
	/// <summary>
	/// This presenter takes a repository as a content element and displays it using the controls offered by
	/// MultipleElementsManagerPresenter.
	/// </summary>
	public class RepositoryPresenter : MultipleElementsManagerPresenterBase
	{
		private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public RepositoryPresenter()
			: base(new AttributeAwareColumnBuilder())
		{
			BaseDataGrid.RowStyleSelector = new RepositoryRowStyleSelector();
			SetEditMode(TorriMex.Common.Controls.DataGridEditMode.Manual);
		}

		public RepositoryPresenter(RepositoryBase repository, Predicate<object> filter)
			: base(new AttributeAwareColumnBuilder())
		{
			DataContext = new MultipleElementManagerViewModel(repository, filter);
			BaseDataGrid.RowStyleSelector = new RepositoryRowStyleSelector();
			SetEditMode(TorriMex.Common.Controls.DataGridEditMode.Manual);
		}

		/// <summary>
		/// Returns true unconditionally, which turns on whatever behaviour the base class ties to
		/// this flag.
		/// </summary>
		protected override bool NotifyOtherPresenters
		{
			get { return true; }
		}
	}

	/// <summary>
	/// A style selector that distinguishes between hierarchy headers (repository folders) and
	/// data items.
	/// </summary>
	class RepositoryRowStyleSelector : StyleSelector
	{
		/// <summary>
		/// Styles are looked up lazily and cached per selector instance, so a style found once is
		/// reused for every later row and container.
		/// </summary>
		private Style folderStyle;
		private Style itemStyle;
		private bool useReadonlyStyle;

		public RepositoryRowStyleSelector()
		{
		}

		public RepositoryRowStyleSelector(bool disableFolderEditing)
		{
			// When true, header rows get "ReadOnlyFolderStyle" instead of "EditableFolderStyle".
			useReadonlyStyle = disableFolderEditing;
		}

		public override Style SelectStyle(object item, DependencyObject container)
		{
			Style resultStyle = null;

			// The item must be a HierarchyItemView; any other item type throws
			// InvalidCastException.
			if (((TorriMex.Common.ViewModel.HierarchyItemView)item).IsHeader)
			{
				// A null cache means the resource was not found yet, so a failed lookup is retried
				// on the next row.
				if (folderStyle == null)
				{
					if (useReadonlyStyle)
					{
						folderStyle = (Style)((FrameworkElement)container).TryFindResource("ReadOnlyFolderStyle");
					}
					else
					{
						folderStyle = (Style)((FrameworkElement)container).TryFindResource("EditableFolderStyle");
					}
				}

				resultStyle = folderStyle;
			}
			else
			{
				if (itemStyle == null)
				{
					itemStyle = (Style)((FrameworkElement)container).TryFindResource("RowLineStyle");
				}

				resultStyle = itemStyle;
			}

			// If no resource was found, the base StyleSelector returns null and the row keeps its
			// default style.
			if (resultStyle != null)
			{
				return resultStyle;
			}
			else
			{
				return base.SelectStyle(item, container);
			}
		}
	}
}
