/*
 * Opens a modal pick list of repository elements for a zoom type and reports the user's pick as a
 * display index. The zoom type is mapped to a DLL object type. That type drives the presenter
 * built by PicklistPresenterFactory. After the dialog closes, the same type selects the element
 * manager that turns the chosen element's Isn back into a display index. A selection predicate
 * built from the incoming item decides which row starts selected.
 */
using log4net;
using TorriMex.Common.Forms;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property.ComplexValues;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Utils;
using System;
using System.Dynamic;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;

namespace TorriMex.Studio.Program.Forms
{
    public class PickListDialogExtraData
    {
        public int StartDisplayIndex { get; set; }
        public bool DisableCriterias { get; set; }
        public object extraData { get; set; }
    }

    public class PickListDialog : ISelectionDialog
    {
        private DialogWindow pickListWindow;
        private SelectionDialogContentProvider contentProvider;
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set in InitDialogWindow and read again by SelectedItem, so building the list and
        /// converting the result both use the same element manager.
        /// </summary>
        private DllObjectType dllObjectType;

        /// <summary>
        /// Passes the int 1 as the selected item, so GetSelectionPredicate preselects the
        /// non-header row with display index 1; no filter factory is given.
        /// </summary>
        public PickListDialog(ZoomType zoomType, Predicate<object> filter, object extraData)
            : this(zoomType, 1, filter, null, extraData) { }

        public PickListDialog(ZoomType zoomType, object selectedItem, Predicate<object> filter, IFilterFactory filterFactory, object extraData = null)
        {
            InitDialogWindow(zoomType, selectedItem, filter, filterFactory, extraData);
        }

        private void InitDialogWindow(ZoomType zoomType, object selectedItem, Predicate<object> filter, IFilterFactory filterFactory, object extraData)
        {
            dllObjectType = ZoomTypeToDllObjectTypeConversion.GetRelatedDllObjectType(zoomType);
            log.Debug("open repository selection dialog " + dllObjectType.ToString());
            Predicate<object> selectedItemPredicate = GetSelectionPredicate(selectedItem);
            var presenter = PicklistPresenterFactory.CreateRepositoryPicklistPresenter(dllObjectType, selectedItemPredicate, filter, filterFactory, extraData);

            contentProvider = new SelectionDialogContentProvider(presenter);
            contentProvider.Title = zoomType.GetTitle();
            ((PickListPresenter)presenter.PickListPresenter).RowStyleSelector = new RepositoryRowStyleSelector();
            this.pickListWindow = new DialogWindow(contentProvider, ProjectManager.VsMainWindow, true);
        }

        public Nullable<bool> ShowDialog()
        {
            return this.pickListWindow.ShowDialog();
        }

        public object SelectedItem
        {
            get
            {
                if (contentProvider.Data == null)
                {
                    return null;
                }
                var selectedItem = (ITableElement)contentProvider.Data;
                // Gets the element manager for the object type the list was built from and
                // converts the chosen element's Isn to its display index, which is what callers
                // receive instead of the element.
                return ((MultipleElementManager)ProjectManager.Instance.MainComponent.GetElementManager(dllObjectType)).DataElementCollection.Isn2DisplayIdx(selectedItem.Isn);
            }
        }

        private Predicate<object> GetSelectionPredicate(object item)
        {
            // An int is taken as a display index; header rows are excluded so that only an element
            // row with that index matches.
            if (item is int)
            {
                return delegate (object x) { return !((HierarchyItemView)x).IsHeader && ((HierarchyItemView)x).DisplayIndex == (int)item; };
            }
            // The unwrapping steps run in this order, so a ComplexValue holding an MgModel whose
            // Model is a ComplexIsn ends up as the element that the ComplexIsn references.
            if (item is ComplexValue)
            {
                item = ((ComplexValue)item).Value;
            }
            if (item is MgModel)
            {
                item = ((MgModel)item).Model;
            }
            if (item is ComplexIsn)
            {
                item = new ComponentElementReference((ComplexIsn)item).ReferencedElement;
            }
            // Any other non-null value is matched with Equals against each row's Data.
            if (item != null)
                return delegate (object x) { return ((HierarchyItemView)x).Data.Equals(item); };

            // With nothing to match, every row passes the predicate.
            return delegate (object x) { return true; };
        }
    }
}
