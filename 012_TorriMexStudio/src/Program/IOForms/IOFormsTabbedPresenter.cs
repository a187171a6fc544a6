/*
 * Hosts the IOForm table under the key "IOFormTable" together with one designer presenter per
 * "report interfaceType" key. Tab headers are hidden, and a toolbar switches between the table and
 * the designers. MoveToDesigner commits any grid edit, collects the forms that share the selected
 * form's report number and interface type, orders them by area and gives them all the same width.
 * It then either creates a designer through the factory or brings an existing designer into line
 * by adding, deleting and reordering forms. The toolbar combo lists the table's report numbers and
 * jumps to the matching designer. Handlers on IOForms collections and on each IOForm's
 * PropertyChanged are attached as forms and tasks come in, and Dispose removes them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using com.torrimex.controls;
using com.torrimex.util;
using log4net;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using Button = System.Windows.Controls.Button;
using ITableElement = TorriMex.Studio.DataElement.ITableElement;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;

namespace TorriMex.Studio.Program.IOForms
{
    public class IOFormsTabbedPresenter : TabbedPresenter, IDesignerPresenter, IFormsTabbedPresenter
    {
        #region members

        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private IPresenterFactory ioFormDesignerPresenterFactory;
        protected ToolBar toolBar;

        private ComboBox comboBox
        {
            // This relies on the item order built in CreateToolBar: the designer button, the list
            // button and the label come first, so the combo sits at index 3. Inserting a toolbar
            // item before it breaks this lookup.
            get { return toolBar.Items[3] as ComboBox; }
        }
        private Button toDesignerButton;

        public ToolBar ToolBar
        {
            get { return toolBar; }
        }

        protected ushort initialReportNumber;

        protected Task task;
        protected Task zoomedTask;
        public IOFormTablePresenter IOFormTable { get; set; }

        private IOForm currentIOForm
        {
            // This is null whenever the table's current element is not an IOForm.
            get { return IOFormTable.MultipleElementManagerViewModel.CurrentTableElement as IOForm; }
        }

        /// <summary>
        /// These are the forms the designer shows, in display order. PrepareFormListAndSetMaxWidth
        /// rebuilds the list, and so does the removal of a form from a watched collection.
        /// </summary>
        private List<IOForm> FormList { get; set; }
        #endregion


        public IOFormsTabbedPresenter(Task task, Task zoomedTask, IPresenterFactory formDesignerPresenterFactory, ushort initialReportNumber)
        {
            this.initialReportNumber = initialReportNumber;
            ioFormDesignerPresenterFactory = formDesignerPresenterFactory;
            ShowTabHeaders = false;
            this.task = task;
            this.zoomedTask = zoomedTask;
            // The table shows the zoomed task's forms, while task is used for the main-program
            // check. The table has to exist before CreateToolBar, because the combo binds to it.
            // The toolbar has to exist before MoveToDesignerInit, because that method sets
            // toDesignerButton.
            IOFormTable = new IOFormTablePresenter(zoomedTask, new Builders.AttributeAwareColumnBuilder(), true);
            AddPresenter("IOFormTable", IOFormTable, -1);
            CreateToolBar();
            MoveToDesignerInit(task);

            IOFormTable.MultipleElementManagerViewModel.CurrentChanged += IODisplayFormsTabbedPresenter_CurrentChanged;
            IOFormTable.MultipleElementManagerViewModel.CollectionChanged += IODisplayFormsTabbedPresenter_CollectionChanged;
        }

        void IODisplayFormsTabbedPresenter_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove are handled, so items that arrive by Replace or Reset get no
            // PropertyChanged handler here.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    // Only hierarchy wrappers that carry an IOForm get a handler on their form, so
                    // that designer screens hear about edits made in the grid.
                    if (item is Common.ViewModel.HierarchyItemView && ((Common.ViewModel.HierarchyItemView)item).Data is IOForm)
                        ((IOForm) ((Common.ViewModel.HierarchyItemView) item).Data).PropertyChanged += IOFormsTabbedPresenter_PropertyChanged;
                }
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                foreach (var item in e.OldItems)
                {
                    if (item is Common.ViewModel.HierarchyItemView && ((Common.ViewModel.HierarchyItemView)item).Data is IOForm)
                        ((IOForm) ((Common.ViewModel.HierarchyItemView) item).Data).PropertyChanged -= IOFormsTabbedPresenter_PropertyChanged;
                }
            }
        }

        void IOFormsTabbedPresenter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "InterfaceType")
            {
                // A changed interface type can mix interfaces under one report, so the button
                // state is recomputed for the current form rather than for the sender.
                toDesignerButton.IsEnabled = IsToDesignerEnabled(currentIOForm);
            }

            var ioformd = sender as IOForm;
            // Designer keys are "ReportNumber InterfaceType", for example "3 FormGui1". After an
            // InterfaceType change the key is built from the new value.
            var presenter = GetPresenter(ioformd.ReportNumber + " " + ioformd.InterfaceType);
            if (presenter != null && presenter is IOFormDesignerScreen)
            {
                ((IOFormDesignerScreen)presenter).HandleFormDataPropertyChanged(ioformd, e);
            }
        }

        public virtual void MoveToDesignerInit(Task formTask)
        {
            MoveToPresenter(IOFormTable);
            // The table is shown first, and the button state then follows the table's current row.
            toDesignerButton.IsEnabled = IsToDesignerEnabled(currentIOForm);
        }

        public virtual void MoveToDesigner()
        {
            MoveToDesigner(IOFormTable.MultipleElementManagerViewModel.CurrentDataItem as IOForm);
        }

        public override void Dispose()
        {
            // These removals mirror the subscriptions made in CreateToolBar. Both places must name
            // the same collections, or handlers stay attached.
            if (!task.IsMainProgram)
                ProjectManager.Instance.MainComponent.MainProgram.RootTask.IOForms.DataElementCollection.CollectionChanged -= FormCollection_CollectionChanged;
            foreach (Repositories.Programs.TaskHeader taskHeader in zoomedTask.Path)
            {
                ProjectManager.Instance.GetTaskIfExists(taskHeader.TaskId).IOForms.DataElementCollection.CollectionChanged -= FormCollection_CollectionChanged;
            }

            // This detaches the per-form handlers added by
            // IODisplayFormsTabbedPresenter_CollectionChanged.
            foreach (IOForm ioForm in IOFormTable.CompositeViewModel.NonGroupItems)
                ioForm.PropertyChanged -= IOFormsTabbedPresenter_PropertyChanged;
            IOFormTable.MultipleElementManagerViewModel.CurrentChanged -= IODisplayFormsTabbedPresenter_CurrentChanged;
            IOFormTable.MultipleElementManagerViewModel.CollectionChanged -= IODisplayFormsTabbedPresenter_CollectionChanged;
            IOFormTable.UnregisterEventHandlers();
            base.Dispose();
            // The task references are cleared only after base.Dispose has run.
            task = null;
            zoomedTask = null;
        }

        private void IODisplayFormsTabbedPresenter_CurrentChanged(object sender, EventArgs e)
        {
            toDesignerButton.IsEnabled = IsToDesignerEnabled(currentIOForm);
        }

        private void comboBox_SelectionChanged(object sender, RoutedEventArgs args)
        {
            var eventArgs = args as SelectionChangedEventArgs;
            // Clearing the selection, as MoveToList does, gives no added items, so nothing happens
            // then.
            if (eventArgs.AddedItems.Count > 0)
            {
                // Combo items are the report strings from FormReports, so "3" parses to 3 and
                // leads to the first form with report 3.
                var p = int.Parse(eventArgs.AddedItems[0] as string);
                var toForm = IOFormTable.GetIOFormFromReport(p);
                if (toForm != null)
                {
                    MoveToDesigner(toForm);
                }
            }
        }

        void comboBox_DropDownOpened(object sender, EventArgs e)
        {
            IOFormTable.StopEdit(true);
        }

        /// <summary>
        /// The button is disabled when the current row is a task header, or when the grid's active
        /// editor has a validation error. It is also disabled when another form with the same
        /// report uses a different interface type: report 1 with a FormGui1 form and a FormText
        /// form disables both. A null form leaves it enabled.
        /// </summary>
        private bool IsToDesignerEnabled(IOForm ioForm)
        {
            if (IOFormTable.MultipleElementManagerViewModel.CurrentDataItem is Repositories.Programs.TaskHeader)
                return false;

            var isToEnabled = true;
            if (ioForm != null)
            {
                // disable Designer button if data error is found in the table
                if (IOFormTable.BaseDataGrid.ActiveEditElement != null && System.Windows.Controls.Validation.GetHasError(IOFormTable.BaseDataGrid.ActiveEditElement))
                    return false;

                // The filter runs over the form's whole collection, so the form itself is
                // included, and the loop below skips it.
                var forms = ioForm.FormsCollection.Items.Where(x => (((IOForm)x).ReportNumber == ioForm.ReportNumber)).ToList();
                foreach (IOForm form in forms)
                {
                    if ((form != ioForm) && (form.InterfaceType != ioForm.InterfaceType))
                    {
                        isToEnabled = false;
                        break;
                    }
                }
            }
            return isToEnabled;
        }

        public void CleanHostSurfaceEvents()
        {
            foreach (var presenter in presenters)
            {
                // Only designer screens hold host surface handlers, so the other presenters are
                // skipped.
                if (presenter.Presenter is FormDesignerScreen)
                    ((FormDesignerScreen)(presenter.Presenter)).UnregisterEventHandlers();
            }
        }

        public void PickItemCanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            var formData = args.Parameter as IOForm;
            // Any parameter that is not an IOForm makes the command unavailable.
            if (formData != null)
                args.CanExecute = IsToDesignerEnabled(formData);
            else
                args.CanExecute = false;
        }

        public void PickItemExecute(object sender, ExecutedRoutedEventArgs args)
        {
            log.Debug("Forms presenter: zooming to current item");
            IOFormTable.BeforePickItem(args.Parameter);
            var formData = args.Parameter as FormData;

            // FormMerge forms open their template file in the HTML editor instead of a designer.
            // Other forms go to the designer for the table's current form, not for the command
            // parameter.
            if (formData.PropList.ModelType == Property.ModelType.FormMerge)
            {
                formData.OnClosed();
                FormDesignerUtils.OpenHtmlEditor(formData.PropList.TemplateFile);
            }
            else
                MoveToDesigner(currentIOForm);
        }

        public void MoveToDesigner(Task formTask)
        {
            // The form to open is the task's InitFormIsnInFormDesigner, and nothing happens when
            // no form has that ISN.
            var formData = (IOForm)formTask.IOForms.GetByIsn(formTask.InitFormIsnInFormDesigner);
            if (formData != null)
            {
                MoveToDesigner(formData);
            }
        }

        protected void SetMaxWidth()
        {
            // Every form in the list gets the largest width: widths 400, 600 and 500 all become
            // 600. FormList must not be empty, because Max throws on an empty sequence.
            long maxWidth = FormList.Max(x => x.PropList.Width);
            foreach (FormData ioFormData in FormList)
            {
                // Only forms that are narrower than the maximum are written.
                if (ioFormData.PropList.Width != maxWidth)
                    ioFormData.PropList.Width = maxWidth;
            }
        }

        private void PrepareFormListAndSetMaxWidth(IOForm formData)
        {
            FormList = PrepareFormsList(IOFormTable.CompositeViewModel, formData);
            SetMaxWidth();
        }

        public void MoveToDesigner(IOForm formData)
        {
            // When the pending grid edit can't be committed, the designer is not opened at all.
            if (!IOFormTable.CommitEdit())
                return;

            // FormMerge forms and a null form have no designer, so the method stops here.
            if (formData == null || formData.PropList.ModelType == Property.ModelType.FormMerge)
                return;

            var key = formData.ReportNumber + " " + formData.InterfaceType;
            var presenter = GetPresenter(key);
            // When the task updates the form properties and a designer already exists for this
            // key, all of that designer's forms are redrawn.
            if (formData.Task.IOForms.UpdateFormsProperties(formData) && presenter != null)
            {
                ((IOFormDesignerScreen)presenter).RefreshAllForms();
            }

            // A designer is created when none exists for the key, or when the existing one has no
            // forms left.
            bool shouldCreatePresenter = ShouldCreatePresenter(presenter);
            if (shouldCreatePresenter)
            {
                formData.OnClosed();
                PrepareFormListAndSetMaxWidth(formData);
            }

            if (shouldCreatePresenter)
            {
                // An empty designer is removed first, so that only one presenter is registered
                // under the key.
                if (presenter != null)
                    RemovePresenter(presenter);
                log.Debug("Creating designer for report, interface: " + key);
                // create new presenter
                ((IOFormsDesignerPresenterFactory) ioFormDesignerPresenterFactory).FormList = FormList;
                AddPresenter(key, ioFormDesignerPresenterFactory.CreatePresenter(), -1);
                UpdateFormStates();
            }

            log.Debug("Moving to designer for report, interface " + key);
            MoveToPresenter(key);

            if (!shouldCreatePresenter)
            {
                // An existing designer is brought into line with the new form list, not rebuilt.
                RefreshPresenter(formData);
                DesignerEnhancedSplitContainer.ExpandAll();
            }

            if (currentIOForm != null)
            {
                currentIOForm.SelectForm();

                var container = this.DesignerEnhancedSplitContainer.EnhancedSplitContainer;
                // Splitters are activated for the panels whose designer form belongs to the
                // current IOForm.
                container.ActivateSplitters(container.Panels.Where(x => ((DesignerForm)x.Controls[0]).DesignerComponentPeer.ParentForm == currentIOForm).ToList());
            }

            // A changed selection raises comboBox_SelectionChanged, which calls MoveToDesigner for
            // the first form with that report. WPF raises no event when the value is already
            // selected.
            comboBox.SelectedValue = formData.ReportNumber.ToString();
            SelectFormOnFormsTable(formData);
            OnCurrentChanged();

            if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
            {
                // Activation is queued at Render priority, so it runs after the switch to the new
                // presenter has been processed.
                Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                {
                    ((FormDesignerScreen)CurrentPresenter).Activate();
                }));
            }
        }

        private List<IOForm> PrepareFormsList(DataElement.MultipleElementManagerViewModelComposite compositeViewModel, IOForm IOFormData)
        {
            var forms = new List<IOForm>();
            foreach (IOForm ioFormData in compositeViewModel.NonGroupItems)
            {
                // Designer should display forms matched to the current selection
                if (ShouldAddIOForm(ioFormData, IOFormData.ReportNumber, IOFormData.InterfaceType))
                {
                    forms.Add(ioFormData);
                }
            }
            return GetSortedListOfForms(forms);
        }

        private List<IOForm> GetSortedListOfForms(List<IOForm> forms)
        {
            List<IOForm> sortedForms = new List<IOForm>();
            // The order is Print forms, then Sort and Page forms, then Header forms and Body
            // forms, each reversed. For example, [Body A, Header H, Body B, Print P] becomes [P,
            // H, B, A]. Forms of any other area are dropped.
            sortedForms.AddRange(forms.Where(x => x.Area == Area.Print));
            sortedForms.AddRange(forms.Where(x => x.Area == Area.Sort || x.Area == Area.Page));
            sortedForms.AddRange(forms.Where(x => x.Area == Area.Header).Reverse());
            sortedForms.AddRange(forms.Where(x => x.Area == Area.Body).Reverse());
            return sortedForms;
        }

        private bool ShouldAddIOForm(IOForm ioFormData, int reportNumber, Property.ModelType interfaceTypeFilter)
        {
            // A form is kept only if it is FormGui1 or FormText, has the same report number, and
            // matches the filter interface. A FormNotInUse filter accepts both interfaces: filter
            // FormText with report 2 keeps only the FormText forms of report 2.
            if ((ioFormData.InterfaceType != Property.ModelType.FormGui1 && ioFormData.InterfaceType != Property.ModelType.FormText) ||
                ioFormData.ReportNumber != reportNumber ||
                 (interfaceTypeFilter != Property.ModelType.FormNotInUse && ioFormData.InterfaceType != interfaceTypeFilter))
                    return false;
            return true;
        }

        private DesignerEnhancedSplitContainer DesignerEnhancedSplitContainer
        {
            // This needs a designer as the current presenter, because DesignerHost returns null
            // otherwise and the cast then fails.
            get { return ((DesignerEnhancedSplitContainer)DesignerHost.RootComponent); }
        }

        protected virtual void RefreshPresenter(FormData formData)
        {
            // The steps run in order: add the missing forms, remove the extra ones, then fix the
            // positions of those left.
            PrepareFormListAndSetMaxWidth(formData as IOForm);
            AddForms();
            DeleteForms();
            ReorderForms();
        }

        private void AddForms()
        {
            Dictionary<int, IOForm> addedForms = new Dictionary<int, IOForm>();
            var currentForms = DesignerEnhancedSplitContainer.GetAllForms();
            // Each new form is keyed by its target index in FormList, so the container inserts it
            // at that position.
            FormList.Except(currentForms).ToList().ForEach(k => addedForms.Add(FormList.IndexOf(k), k));
            addedForms.Values.ToList().ForEach(x => x.OnClosed());
            DesignerEnhancedSplitContainer.AddForms(addedForms.Values.ToList(), addedForms.Keys.ToList());
        }

        private void DeleteForms()
        {
            List<IOForm> deletedForms = new List<IOForm>();
            var currentForms = DesignerEnhancedSplitContainer.GetAllForms();
            // Forms that are shown but no longer in FormList are removed.
            currentForms.Except(FormList).ToList().ForEach(k => deletedForms.Add(k));
            DesignerEnhancedSplitContainer.DeleteForms(deletedForms.ToList());
        }

        private void ReorderForms()
        {
            Dictionary<int, IOForm> reorderedForms = new Dictionary<int, IOForm>();
            List<IOForm> currentForms = DesignerEnhancedSplitContainer.GetAllForms();
            // After the adds and deletes, each form whose index differs from its index in FormList
            // is moved there. FormList [A, B, C] against shown [B, A, C] moves A to 0 and B to 1.
            FormList.FindAll(x => FormList.IndexOf(x) != currentForms.IndexOf(x)).ToList().ForEach(x => reorderedForms.Add(FormList.IndexOf(x), x));
            DesignerEnhancedSplitContainer.ReorderForms(reorderedForms.Values.ToList(), reorderedForms.Keys.ToList());
        }

        protected virtual void UpdateFormStates()
        {
        }

        private bool ShouldCreatePresenter(PresenterBase presenter)
        {
            return presenter == null || ShouldReCreatePresenter(presenter);
        }

        protected virtual bool ShouldReCreatePresenter(PresenterBase presenter)
        {
            // The wrapped RealPresenter is checked, and only a designer with an empty FormsList is
            // recreated.
            var designer = presenter?.RealPresenter as FormDesignerScreen;
            return designer != null && designer.FormsList.Count <= 0;
        }

        protected virtual void SelectFormOnFormsTable(IOForm formData)
        {
            // This selects the row whose hierarchy wrapper holds this exact form instance.
            IOFormTable.SelectItem(x => (((Common.ViewModel.HierarchyItemView)x).Data == formData));
        }

        public void MoveToList()
        {
            log.Debug("Moving to forms table");
            if (CurrentPresenter is FormDesignerScreen)
            {
                ((FormDesignerScreen)CurrentPresenter).UnSelectAll();
            }
            // Item 0 is the table, because the constructor adds it before any designer.
            contentArea.SelectedItem = contentArea.Items[0];
            OnCurrentChanged();
            // This selection is cleared after the switch, and it raises no added items, so no
            // designer is reopened.
            comboBox.SelectedItem = null;

            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
            {
                // Activation is deferred until the table has rendered.
                IOFormTable.Activate();
            }));
        }

        public void MoveToList(object sender, RoutedEventArgs e)
        {
            MoveToList();
        }

        public void CanMoveToList(object sender, CanExecuteRoutedEventArgs args)
        {
            // Moving back to the list is always allowed.
            args.CanExecute = true;
        }

        public virtual void CreateToolBar()
        {
            // Items are added in a fixed order, and the comboBox property relies on that order.
            toolBar = new ToolBar();

            toDesignerButton = new Button();
            toDesignerButton.Background = new SolidColorBrush(Colors.AliceBlue);
            toDesignerButton.Height = 18;
            toDesignerButton.Width = 100;
            toDesignerButton.Content = "Go to designer";
            toDesignerButton.Click += MoveToDesigner;
            toolBar.Items.Add(toDesignerButton);

            Button toListButton = new Button();
            toListButton.Background = new SolidColorBrush(Colors.PeachPuff);
            toListButton.Height = 18;
            toListButton.Width = 100;
            toListButton.Content = "Back to List";
            toListButton.Click += MoveToList;
            toolBar.Items.Add(toListButton);

            TextBlock designerClass = new TextBlock();
            designerClass.Text = "Class: ";
            designerClass.VerticalAlignment = VerticalAlignment.Center;
            toolBar.Items.Add(designerClass);

            ComboBox combo = new ComboBox();
            combo.Height = 18;
            combo.Width = 100;
            // The combo takes its items from the table's FormReports collection, so report changes
            // in the grid show up there.
            Binding binding = new Binding("FormReports");
            binding.Source = IOFormTable;
            BindingOperations.SetBinding(combo, ItemsControl.ItemsSourceProperty, binding);
            combo.SelectionChanged += comboBox_SelectionChanged;
            combo.DropDownOpened += comboBox_DropDownOpened;
            toolBar.Items.Add(combo);

            // When the task is not the main program, the main program's root task is watched. Each
            // task on the zoomed task's path is watched as well. Dispose removes the same
            // handlers.
            if (!task.IsMainProgram)
                ProjectManager.Instance.MainComponent.MainProgram.RootTask.IOForms.DataElementCollection.CollectionChanged += FormCollection_CollectionChanged;
            foreach (Repositories.Programs.TaskHeader taskHeader in zoomedTask.Path)
            {
                ProjectManager.Instance.GetTaskIfExists(taskHeader.TaskId).IOForms.DataElementCollection.CollectionChanged += FormCollection_CollectionChanged;
            }
        }

        protected virtual void FormCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                // On removal, the list is rebuilt around the first removed form's report and
                // interface type, and any later removed items are not used.
                FormList = PrepareFormsList(IOFormTable.CompositeViewModel, e.OldItems[0] as IOForm);
            }

            if (presenters != null)
            {
                // On any change to a watched collection, every designer screen resets its form
                // data.
                foreach (var presenter in presenters)
                {
                    if (presenter.Presenter is FormDesignerScreen)
                    {
                        ((FormDesignerScreen)(presenter.Presenter.RealPresenter)).ResetFormData();
                    }
                }
            }
        }

        public void MoveToDesigner(object sender, RoutedEventArgs e)
        {
            MoveToDesigner(IOFormTable.MultipleElementManagerViewModel.CurrentDataItem as IOForm);
        }

        public IDesignerHost DesignerHost
        {
            get
            {
                // This is null while the table or any other non-designer presenter is current.
                if (CurrentPresenter is IDesignerPresenter)
                    return ((IDesignerPresenter)CurrentPresenter).DesignerHost;
                else
                    return null;
            }
        }
    }
}
