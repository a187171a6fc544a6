/*
 * Shows a task's display forms as a table and opens a designer tab for a chosen form, keyed by its
 * ISN and interface type. A form can be chosen through the pick-item command, the "Go to designer"
 * button or the toolbar combo box. Each path ends in MoveToDesigner(int), which commits the table
 * edit, then reuses or builds the designer presenter. It then switches to that presenter and syncs
 * the combo box and table selection. The designer factory is shared state: its FormData is set
 * just before each CreatePresenter call. DisplayForm limits the interface types a form may take
 * and decides which commands its controls allow.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using log4net;
using log4net.Config;
using System.Reflection;
using TorriMex.Common.Controls;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Program.DisplayForms
{
    public class DisplayFormsTabbedPresenter : TabbedPresenter, IDesignerPresenter, IFormsTabbedPresenter
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Shared by every designer this presenter builds; MoveToDesigner casts it to
        /// FormDesignerScreenFactory and sets its FormData before each creation, so it must be that
        /// type.
        /// </summary>
        private IPresenterFactory formDesignerPresenterFactory;
        protected Task task;
        /// <summary>
        /// Built by CreateToolBar; the comboBox property reads its item at index 3, so the order of
        /// items added there matters.
        /// </summary>
        protected ToolBar toolBar;
        private Button toDesignerButton;

        /// <summary>
        /// Set as the last step of Dispose; after that PickItemCanExecute always reports false.
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// Makes the InterfaceType column's read-only state follow each row's
        /// Data.IsInterfaceTypeReadOnly, which DisplayForm computes per form. All other columns
        /// keep only the base customization.
        /// </summary>
        class DisplayFormColumnBuilder : AttributeAwareColumnBuilder
        {
            protected override void CustomizeColumn(DataGridColumn column, ColumnInfo columnInfo)
            {
                base.CustomizeColumn(column, columnInfo);
                Binding binding = null;

                // Only the InterfaceType column gets a binding; for any other property the binding
                // stays null and nothing is set.
                switch (columnInfo.RelatedPropertyInfo.Name)
                {
                    case "InterfaceType":
                        binding = new Binding("Data.IsInterfaceTypeReadOnly");
                        break;
                }

                if (binding != null)
                {
                    BindingOperations.SetBinding(column, DataGridColumn.IsReadOnlyProperty, binding);
                }
            }
        }

        /// <summary>
        /// Items are added as button, button, text block, combo box, so index 3 is the combo. If
        /// that order changes, the "as" cast yields null here.
        /// </summary>
        private ComboBox comboBox
        {
            get { return toolBar.Items[3] as ComboBox; }
        }

        public ToolBar ToolBar
        {
            get { return toolBar; }
        }

        public MultipleElementsManagerPresenterBase FormTablePresenter { get; set; }

        /// <summary>
        /// Returns false while the grid's active edit element has a validation error. Otherwise it
        /// is true only when the table's current element is a FormData whose model type is not
        /// FormBrowser. A folder row is not FormData, so it gives false.
        /// </summary>
        private bool IsToDesignerEnabled
        {
            get
            {
                if (FormTablePresenter.BaseDataGrid.ActiveEditElement != null && System.Windows.Controls.Validation.GetHasError(FormTablePresenter.BaseDataGrid.ActiveEditElement))
                {
                    return false;
                }

                var formData = FormTablePresenter.MultipleElementManagerViewModel.CurrentTableElement as FormData;

                return formData != null && formData.PropList.ModelType != ModelType.FormBrowser;
            }
        }

        /// <summary>
        /// Uses direct casts, so it needs the current data item to be a FormData; a folder or other
        /// item throws InvalidCastException.
        /// </summary>
        public int CurrentItemIsn
        {
            get
            {
                return ((FormData)((IHierarchyView)FormTablePresenter.MultipleElementManagerViewModel).CurrentDataItem).Isn;
            }
        }

        /// <summary>
        /// The order matters: the table presenter and its view model must exist before
        /// CreateToolBar binds the combo box to them. The toolbar must exist before the button's
        /// enabled state is set.
        /// </summary>
        public DisplayFormsTabbedPresenter(Task task, IPresenterFactory formDesignerPresenterFactory)
        {
            this.formDesignerPresenterFactory = formDesignerPresenterFactory;
            this.task = task;
            // Tab headers are hidden; switching between the table and designers is done only from
            // code through the toolbar and commands.
            ShowTabHeaders = false;

            // presenter for the forms table
            FormTablePresenter = new MultipleElementsManagerPresenterBase(new DisplayFormColumnBuilder());
            var viewModel = new MultipleElementManagerViewModel(task.DisplayForms);
            FormTablePresenter.DataContext = viewModel;
            // Folders are treated as group rows in the table; everything else counts as an item.
            viewModel.IsGroupPredicate = x => x != null && x is Folder;

            FormTablePresenter.SetEditMode(DataGridEditMode.EditOrSelectionDoubleClick);
            ((ICollectionView)FormTablePresenter.MultipleElementManagerViewModel).MoveCurrentToFirst();

            AddPresenter("FormTable", FormTablePresenter, -1);

            CreateToolBar();
            toDesignerButton.IsEnabled = IsToDesignerEnabled;
            // Virtual hook; here it just shows the forms table first.
            MoveToDesignerInit(task);

            (FormTablePresenter.DataContext as MultipleElementManagerViewModel).CurrentChanged += new EventHandler(DisplayFormsTabbedPresenter_CurrentChanged);

            //we listen to updates on FormsCollection, to update FormDesigners that may be open.
            task.DisplayForms.DataElementCollection.CollectionChanged += FormCollection_CollectionChanged;
        }

        /// <summary>
        /// Any add, remove or reset in the task's form collection makes every open designer reload
        /// its form data, not just the designer for the changed form.
        /// </summary>
        void FormCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (presenters != null)
            {
                foreach (PresenterInfo presenterInfo in presenters)
                {
                    if (presenterInfo.Presenter is FormDesignerScreen)
                    {
                        ((FormDesignerScreen)presenterInfo.Presenter.RealPresenter).ResetFormData();
                    }
                }
            }
        }

        public virtual void MoveToDesignerInit(Task formTask)
        {
            MoveToPresenter(FormTablePresenter);
        }

        /// <summary>
        /// Opens the designer for the table's current row; throws if that row is not a FormData
        /// (see CurrentItemIsn).
        /// </summary>
        public virtual void MoveToDesigner()
        {
            MoveToDesigner(CurrentItemIsn);
        }

        void DisplayFormsTabbedPresenter_CurrentChanged(object sender, EventArgs e)
        {
            toDesignerButton.IsEnabled = IsToDesignerEnabled;
        }

        /// <summary>
        /// Disabled after Dispose, and for any parameter that is not FormData. Also disabled for a
        /// browser form whose template file is empty and whose template-file expression is 0.
        /// Otherwise the result is IsToDesignerEnabled, which checks the table's current element,
        /// not the parameter.
        /// </summary>
        public void PickItemCanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            if (isDisposed)
            {
                args.CanExecute = false;
            }
            else
            {
                var formData = args.Parameter as FormData;
                if (formData != null)
                {
                    if (formData.PropList.ModelType == ModelType.FormBrowser && formData.PropList.TemplateFile == "" &&
                        formData.PropList.GetPropertyExpression(PropType.TemplateFile) == 0)
                    {
                        args.CanExecute = false;
                    }
                    else
                    {
                        args.CanExecute = IsToDesignerEnabled;
                    }
                }
                else
                {
                    args.CanExecute = false;
                }
            }
        }

        /// <summary>
        /// Browser forms are edited in a modal borderless dialog owned by the main window; every
        /// other form goes to its designer tab by ISN.
        /// </summary>
        public void PickItemExecute(object sender, ExecutedRoutedEventArgs args)
        {
            log.Debug("Forms presenter: zooming to current item");
            // Lets the table presenter prepare before the parameter is cast and used.
            FormTablePresenter.BeforePickItem(args.Parameter);
            FormData element = args.Parameter as FormData;
            if (element.PropList.ModelType == ModelType.FormBrowser)
            {
                BrowserFormPresenter browserFormEditor = new BrowserFormPresenter(task, element);
                var dialogWindow = new DialogWindow(browserFormEditor, ProjectManager.VsMainWindow, true, WindowStyle.None);
                dialogWindow.ShowDialog();
            }
            else
            {
                MoveToDesigner(element.Isn);
            }
        }

        /// <summary>
        /// Does nothing when CommitEdit fails, so a row edit that cannot be committed blocks
        /// navigation to any designer.
        /// </summary>
        public void MoveToDesigner(int isn)
        {
            if (FormTablePresenter.CommitEdit())
            {
                FormData formData = (FormData)FormTablePresenter.MultipleElementManagerViewModel.MultipleElementManager.GetByIsn(isn);
                // One designer per form and interface type. For example, ISN 5 gives key "5 " plus
                // the type name, so changing a form's interface type leads to a new key and a
                // separate presenter.
                string key = isn.ToString() + " " + formData.InterfaceType.ToString();
                PresenterBase presenter = GetPresenter(key);
                // True when no presenter exists for the key, or when the existing designer's
                // FormsList is empty (see ShouldReCreatePresenter).
                bool recreate = ShouldCreatePresenter(presenter);
                if (recreate)
                {
                    // The form is closed before any old designer is removed, so the new designer
                    // starts from a closed form.
                    formData.OnClosed();
                    if (presenter != null)
                    {
                        RemovePresenter(presenter);
                    }

                    log.Debug(String.Format("Creating designer for ISN {0}", isn));

                    (formDesignerPresenterFactory as FormDesignerScreenFactory).FormData = formData;
                    AddPresenter(key, formDesignerPresenterFactory.CreatePresenter());
                }

                log.Debug(String.Format("Moving to designr for ISN {0}", isn));
                MoveToPresenter(key);
                // Setting the selection raises comboBox_SelectionChanged; that handler skips the
                // form when it is already the table's current element.
                comboBox.SelectedItem = formData;

                // After the move, DesignerHost comes from the designer now current; its root may
                // be null or not a DesignerContainerControl, and then the ancestor check is
                // skipped.
                var root = DesignerHost.RootComponent as DesignerContainerControl;
                // Only a reused designer whose root has an ancestor form checks the ancestor; a
                // just-created designer skips this.
                if (!recreate && root != null && root.AncestorForm != null)
                {
                    var ancestorFormData = (FormData)root.AncestorForm.DesignerComponentPeer.PropertyListContainer;
                    DataElementCollectionBase.ChangedItems ccs = ancestorFormData.Task.DisplayForms.DataElementCollection.SavedInvalidateItems
                                                                                .Where(x => x.Isn == ancestorFormData.Isn)
                                                                                .FirstOrDefault();
                    // Only a matching saved entry with a positive ISN and an Invalidate change type
                    // triggers a refresh. The ancestor's entry is left in the list, so the
                    // ancestor refreshes on every move while that entry remains.
                    if (ccs.Isn > 0 && ccs.changeType == DataElementCollectionBase.ChangedItems.ChangeType.Invalidate)
                    {
                        ancestorFormData.OnRefresh();
                    }

                }
                
                // Looks up the shown form's own saved invalidate entry. Unlike the ancestor's, it
                // is removed before the refresh, so each entry triggers one refresh only.
                var ccl = FormTablePresenter.MultipleElementManagerViewModel.MultipleElementManager.DataElementCollection.SavedInvalidateItems
                                                                                .Where(x => x.Isn == formData.Isn)
                                                                                .FirstOrDefault();
                if (ccl.Isn > 0 && ccl.changeType == DataElementCollectionBase.ChangedItems.ChangeType.Invalidate)
                {
                    FormTablePresenter.MultipleElementManagerViewModel.MultipleElementManager.DataElementCollection.SavedInvalidateItems.Remove(ccl);
                    formData.OnRefresh();
                }
                
                // Keeps the table's selected row on the form now shown in the designer.
                SelectFormInFormsTable(formData);

                // Activation only happens in the full task editor, but the form designer is
                // initialised on every move.
                if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
                {
                    (CurrentPresenter as FormDesignerScreen).Activate();
                }
                (CurrentPresenter as FormDesignerScreen).FormDesigner.Init();
            }
        }

        /// <summary>
        /// Virtual so subclasses can choose how the row is found; here a row matches when its
        /// HierarchyItemView data is this same form object.
        /// </summary>
        protected virtual void SelectFormInFormsTable(FormData formData)
        {
            FormTablePresenter.SelectItem((x) => { return ((HierarchyItemView)x).Data == formData; });
        }

        /// <summary>
        /// With no current presenter it returns true without calling the base. A designer whose
        /// hosted control is gone is removed, disposed and rebuilt for the table's current row
        /// before the base activation runs.
        /// </summary>
        protected override bool ActivateCurrentPresenter(bool refreshSelectedItem)
        {
            if (CurrentPresenter == null)
            {
                return true;
            }

            var designer = CurrentPresenter as FormDesignerScreen;
            if (designer != null && designer.HostedControl == null)
            {
                RemovePresenter(designer);
                designer.Dispose();
                MoveToDesigner();
            }

            return base.ActivateCurrentPresenter(refreshSelectedItem);
        }

        /// <summary>
        /// A missing presenter always means create; an existing one is recreated only when
        /// ShouldReCreatePresenter says so.
        /// </summary>
        private bool ShouldCreatePresenter(PresenterBase presenter)
        {
            return presenter == null || ShouldReCreatePresenter(presenter);
        }

        /// <summary>
        /// Only a designer whose FormsList is empty is rebuilt; a null presenter or a non-designer
        /// presenter returns false.
        /// </summary>
        protected virtual bool ShouldReCreatePresenter(PresenterBase presenter)
        {
            if (presenter != null)
            {
                var designer = presenter.RealPresenter as FormDesignerScreen;
                if (designer != null)
                {
                    return designer.FormsList.Count <= 0;
                }
            }
            return false;
        }

        /// <summary>
        /// Keyboard focus is handled here only while the current presenter is an ItemsPresenter.
        /// </summary>
        protected override bool ManagesKeyboardFocus
        {
            get { return CurrentPresenter is TorriMex.Studio.Forms.ItemsPresenter; }
        }

        /// <summary>
        /// Clears the designer's selection before leaving it, then shows the table and clears the
        /// combo box. A null selection adds no items, so the selection handler does nothing.
        /// </summary>
        public void MoveToList()
        {
            log.Debug("Moving to forms table");
            if (CurrentPresenter is FormDesignerScreen)
            {
                (CurrentPresenter as FormDesignerScreen).UnSelectAll();
            }
            MoveToPresenter(FormTablePresenter);
            comboBox.SelectedItem = null;

            // Activation is queued at Render priority so it runs after the switch to the table has
            // been processed.
            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
            {
                FormTablePresenter.Activate();

            }));
        }

        /// <summary>
        /// Opens the designer for a form picked in the combo box. It ignores a cleared selection
        /// and the form that is already the table's current element.
        /// </summary>
        void comboBox_SelectionChanged(object sender, RoutedEventArgs args)
        {
            SelectionChangedEventArgs selectionChangedEventArgs = args as SelectionChangedEventArgs;
            if (selectionChangedEventArgs.AddedItems.Count > 0)
            {
                FormData formData = selectionChangedEventArgs.AddedItems[0] as FormData;
                if (formData != null && formData != FormTablePresenter.MultipleElementManagerViewModel.CurrentTableElement)
                {
                    MoveToDesigner(formData.Isn);
                }
            }
        }

        public void MoveToList(object sender, RoutedEventArgs e)
        {
            MoveToList();
        }

        /// <summary>
        /// Going back to the list is always allowed.
        /// </summary>
        public void CanMoveToList(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }

        /// <summary>
        /// Adds the designer button, the back button, the "Form: " label and the combo box in that
        /// order, which is the order the comboBox property depends on. Virtual, but an override
        /// must still set toDesignerButton and toolBar.
        /// </summary>
        public virtual void CreateToolBar()
        {
            toolBar = new ToolBar();

            this.toDesignerButton = new Button();
            this.toDesignerButton.Background = new SolidColorBrush(Colors.AliceBlue);
            this.toDesignerButton.Height = 18;
            this.toDesignerButton.Width = 100;
            this.toDesignerButton.Content = "Go to designer";
            this.toDesignerButton.Click += new RoutedEventHandler(MoveToDesigner);
            toolBar.Items.Add(this.toDesignerButton);

            Button btn = new Button();
            btn.Background = new SolidColorBrush(Colors.PeachPuff);
            btn.Height = 18;
            btn.Width = 100;
            btn.Content = "Back to List";
            btn.Click += new RoutedEventHandler(MoveToList);
            toolBar.Items.Add(btn);

            TextBlock formText = new TextBlock();
            formText.Text = "Form: ";
            formText.VerticalAlignment = VerticalAlignment.Center;
            toolBar.Items.Add(formText);

            ComboBox group = new ComboBox();
            group.Height = 18;
            group.Width = 100;

            // The combo lists the view model's NonGroupItems; Source is the table presenter's view
            // model, so FormTablePresenter must be set before this runs.
            Binding binding = new Binding("NonGroupItems");
            binding.Source = this.FormTablePresenter.MultipleElementManagerViewModel;
            BindingOperations.SetBinding(group, ItemsControl.ItemsSourceProperty, binding);

            group.DisplayMemberPath = "Name";
            // Each entry's name is shown with a leading space.
            group.ItemStringFormat = " {0}";
            group.SelectionChanged += new SelectionChangedEventHandler(comboBox_SelectionChanged);
            toolBar.Items.Add(group);
        }

        /// <summary>
        /// Button click handler; opens the designer for the table's current row.
        /// </summary>
        public void MoveToDesigner(object sender, RoutedEventArgs e)
        {
            MoveToDesigner(CurrentItemIsn);
        }

        /// <summary>
        /// Base cleanup runs first. Then any disposable presenter content is disposed and
        /// references are dropped. The handlers added in the constructor are removed; a new
        /// delegate with the same target and method matches the one added. The disposed flag is set
        /// last.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            foreach (PresenterInfo presenterInfo in presenters)
            {
                if (presenterInfo.PresenterContent is IDisposable)
                {
                    ((IDisposable) presenterInfo.PresenterContent).Dispose();
                }
                presenterInfo.Presenter = null;
            }

            (FormTablePresenter.DataContext as MultipleElementManagerViewModel).CurrentChanged -= new EventHandler(DisplayFormsTabbedPresenter_CurrentChanged);
            task.DisplayForms.DataElementCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler(FormCollection_CollectionChanged);
            FormTablePresenter.UnregisterEventHandlers();

            isDisposed = true;
        }

        #region IFormsTabbedPresenter implementation

        /// <summary>
        /// Null whenever the current presenter is not a designer, for example while the forms table
        /// is shown.
        /// </summary>
        public IDesignerHost DesignerHost
        {
            get
            {
                var designer = CurrentPresenter as IDesignerPresenter;
                if (designer != null)
                {
                    return designer.DesignerHost;
                }
                return null;
            }
        }

        /// <summary>
        /// Makes the form with this ISN the table's current item without opening its designer.
        /// </summary>
        public void MoveCurrentToFormIsn(int formIsn)
        {
            var formData = FormTablePresenter.MultipleElementManagerViewModel.DataElementCollection.ByIsn(formIsn);
            ((ICollectionView)FormTablePresenter.MultipleElementManagerViewModel).MoveCurrentTo(formData);
        }

        /// <summary>
        /// Unhooks event handlers of every designer presenter; DisplayFormsPresenter calls it
        /// before disposing this presenter.
        /// </summary>
        public void CleanHostSurfaceEvents()
        {
            foreach (PresenterInfo presenterInfo in presenters)
            {
                if (presenterInfo.Presenter is FormDesignerScreen)
                {
                    ((FormDesignerScreen)presenterInfo.Presenter).UnregisterEventHandlers();
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Form data for a task's display forms: limits the interface types a form may take, keeps the
    /// interface type of some forms read-only, and decides which commands apply to its controls.
    /// </summary>
    public class DisplayForm : FormData
    {
        /// <summary>
        /// Allowed interface types for each kind of task and form; GetInterfaceTypeOptions returns
        /// these shared arrays as they are.
        /// </summary>
        private static ModelType[] mainProgramMainFormInterfaceOptions = new ModelType[] { ModelType.FormGui0 };
        private static ModelType[] onlineMainFormInterfaceOptions = new ModelType[] { ModelType.FormGui0, ModelType.FormGui0Frameset };
        private static ModelType[] browserMainFormInterfaceOptions = new ModelType[] { ModelType.FormBrowser };
        private static ModelType[] richClientInteractiveMainFormInterfaceOptions = new ModelType[] { ModelType.FormRichClient, ModelType.FormRcFrameset };
        private static ModelType[] richClientNonInteractiveMainFormInterfaceOptions = new ModelType[] { ModelType.FormRichClient };
        private static ModelType[] batchMainFormInterfaceOptions = new ModelType[] { ModelType.FormGui0 };
        private static ModelType[] mainProgramRegularFormInterfaceOptions = new ModelType[] { ModelType.FormGui0, ModelType.FormRcFrameset };
        private static ModelType[] tasksRegularFormInterfaceOptions = new ModelType[] { ModelType.FormGui0, ModelType.FormBrowser, ModelType.FormRichClient, ModelType.FormRcFrameset, ModelType.FormGui0Frameset };

        /// <summary>
        /// True only for the first form in the collection of a browser or batch task; every other
        /// form may change its interface type.
        /// </summary>
        public bool IsInterfaceTypeReadOnly
        {
            get
            {
                if (Task.IsTaskBrowser || Task.IsTaskBatch)
                {
                    if (this == Task.DisplayForms.DataElementCollection[0])
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// The attribute marks Isn as one of the properties used in the hash code.
        /// </summary>
        [PropertyUsedInHashCode]
        public override int Isn 
        { 
            get;
            set;
        }

        /// <summary>
        /// For the main form, a main program always gets FormGui0, whatever the task type.
        /// Otherwise the task flow decides. For example, an interactive rich client task gets
        /// FormRichClient and FormRcFrameset, and any unlisted flow gets null. Other forms get two
        /// types in a main program and five elsewhere.
        /// </summary>
        private ModelType[] GetInterfaceTypeOptions(TaskFlow taskType)
        {
            if (IsMainForm())
            {
                if (Task.IsMainProgram)
                {
                    return mainProgramMainFormInterfaceOptions;
                }
                switch (taskType)
                {
                    case TaskFlow.Batch:
                        return batchMainFormInterfaceOptions;

                    case TaskFlow.Main:
                        return onlineMainFormInterfaceOptions;

                    case TaskFlow.RichClient:
                        if (Task.TskRichClientInteractive)
                            return richClientInteractiveMainFormInterfaceOptions;
                        else
                            return richClientNonInteractiveMainFormInterfaceOptions;

                    case TaskFlow.Browser:
                        return browserMainFormInterfaceOptions;

                    default:
                        return null;
                }
            }
            else // Not main form
            {
                if (Task.IsMainProgram)
                {
                    return mainProgramRegularFormInterfaceOptions;
                }
                return tasksRegularFormInterfaceOptions;
            }
        }

        public ObservableCollection<ChoiceOption> InterfaceTypeOptions
        {
            get
            {
                // The option list is rebuilt from the current task type on every read.
                ModelType[] interfaceTypes = GetInterfaceTypeOptions(Task.TaskHeader.TaskType);

                return ChoiceFactory.GetChoiceOptions(typeof(ModelType), interfaceTypes, false);
            }
        }

        public DisplayForm(Task task)
            : base(task)
        { }

        public bool IsMainForm()
        {
            return Task.DisplayForms.IsMainForm(this);
        }

        public override String ToString()
        {
            return String.Format("(DisplayForm: {0})", Isn);
        }

        /// <summary>
        /// Listens to its own property list so that a form name change is also raised as a change
        /// of Name, which the table and combo box display.
        /// </summary>
        public override PropListBase CreatePropList()
        {
            PropListBase propList = base.CreatePropList();
            propList.PropertyChanged += this.propList_PropertyChanged;
            return propList;
        }

        /// <summary>
        /// The property list shows the form's name as its title.
        /// </summary>
        public override string PropertyListTitle
        {
            get { return Name; }
        }

        public override int? PropertiesParentHandle
        {
            get
            {
                return Task.DisplayForms.Handle;
            }
        }

        /// <summary>
        /// Only FormGui0 to FormRichClient and FormGui0Frameset to FormRcFrameset keep the
        /// controls; every other change drops them.
        /// </summary>
        protected override bool CanConvertControls(ModelType oldInterfaceType, ModelType newInterfaceType)
        {
            return (oldInterfaceType == ModelType.FormGui0 && (newInterfaceType == ModelType.FormRichClient))
                || (oldInterfaceType == ModelType.FormGui0Frameset && (newInterfaceType == ModelType.FormRcFrameset));
        }

        /// <summary>
        /// Asks only when the form has controls that cannot be converted; a frameset source type
        /// uses the frames message. Answering No cancels the change; any other answer, or no
        /// prompt, allows it.
        /// </summary>
        protected override bool ConfirmConvertInterfaceType(ModelType newInterfaceType, ModelType oldInterfaceType)
        {
            if (ControlsDataMEM.Items.Count > 0 && !CanConvertControls(oldInterfaceType, newInterfaceType))
            {
                String message = Resources.ConfirmDeleteAllControls_s;
                if (oldInterfaceType == ModelType.FormGui0Frameset || oldInterfaceType == ModelType.FormRcFrameset)
                {
                    message = Resources.ConfirmDeleteAllFrames_s;
                }
                if (MgMessageBox.ConfirmationBox(message) == MessageBoxResult.No)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only value changes of the form name matter; other property changes are ignored.
        /// </summary>
        void propList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e is PropertyValueChangedEventArgs)
            {
                PropType type = ((PropertyValueChangedEventArgs)e).PropType;

                if (type == PropType.FormName)
                {
                    OnPropertyChanged("Name");
                }
            }
        }

        public override TaskMultipleElementManager FormsCollection
        {
            get { return Task.DisplayForms; }
        }

        /// <summary>
        /// Logic commands are refused for batch tasks, for frame and frameset controls, and for
        /// text forms. Otherwise they are allowed for no control at all, or for a non-browser
        /// control that has a name or data from this same task.
        /// </summary>
        public override bool AllowedLogicRelatedCommands(ControlData control)
        {
            if (Task.IsTaskBatch)
            {
                //  no Logic related commands for MalTasks
                return false;
            }
            if (control != null && (control.PropList.ModelType.IsFrame() || control.PropList.ModelType.IsFrameSet()))
            {
                return false;
            }
            if (!IsText)
            {
                if (control == null
                    || (control.PropList.IsPropertyExistsInModel(PropType.Name) && !string.IsNullOrEmpty(control.PropList.Name) && !control.PropList.DataIsFromDifferentTask)
                    || (control.PropList.IsPropertyExistsInModel(PropType.Data) && control.PropList.Data != null && !control.PropList.DataIsFromDifferentTask))
                {
                    if (control == null || !control.IsBrowserControl)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// General commands follow the same rule as goto/return object commands.
        /// </summary>
        public override bool AllowedGeneralRelatedCommands(ControlData control)
        {
            return AllowedGotoReturnObjectCommands(control);
        }

        /// <summary>
        /// Refused for batch tasks; otherwise allowed only for a control that is a subform.
        /// </summary>
        public override bool AllowedGotoReturnObjectCommands(ControlData control)
        {
            if (Task.IsTaskBatch)
            {
                //  no GOTOFORM ops for MalTasks
                return false;
            }
            if (control != null && control.PropList.IsSubForm())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fit-to-form applies only to frame controls; a null control gives false.
        /// </summary>
        public override bool IsFitToFormAllowed(ControlData controlData)
        {
            if (controlData != null && controlData.PropList.ModelType.IsFrame())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes the variable to every control of this form.
        /// </summary>
        public void UpdateAsDataProperties(MgVar mgVar)
        {
            foreach (ControlData controlData in ControlsDataMEM.Items)
            {
                controlData.UpdateAsDataProperties(mgVar);
            }
        }

        /// <summary>
        /// Clears the properties of every .NET control on the form and leaves other controls
        /// untouched.
        /// </summary>
        internal void InvalidateDotNetControls()
        {
            foreach (ControlData controlData in ControlsDataMEM.Items)
            {
                if (controlData.IsDotNet)
                {
                    controlData.ClearProperties(true);
                }
            }
        }
    }

    /// <summary>
    /// Hosts the tabbed presenter under its toolbar and routes the pick-item command of the forms
    /// table to it.
    /// </summary>
    public class DisplayFormsPresenter : ToolbarPresenter, IDisposable
    {
        private DisplayFormsTabbedPresenter tabbedPresenter;

        public DisplayFormsPresenter(Task task, IPresenterFactory formDesignerPresenterFactory)
        {
            // Virtual factory method, so a subclass can supply its own tabbed presenter.
            tabbedPresenter = GetDisplayFormsTabbedPresenter(task, formDesignerPresenterFactory);
            dockPanel.Children.Add(tabbedPresenter);
            content = tabbedPresenter;

            toolBarTray.ToolBars.Add(GetToolBar());

            // The binding sits on the table presenter, so pick-item requests from the table reach
            // the tabbed presenter's handlers.
            CommandBinding binding = new CommandBinding(CommonCommands.PickItemCommand, tabbedPresenter.PickItemExecute, tabbedPresenter.PickItemCanExecute);
            tabbedPresenter.FormTablePresenter.CommandBindings.Add(binding);
            tabbedPresenter.FormTablePresenter.DisplayPickItemButton = true;

            DataContext = tabbedPresenter;
        }

        public virtual DisplayFormsTabbedPresenter GetDisplayFormsTabbedPresenter(Task task, IPresenterFactory formDesignerPresenterFactory)
        {
            return new DisplayFormsTabbedPresenter(task, formDesignerPresenterFactory);
        }

        public ToolBar GetToolBar()
        {
            return tabbedPresenter.ToolBar;
        }

        #region IDisposable Members

        /// <summary>
        /// Removes the command bindings and designer surface handlers before disposing the tabbed
        /// presenter.
        /// </summary>
        public void Dispose()
        {
            tabbedPresenter.FormTablePresenter.CommandBindings.Clear();

            tabbedPresenter.CleanHostSurfaceEvents();

            tabbedPresenter.Dispose();
        }

        #endregion
    }

    /// <summary>
    /// Each CreatePresenter call builds a new forms presenter for the same task; all of them share
    /// one designer factory.
    /// </summary>
    public class DisplayFormsPresenterFactory : IPresenterFactory
    {
        protected readonly Task task;
        protected IPresenterFactory formDesignerPresenterFactory;

        public DisplayFormsPresenterFactory(Task task, IPresenterFactory formDesignerPresenterFactory)
        {
            this.task = task;
            this.formDesignerPresenterFactory = formDesignerPresenterFactory;
        }

        #region IPresenterFactory Members

        public virtual IPresenter CreatePresenter()
        {
            return new DisplayFormsPresenter(task, formDesignerPresenterFactory);
        }

        #endregion
    }

}
