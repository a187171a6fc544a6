/*
 * Shows the project's programs in a pick list inside an OK/Cancel dialog and reports which ones
 * are checked. The check state is not kept by the dialog: it lives in the IsSelected flag of the
 * repository's TaskHeader items. The constructor sets flags for the Isns passed in, and
 * SelectedItem reads every flagged item back. Flags left by earlier use stay set until
 * ClearProgramSelection resets them, so they also show up in SelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Forms.Dialog.Web.GenerateWebApplication
{
    internal class ProgramsSelectionDialog : ISelectionDialog
    {
        private static ZoomType zoomType = ZoomType.SelectProgram;

        private DialogWindow programListWindow;

        /// <summary>
        /// Derived from the static zoomType when the field is initialised, so every instance works
        /// on the same repository.
        /// </summary>
        private DllObjectType dllObjectType = ZoomTypeToDllObjectTypeConversion.GetRelatedDllObjectType(zoomType);

        public object SelectedItem
        {
            get
            {
                // Returns a List<int> typed as object, empty when nothing is flagged, in
                // repository order.
                List<int> list = new List<int>();
                foreach (TaskHeader item in ((RepositoryBase)ProjectManager.Instance.MainComponent.GetElementManager(dllObjectType, createIfNeeded: true)).DataElementCollection.Items)
                {
                    if (item.IsSelected)
                    {
                        list.Add(item.Isn);
                    }
                }
                return list;
            }
        }

        public ProgramsSelectionDialog(List<int> selectedItem, Predicate<object> canSelectItem, Predicate<object> filter, IFilterFactory filterFactory)
        {
            InitWindow(selectedItem, canSelectItem, filter, filterFactory);
        }

        /// <summary>
        /// Clears every flagged program in the repository, including flags this instance did not
        /// set.
        /// </summary>
        public void ClearProgramSelection()
        {
            foreach (TaskHeader item in ((RepositoryBase)ProjectManager.Instance.MainComponent.GetElementManager(dllObjectType, createIfNeeded: true)).DataElementCollection.Items)
            {
                if (item.IsSelected)
                {
                    item.IsSelected = false;
                }
            }
        }

        public bool? ShowDialog()
        {
            return programListWindow.ShowDialog();
        }

        private void SetSelectedProgramsCheckBoxTrue(List<int> selectedProgramsIsn)
        {
            // Only sets flags and never clears them. An Isn with no matching program is ignored,
            // and a matched item that is not a TaskHeader makes the cast throw
            // InvalidCastException.
            foreach (ITableElement item in ((RepositoryBase)ProjectManager.Instance.MainComponent.GetElementManager(dllObjectType, createIfNeeded: true)).DataElementCollection.Items.Where((ITableElement x) => selectedProgramsIsn.Contains(x.Isn)))
            {
                ((TaskHeader)item).IsSelected = true;
            }
        }

        private void InitWindow(List<int> selectedProgramsIsn, Predicate<object> canSelectItem, Predicate<object> filter, IFilterFactory filterFactory)
        {
            // A null list leaves the existing flags as they are.
            if (selectedProgramsIsn != null)
            {
                SetSelectedProgramsCheckBoxTrue(selectedProgramsIsn);
            }
            PickListWithDescription.PickListWithDescription pickListWithDescription = PicklistPresenterFactory.CreateProgramSelectionPickListPresenter(dllObjectType, canSelectItem, (object x) => true, filter, filterFactory);
            // Turns off the grid's own multi-row selection; the chosen set is read from the items'
            // IsSelected flags instead.
            pickListWithDescription.PickListPresenter.BaseDataGrid.IsMultiSelectionAllowed = false;
            OKCancelContentProvider oKCancelContentProvider = new OKCancelContentProvider(null)
            {
                ContentPresenter = pickListWithDescription,
                PreferredSize = new System.Windows.Size(400.0, 630.0)
            };
            oKCancelContentProvider.Title = zoomType.GetTitle();
            // The window is built once, owned by the Visual Studio main window, and reused by
            // ShowDialog.
            programListWindow = new DialogWindow(oKCancelContentProvider, (IntPtr)ProjectManager.VsMainWindow, true, System.Windows.WindowStyle.None);
        }
    }
}
