/*
 * Shows a task's IOForms in a grid and keeps FormReports, a list of report numbers as strings with
 * no duplicates, for other controls to bind to. The constructor builds the composite view model
 * over the task's IOForms, selects the first row, fills the report list and then subscribes to
 * AfterChange and to the collection's PropertyChanged. Changes to InterfaceType or ReportNumber
 * and Replace actions are passed on through OnPresenterDataChanged. Every AfterChange and every
 * ReportNumber property notification rebuilds the report list.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program.IOForms
{
    public class IOFormTablePresenter : MultipleElementsManagerPresenterBase
    {

        private ObservableCollection<string> formReports = new ObservableCollection<string>();

        public IOFormTablePresenter(Task task, IColumnBuilder columnBuilder, bool focusGrid) : base(columnBuilder)
        {
            // The delegate makes each task's IOForms the source collection, and the filter x =>
            // true keeps every item.
            this.DataContext = CompositeViewModel = TaskCompositeViewModelFactory.Create(task,
                    delegate(Task x)
                    {
                        return x.IOForms;
                    },
                    x => true);
            BaseDataGrid.RowStyleSelector = new TaskItemRowStyleSelector();
            // The first row is made current before the report list is filled and before any
            // handlers are attached.
            MultipleElementManagerViewModel.MoveCurrentToFirst();
            FillFormReports();
            MultipleElementManagerViewModel.AfterChange += MultipleElementManagerViewModel_AfterChange;
            task.IOForms.PropertyChanged += IOForms_PropertyChanged;
        }

        private void IOForms_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var sourceProperty = e.PropertyName;
            switch (sourceProperty)
            {
                case "InterfaceType":
                case "ReportNumber":
                    // Only these two property names are forwarded, and the property name goes with
                    // them; all other names are ignored.
                    OnPresenterDataChanged(MultipleElementManager.GetDataChangeEventArgs(e.PropertyName));
                    break;
            }
        }

        void MultipleElementManagerViewModel_AfterChange(object sender, DataElement.CollectionChangeEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Replace:
                    OnPresenterDataChanged(MultipleElementManager.GetDataChangeEventArgs());
                    break;
            }

            // This runs for every action, not only Replace, so adds and removes also refresh the
            // report list.
            FillFormReports();
        }

        private void FillFormReports()
        {
            // The list is rebuilt from scratch in NonGroupItems order, and the first occurrence of
            // a report wins: forms with reports 2, 1, 2 give "2", "1".
            formReports.Clear();
            foreach (ITableElement ioFormData in MultipleElementManagerViewModel.NonGroupItems)
            {
                // Every non-group item is cast to IOForm, so any other element type throws
                // InvalidCastException here.
                ushort report = (ushort)((IOForm)ioFormData).ReportNumber;
                if (!formReports.Contains(report.ToString()))
                {
                    formReports.Add(report.ToString());
                }
            }
        }

        public ObservableCollection<string> FormReports
        {
            get { return formReports; }
        }

        public IOForm GetIOFormFromReport(int report)
        {
            // Returns the first form whose ReportNumber equals the argument, or null when no form
            // has it.
            return MultipleElementManagerViewModel.NonGroupItems.FirstOrDefault(formData => ((IOForm)formData).ReportNumber == report) as IOForm;
        }

        public override void RefreshDisplayBindings(DataChangeEventArgs e)
        {
            var collectionEventArgs = e as CollectionDataChangeEventArgs;
            if (collectionEventArgs != null)
            {
                // Collection changes for this manager's own type or for the Program type refresh
                // the whole view, and other collections go to the base. In both cases the method
                // returns without checking property changes.
                if ((collectionEventArgs.CollectionIdentifier == MultipleElementManager.DllObjectType
                    || collectionEventArgs.CollectionIdentifier == DataElement.DllObjectType.Program))
                        MultipleElementManagerViewModel.Refresh();
                else
                    base.RefreshDisplayBindings(e);
                return;
            }
            var propertyEventArgs = e as PropertyDataChangeEventArgs;
            if (propertyEventArgs != null)
            {
                switch (propertyEventArgs.propertyName)
                {
                    case "ReportNumber":
                        // Both a renamed report and a new one can change the distinct set, so the
                        // whole list is rebuilt.
                        FillFormReports();
                        break;
                }
            }

        }

        public override void MoveToRow(object item)
        {
            // Row moves are ignored while the presenter is not visible.
            if (IsVisible)
                base.MoveToRow(item);
        }

        protected override bool NotifyOtherPresenters
        {
            get
            {
                // The value is always true, whatever the state.
                return true;
            }
        }

        public MultipleElementManagerViewModelComposite CompositeViewModel
        {
            get;
            private set;
        }
    }
}
