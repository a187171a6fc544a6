/*
 * Lets the user pick one object of the DLL object type tied to a zoom type, and maps between that
 * object and an integer display index. The constructor unboxes the incoming index into a
 * ComponentElementReference to get the key of the row to preselect. InitDialogWindow then builds
 * the pick list, its view model (filtered by DefaultDataFilter) and the modal window, all once.
 * ShowDialog must run before SelectedItem is read, because SelectedItem turns the picked row back
 * into an index of the same kind. Subclasses narrow the rows by overriding DefaultDataFilter.
 */
using System;
using System.Windows;
using TorriMex.Common.Forms;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Forms.Dialog
{
	class ComponentsSupportedMagicObjectSelectionDialog: ISelectionDialog
	{
		DialogWindow selectionWindow;
		SelectionDialogContentProvider contentProvider;
		/// <summary>
		/// Set once in the constructor and reused by SelectedItem, so the returned index is built
		/// from the same kind of reference as the incoming one.
		/// </summary>
		DllObjectType dllObjectType;

        public ComponentsSupportedMagicObjectSelectionDialog(ZoomType zoomType, object selectedItem, 
                Predicate<Object> filter, IFilterFactory filterFactory)
		{
			dllObjectType = ZoomTypeToDllObjectTypeConversion.GetRelatedDllObjectType(zoomType);

			ComponentElementReference reference = new ComponentElementReference(ProjectManager.DllObjectTypetoMagicObjects(dllObjectType));
			// selectedItem must be a boxed int; a null or any other type makes the unboxing throw
			// before the window is built.
			reference.DisplayIndex = (int)selectedItem;

			InitDialogWindow(zoomType, reference.ReferencedElementKey, filter, filterFactory);
		}

        void InitDialogWindow(ZoomType zoomType, ComplexIsn selectedItemIsn, 
            Predicate<Object> canSelectItem, IFilterFactory filterFactory)
		{
			// The model zoom types get a Name/Class/Attribute layout; every other zoom type gets
			// Name/Description.
			string[] columns = new string[] { "Name", "Description" };
			if (zoomType == ZoomType.SelectAllModels ||
				zoomType == ZoomType.SelectModels)
				columns = new string[] { "Name", "Class", "Attribute" };

			PickListWithDescription.PickListWithDescription picklist = new PickListWithDescription.PickListWithDescription(
				new ReadOnlyColumnBuilder(columns),
				false,
				x =>
                    {
                        // A row counts as the preselected one when its referenced key equals the
                        // key derived from the incoming index; rows with no reference never match.
                        return ((ComponentItemView)x).ReferencedItem != null &&
                               ((ComponentItemView)x).ReferencedItem.ReferencedElementKey.Equals(selectedItemIsn);
                    },
				HelpWindowId.None,
				null);

			// Taking the method as a delegate keeps virtual dispatch, so a subclass override is
			// the filter handed to the view model factory.
			Predicate<object> defaultDataFilter = DefaultDataFilter;

		    picklist.DataContext = new PickListViewModel(
		            new ComponentsSupportedMagicObjectsViewModelFactory().CreateViewModel(
		                dllObjectType, 
		                defaultDataFilter, 
		                filterFactory,
		                canSelectItem, 
		                new ReadOnlyCompositeEditingStrategy(),
		                null), 
		            new CommentViewModel()
		            );

			((PickListPresenter)picklist.PickListPresenter).CanPickItemCallback = canSelectItem;

			contentProvider = new SelectionDialogContentProvider(picklist);

			contentProvider.Title = zoomType.GetTitle();
			((PickListPresenter)picklist.PickListPresenter).RowStyleSelector = new RepositoryRowStyleSelector(true);
			selectionWindow = new DialogWindow(contentProvider, ProjectManager.VsMainWindow, true, WindowStyle.None);
        }

		public bool? ShowDialog()
        {
            return selectionWindow.ShowDialog();
        }

		public object SelectedItem
		{
			get
			{
				// With no picked data the property returns null instead of an index.
				if (contentProvider.Data == null)
				{
					return null;
				}
				ITableElement element = (ITableElement)contentProvider.Data;
				ComponentElementReference reference = new ComponentElementReference(ProjectManager.DllObjectTypetoMagicObjects(dllObjectType));
				// ComponentGlobalIsn is copied only for items exposed from a component; for other
				// items the reference keeps its default value.
				if (contentProvider.Data is IComponentExposedItem)
				{
					reference.ReferencedElementKey.ComponentGlobalIsn = ((IComponentExposedItem)contentProvider.Data).ComponentGlobalIsn;
				}
				reference.ReferencedElementKey.Isn = element.Isn;
				// This reverses the constructor's mapping: the key rebuilt from the picked row is
				// turned back into a display index.
				return reference.DisplayIndex;
			}
		}

		virtual protected bool DefaultDataFilter(Object obj)
		{
			// Only inner data sources are hidden; every other object, including non-data-source
			// rows, passes.
			if (obj is TorriMex.Studio.Repositories.Tables.DataSourceDefinition &&
			((TorriMex.Studio.Repositories.Tables.DataSourceDefinition)obj).IsInnerDataSource)
			{
				return false;
			}
			return true;
		}
	}
}
