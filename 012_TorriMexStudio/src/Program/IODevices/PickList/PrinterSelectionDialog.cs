using System;
using System.Windows;
using log4net;
using TorriMex.Common.Forms;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Project;
using System.Reflection;
using TorriMex.Studio.Forms.Dialog.Filters;

namespace TorriMex.Studio.Program.IODevices.PickList
{
    /// <summary>
    /// Modal pick list of printers. The result is the chosen printer's name, not the item.
    /// </summary>
    class PrinterSelectionDialog : ISelectionDialog
    {
        private DialogWindow selectionWindow;
        private SelectionDialogContentProvider contentProvider;
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private PrinterSelectionManager printerSelectionManager;

        public PrinterSelectionDialog(object selectedPrinterName, IFilterFactory filterFactory)
        {
            // The argument must be a string or null; any other type throws InvalidCastException.
            InitDialogWindow((string)selectedPrinterName, filterFactory);
        }

        private void InitDialogWindow(string selectedPrinterName, IFilterFactory filterFactory)
        {
            printerSelectionManager = new PrinterSelectionManager();

            // The predicate decides which row matches the current printer.
            var pickListPresenter = new PickListPresenter(
                new ReadOnlyColumnBuilder(),
                false,
                GetMatchingPrinterByNamePredicate(selectedPrinterName),
                HelpWindowId.None);

            var viewModels = new MultipleElementManagerViewModel(printerSelectionManager);
            viewModels.SetFilter(filterFactory.CreateFilter());
            pickListPresenter.DataContext = viewModels;

            contentProvider = new SelectionDialogContentProvider(pickListPresenter);
            contentProvider.Title = Resources.PrinterList_s;

            selectionWindow =
                new DialogWindow(contentProvider, (IntPtr)ProjectManager.VsMainWindow, true, WindowStyle.None);
        }

        private Predicate<object> GetMatchingPrinterByNamePredicate(string printerName)
        {
            // With a null or empty name, no row ever matches.
            if (string.IsNullOrEmpty(printerName))
            {
                log.Debug("No selected printer");
                return x =>
                {  return false; };
            }

            return x =>
            {
                log.DebugFormat("Matching item {0} against {1}", x,printerName);
                // Assumes every row is a HierarchyItemView. Rows whose data is not a PrinterItem
                // never match.
                PrinterItem printerItem = ((HierarchyItemView) x).Data as PrinterItem;
                if (printerItem == null)
                {

                    log.Debug("Item is not a PrinterItem.");
                    return false;
                }

                // string.Equals is ordinal and case-sensitive, so "HP" does not match "hp".
                bool isMatch = printerItem.Name.Equals(printerName);
                if (isMatch)
                {
                    log.Debug("The printer matches the name");
                    return isMatch;
                }
                log.Debug("The printer does not match the name");
                return isMatch;
            };
        }

        #region ISelectionDialog Members

        public bool? ShowDialog()
        {
            return selectionWindow.ShowDialog();
        }

        public object SelectedItem
        {
            // Null when nothing was chosen; otherwise only the printer's name.
            get { return contentProvider.Data == null ? null : ((PrinterItem)contentProvider.Data).Name; }
        }

        #endregion
    }
}
