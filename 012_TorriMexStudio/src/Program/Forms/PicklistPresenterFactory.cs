/*
 * Builds the picklist controls that the program editor uses to select variables, display forms,
 * expressions, repository objects, programs, form controls, internal events, logical names,
 * errors, functions and services. Most factories follow the same sequence: they create a presenter
 * with a column builder, an initial-selection predicate and a help id. They then build a
 * MultipleElementManagerViewModel over the data source, optionally install a filter, and set the
 * presenter's DataContext, pick callback, row style and PresenterName. The only shared state is
 * the static IndexingStrategy, which only the display-forms picklist reads.
 */
namespace TorriMex.Studio.Program.Forms
{
    using System;
    using com.torrimex.util;

    using Common.Forms;
    using Common.ViewModel;
    using Studio.Forms.Dialog.PickListWithDescription;
    using Studio.Program.Variables;

    using Studio.Builders;
    using Studio.DataElement;
    using Studio.Forms;
    using Studio.Forms.Dialog;
    using Studio.Program;
    using Studio.Program.Expressions;
    using Studio.Repositories;
    using Studio.Repositories.CRR;
    using Studio.Repositories.Programs;
    using Studio.Forms.Dialog.Filters;
    using Studio.Program.DisplayForms;
    using Studio.Forms.Dialog.Web.GenerateWebApplication;
    using Studio.Program.Logic.Services;
    using Studio.Environment.LogicalNames;
    using Studio.Program.InternalEvents;
    using Studio.Validation;
    using System.Windows.Threading;
    using System.Windows;
    using Studio.Environment;

    public class PicklistPresenterFactory
    {
        #region members

        /// <summary>
        /// Set from outside this class and passed to the display-forms hierarchy builder; it stays
        /// null until a caller assigns it, and every display-forms picklist created afterwards uses
        /// the current value.
        /// </summary>
        public static IIndexingStrategy IndexingStrategy;
        #endregion
        /// <summary>
        /// The variables come from the task's PicklistVariablesManager, and canSelectItem is
        /// applied twice: once by the hierarchy builder and once as the presenter's pick callback.
        /// </summary>
        internal static PickListWithDescription CreateVariablePicklistPresenter(Task task, Predicate<object> defaultFilter, string selectedVariableLiteral, System.Predicate<object> canSelectItem, IFilterFactory filterFactory)
        {
            PicklistVariablesManager picklistVariablesManager = task.PicklistVariablesManager;

            //start - fill the PickList element
            PickListWithDescription picklistControl = new VariablePickListPresenter(
                new AttributeAwareColumnBuilder(), 
                false,
                   initialSelectionMatch: (x) =>
                   {
                       // The hard cast assumes every row passed in is a HierarchyItemView, while
                       // the "as" cast yields null for rows whose data is not a variable item, so
                       // those rows never match.
                       DisplayedVariableItem varItem = ((HierarchyItemView)x).Data as DisplayedVariableItem;
                       // With no selected literal, no row is preselected.
                       if ((varItem == null)|| (selectedVariableLiteral == null))
                           return false;
                       // Comparison is case-insensitive through upper-casing, so a selected
                       // literal "a" matches a variable whose literal is "A".
                       return String.Equals(selectedVariableLiteral.ToUpper(), varItem.Literal.ToUpper());
                   },
                   HelpWindowId.Variable,
                   task)
                   {
                   };

            // The default filter decides which variables enter the hierarchy, and CanSelectItem
            // then marks which of them may be chosen.
            VariableItemHierarchyBuilder varItemHierarchyBuilder = new VariableItemHierarchyBuilder(picklistVariablesManager, defaultFilter);
            varItemHierarchyBuilder.CanSelectItem = canSelectItem;
            MultipleElementManagerViewModel variablesViewModel = new MultipleElementManagerViewModel(picklistVariablesManager, varItemHierarchyBuilder);
            // The filter factory is optional here, and a fresh filter is created for this view
            // model when one is supplied.
            if(filterFactory != null)
                variablesViewModel.SetFilter(filterFactory.CreateFilter());
            // The element view model is paired with a comment view model that serves as the
            // description pane.
            picklistControl.DataContext = new PickListViewModel(variablesViewModel, new CommentViewModel());
            ((PickListPresenter)picklistControl.PickListPresenter).CanPickItemCallback = canSelectItem;
            picklistControl.PresenterName = "Variables";
            return picklistControl;
        }

        /// <summary>
        ///  Create a PicklistPresenter for a DisplayForm editing operation
        /// </summary>
        internal static PickListWithDescription CreateDisplayFormsPicklistPresenter(Task task, int selectedDisplayForm, System.Predicate<object> defaultFilter, System.Predicate<object> canSelectItem)
        {
            // A new read-only column builder is created on every call despite the constant-style
            // name.
            ReadOnlyColumnBuilder READ_ONLY_COLUMN_BUILDER = new ReadOnlyColumnBuilder();

            //start - fill the PickList element
            PickListWithDescription picklistControl = new PickListWithDescription(
                   READ_ONLY_COLUMN_BUILDER,
                   false,
                   initialSelectionMatch: (x) => { return ((HierarchyItemView)x).DisplayIndex == selectedDisplayForm; },
                   helpWindowId:HelpWindowId.ExpressionPickList);

            // The task's display forms serve both as the element manager and as the source for the
            // validating hierarchy builder, which also receives the shared static
            // IndexingStrategy.
            MultipleElementManagerViewModel formsViewModel =
                new MultipleElementManagerViewModel(
                task.DisplayForms,
                new ValidatableHierarchyBuilder(task.DisplayForms, defaultFilter, IndexingStrategy) { CanSelectItem = canSelectItem });
            // A text search filter is always installed here, independent of any caller-supplied
            // filter.
            formsViewModel.SetFilter( new TextSearchFilterFactory().CreateFilter() );

            picklistControl.DataContext = new PickListViewModel(formsViewModel, new CommentViewModel());
            ((PickListPresenter)picklistControl.PickListPresenter).CanPickItemCallback = canSelectItem;
            picklistControl.PresenterName = "Forms";
            ((PickListPresenter)picklistControl.PickListPresenter).RowStyleSelector = new TaskItemRowStyleSelector();
            return picklistControl;
        }
        /// <summary>
        /// Unlike the other factories, this one returns a bare PickListPresenter whose DataContext
        /// is the element view model itself rather than a PickListViewModel, so there is no
        /// description pane.
        /// </summary>
        internal static PickListPresenter CreateExpressionReadOnlyPicklistPresenter(Task task, int selectedDisplayForm, System.Predicate<object> defaultFilter, System.Predicate<object> filter, IFilterFactory filterFactory )
        {
            PickListPresenter presenter = new PickListPresenter(
                new ReadOnlyColumnBuilder(),
                false,
                selectedDisplayForm,
                helpWindowId:HelpWindowId.ExpressionPickList);
            
            // The task's expression collection is wrapped in a read-only selection manager, and
            // the predicate accepts every item.
            MultipleElementManagerViewModel expressionsViewModel = new MultipleElementManagerViewModel(new SelectReadOnlyManagerForCollectionManager(task, task.ExpressionsCollection),
                x=> true);
            if(filterFactory != null )
                expressionsViewModel.SetFilter(filterFactory.CreateFilter());
            presenter.DataContext = expressionsViewModel;
            return presenter;
        }

        /// <summary>
        /// Creates the component picklist presenter.
        /// </summary>
        internal static PickListWithDescription CreateRepositoryPicklistPresenter(DllObjectType dllObjectType, Predicate<object> itemMatch, 
            Predicate<object> filter, IFilterFactory filterFactory, object extraData = null)
        {
            PickListWithDescription pickListWithDescription = new PickListWithDescription(
                        new ReadOnlyColumnBuilder(),
                        false,
                        itemMatch,
                        helpWindowId: HelpWindowId.ExpressionPickList);

            // The pick rule is chosen here and does not come from the caller. Without extraData,
            // folders and component headers are never pickable, and for Programs the main program
            // is also excluded. With any non-null extraData, only main-flow tasks whose
            // ComponentGlobalIsn is 0 are pickable.
            Predicate<object> canSelectProgramPredicate;
            if (extraData == null)
            {
                if(dllObjectType == DllObjectType.Programs)
                {
                    // The TaskHeader cast is reached only for items that are neither a Folder nor
                    // a ComponentHeader, because && short-circuits.
                    canSelectProgramPredicate = (x =>
                                                        !(x is Folder)
                                                        && !(x is ComponentHeader)
                                                        && !((TaskHeader)x).IsMainProgram);
                }
                else
                {
                    canSelectProgramPredicate = (x =>
                                                        !(x is Folder)
                                                        && !(x is ComponentHeader));
                }
            }
            else
            {
                canSelectProgramPredicate = (x =>
                                                        !(x is Folder)
                                                        && !(x is ComponentHeader)
                                                        && ((TaskHeader)x).TaskType == TaskFlow.taskMain
                                                        && ((TaskHeader)x).ComponentGlobalIsn == 0);
            }
            // Repository picklists use a read-only composite editing strategy, and extraData is
            // passed on to the view model factory unchanged.
            return SetDataContextStyle(pickListWithDescription, dllObjectType, canSelectProgramPredicate, filter, filterFactory, new ReadOnlyCompositeEditingStrategy(), extraData);
        }

        #region  Program Selection Dialog

        /// <summary>
        /// Create a pikclist for selecting a program. The picklist will display the component if the task was defined in a component.
        /// </summary>
        /// <returns></returns>
        internal static PickListWithDescription CreateProgramSelectionPickListPresenter(DllObjectType dllObjectType, Predicate<object> canSelectItem, Predicate<object> itemMatch, Predicate<object> filter, IFilterFactory filterFactory)
        {
            // Unlike the repository picklist, the caller supplies the pick rule directly, and the
            // program-selection editing strategy is used with no extra data.
            return SetDataContextStyle(new PickListWithDescription(
                new WebClientProgramsSelectionDialogColumnBuilder(),
                true,
                itemMatch,
                helpWindowId: HelpWindowId.Font), dllObjectType, canSelectItem, filter, filterFactory, new ProgramSelectionDialogEditingStrategy(), null);
        }

        /// <summary>
        /// Sets the data context, the row style and the selection callback of a repository picklist.
        /// </summary>
        /// <param name="pickListControl"></param>
        /// <param name="dllObjectType"></param>
        /// <param name="canSelectItem"></param>
        /// <param name="filter"></param>
        /// <param name="filterFactory"></param>
        /// <param name="editingStrategy"></param>
        /// <param name="extraData"></param>
        /// <returns></returns>
        private static PickListWithDescription SetDataContextStyle(PickListWithDescription pickListControl, DllObjectType dllObjectType, Predicate<object> canSelectItem, Predicate<object> filter, IFilterFactory filterFactory, ICompositeEditingStrategy editingStrategy, object extraData)
        {
            // The factory builds a composite view model from the object type, the caller's filter
            // and filter factory, the pick predicate, the editing strategy and extraData.
            MultipleElementManagerViewModelComposite viewModel = (new ComponentsSupportedMagicObjectsViewModelFactory()).CreateViewModel(dllObjectType, filter, filterFactory, canSelectItem, editingStrategy, extraData);
            pickListControl.DataContext = new PickListViewModel(viewModel, new CommentViewModel());
            ((PickListPresenter)pickListControl.PickListPresenter).RowStyleSelector = new RepositoryRowStyleSelector(true);
            ((PickListPresenter)pickListControl.PickListPresenter).CanPickItemCallback = canSelectItem;
            // The enum member name becomes the presenter name; for example, DllObjectType.Programs
            // yields "Programs".
            pickListControl.PresenterName = dllObjectType.ToString();
            return pickListControl;
        }

        #endregion
        internal static PickListWithDescription CreateControlsPicklistPresenter(Task task, ControlsHierarchyBuilder controlsHierarchyBuilder, System.Predicate<object> matchControlPredicate, IFilterFactory filterFactory)
        {

            //start - fill the PickList element
            PickListWithDescription picklistControl = new PickListWithDescription(
                   new ReadOnlyColumnBuilder("Name"),
                   false,
                   initialSelectionMatch: matchControlPredicate,
                   helpWindowId: HelpWindowId.ExpressionPickList);
            ((PickListPresenter)picklistControl.PickListPresenter).InitialSelectionPriority = DispatcherPriority.Loaded;

            // Controls are reached through the task's display forms via the caller's hierarchy
            // builder, and the initial selection is applied at Loaded dispatcher priority.
            MultipleElementManagerViewModel controlsViewModel = new MultipleElementManagerViewModel(task.DisplayForms, controlsHierarchyBuilder);
            // filterFactory is dereferenced without a null check here, so callers must supply one,
            // unlike in the other factories.
            controlsViewModel.SetFilter(filterFactory.CreateFilter());

            // Display forms are treated as group rows, and the pick callback set below accepts
            // only ControlData rows, so a form itself cannot be picked.
            controlsViewModel.IsGroupPredicate = (x) => { return x is DisplayForm; };
            picklistControl.DataContext = new PickListViewModel(controlsViewModel, new CommentViewModel());
            ((PickListPresenter)picklistControl.PickListPresenter).RowStyleSelector = new TorriMex.Studio.Forms.Dialog.SelectControlsDialog.FormsRowStyleSelector();
            ((PickListPresenter)picklistControl.PickListPresenter).CanPickItemCallback = (x) => { return x is ControlData; };
            picklistControl.PresenterName = "Controls";
            return picklistControl;
        }

        /// <summary>
        /// The initial selection compares each row's ItemInfo value with currentSelectedItem, which
        /// is an event value rather than a display index.
        /// </summary>
        internal static PickListWithDescription CreateInternalEventsPresenter(Task task, int currentSelectedItem, IFilterFactory filterFactory)
        {
            InternalEventsDialogPresenter internalEventsPresenter = new InternalEventsDialogPresenter(new ReadOnlyColumnBuilder(), false,
             initialSelectionMatch: (x) => { return ((ItemInfo)((HierarchyItemView)x).Data).Value == currentSelectedItem; },
             helpWindowId: HelpWindowId.InternalEvents);

            // Every internal event of the task is listed, because the predicate accepts all items.
            MultipleElementManagerViewModel internalEvents = new MultipleElementManagerViewModel(new InternalEventsManager(task), x => true);
            if(filterFactory != null )
                internalEvents.SetFilter(filterFactory.CreateFilter());
            internalEventsPresenter.DataContext = new PickListViewModel(internalEvents, new CommentViewModel());
            internalEventsPresenter.PresenterName = "InternalEvents";
            return internalEventsPresenter;
        }

        /// <summary>
        /// The first row (display index 0) is preselected, only LogicalNameItem rows can be picked,
        /// and LogicalNameContainer rows act as groups.
        /// </summary>
        internal static PickListWithDescription CreateLogicalNamesPresenter()
        {
            PickListWithDescription logicalNamesPresenter = new PickListWithDescription(
                new ReadOnlyColumnBuilder("Name", "Translation"),
                false,
                initialSelectionMatch: (x) => { return ((HierarchyItemView)x).DisplayIndex == 0; },
                   helpWindowId:HelpWindowId.LogicalName);

            ((PickListPresenter)logicalNamesPresenter.PickListPresenter).RowStyleSelector = new LogicalNameStyleSelector();
            ((PickListPresenter)logicalNamesPresenter.PickListPresenter).CanPickItemCallback = (x) => { return x is LogicalNameItem; };

            // A single manager instance feeds both the view model and its hierarchy builder, so
            // both work on the same set of logical names.
            LogicalNamesManager logicalNamesManager = new LogicalNamesManager();
            MultipleElementManagerViewModel logicalNamesViewModel = new MultipleElementManagerViewModel(logicalNamesManager, new LogicalNamesHierarchyBuilder(logicalNamesManager));
            logicalNamesViewModel.IsGroupPredicate = (x) => { return x is LogicalNameContainer; };
            // A name filter created with a null argument is installed for text searching.
            logicalNamesViewModel.SetFilter(new Studio.Forms.Dialog.Filters.NameFilter(null));
            logicalNamesPresenter.DataContext = new PickListViewModel(logicalNamesViewModel, new CommentViewModel());

            logicalNamesPresenter.PresenterName = "LogicalNames";
            return logicalNamesPresenter;
        }



        /// <summary>
        /// Creates the errors presenter.
        /// </summary>
        /// <returns></returns>
        internal static PickListWithDescription CreateErrorsPresenter()
        {
            // The errors list has a single Name column, and its first row is preselected.
            PickListWithDescription ErrorsPresenter = new PickListWithDescription(
                new ReadOnlyColumnBuilder("Name"),
                false,
                initialSelectionMatch: (x) => { return ((HierarchyItemView)x).DisplayIndex == 0; },
                   helpWindowId:HelpWindowId.ExpressionPickList);

            // The row index column is hidden for this list.
            ErrorsPresenter.PickListPresenter.RowIndexVisibility = System.Windows.Visibility.Collapsed;

            // This view model is built from the error manager alone, without a hierarchy builder
            // or predicate.
            MultipleElementManagerViewModel errorsViewModel = new MultipleElementManagerViewModel(new ErrorMultipleElementManager());
            errorsViewModel.SetFilter(new Studio.Forms.Dialog.Filters.NameFilter(null));
            ErrorsPresenter.DataContext = new PickListViewModel(errorsViewModel, new CommentViewModel());
            ErrorsPresenter.PresenterName = "Errors";
            return ErrorsPresenter;
        }

        internal static PickListWithDescription CreateFunctionsPresenter(Task task)
        {
            // The initial-selection predicate matches every row, so which row ends up selected
            // depends on how the presenter applies the match.
            FunctionsPickListPresenter functionsPicklistPresenter = new FunctionsPickListPresenter(
                    new ReadOnlyColumnBuilder(),
                    false,
                    initialSelectionMatch: (x) => { return true; },
                       helpWindowId:HelpWindowId.FunctionPickList)
            {
                // This nested object initializer sets RowIndexVisibility on the presenter's
                // existing PickListPresenter instead of assigning a new one.
                PickListPresenter = { RowIndexVisibility = System.Windows.Visibility.Collapsed }
            };

            FunctionsManager functionsManager = new FunctionsManager(task);
            MultipleElementManagerViewModel functionsViewModel = new MultipleElementManagerViewModel(functionsManager, x => true);
            // The criteria filter shares the same FunctionsManager instance as the view model.
            functionsViewModel.SetFilter(new FunctionsCriteriaFilter(task, functionsManager));
            // Functions get a FunctionDescriptionViewModel in place of the comment pane, and the
            // ShowHandlingInfo setting is read once, at creation time.
            PickListViewModel functionsPickListViewModel = new PickListViewModel(
                functionsViewModel,
                new FunctionDescriptionViewModel(task, StudioEnvironment.ShowHandlingInfo)
                                                                                );

            functionsPicklistPresenter.DataContext = functionsPickListViewModel;
            functionsPicklistPresenter.PresenterName = "Functions";
            return functionsPicklistPresenter;
        }

        /// <summary>
        /// selectedColorItemDisplayIndex is compared with each row's display index to choose the
        /// initially selected service.
        /// </summary>
        internal static PickListWithDescription CreateServicesPresenter(int selectedColorItemDisplayIndex, IFilterFactory filterFactory, Predicate<object> canSelectItem)
        {
            //start - fill the PickList element
            PickListWithDescription picklistControl = new PickListWithDescription(
                   new ReadOnlyColumnBuilder("Name", "Server"),
                   false,
                   initialSelectionMatch: (x) => { return ((HierarchyItemView)x).DisplayIndex == selectedColorItemDisplayIndex; },
                                   helpWindowId: HelpWindowId.SelectService);
            ((PickListPresenter)picklistControl.PickListPresenter).CanPickItemCallback = canSelectItem;

            // The hierarchy builder receives its own ServicesSelectionManager instance with no
            // default filter, and it applies canSelectItem, which is also the presenter's pick
            // callback.
            MultipleElementManagerViewModel servicesModel = new MultipleElementManagerViewModel(new ServicesSelectionManager(), new ValidatableHierarchyBuilder(new ServicesSelectionManager(), null) { CanSelectItem = canSelectItem });
            servicesModel.SetFilter(new TextSearchFilterFactory().CreateFilter());
            ((PickListPresenter)picklistControl.PickListPresenter).RowStyleSelector = new RepositoryRowStyleSelector(true);


            // The description pane uses DescriptionViewModel, and no PresenterName is assigned in
            // this factory.
            picklistControl.DataContext = new PickListViewModel(servicesModel, new DescriptionViewModel());
            return picklistControl;
        }
    }

}
