/*
 * Hosts a set of pick lists, one per kind of object, from which a user picks an item to insert
 * into an expression, and reports each pick as expression text. Each Create method builds a pick
 * list, subscribes presenter_ItemPicked and registers a converter in objectExpressionStringMethods
 * keyed by that list's PickListPresenter. When a pick list raises ItemPicked, the handler looks up
 * the converter by sender and raises this class's ItemPicked with the text. The variables list is
 * built and added in the constructor; every other list is registered through a
 * SimplePresenterFactory wrapping its Create call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.InternalEvents.Filters;
using TorriMex.Studio.Program.UserFunctions;
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Repositories.Rights;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program.Expressions
{
    public class PickListsTabbedPresenter : TabbedPresenter
    {
        /// <summary>
        /// Keys under which the pick lists are added or registered.
        /// </summary>
        public const string Variables = "variables";
        public const string Forms = "forms";
        public const string Rights = "rights";
        public const string DataSources = "data sources";
        public const string Controls = "controls";
        public const string Programs = "programs";
        public const string Menus = "menus";
        public const string Events = "events";
        public const string Functions = "functions";
        public const string Errors = "errors";
        public const string LogicalNames = "logical names";
        public const string Shortcuts = "shortcuts";

        public event EventHandler<InsertTextEventArgs> ItemPicked;

        /// <summary>
        /// Maps each pick list to the function that turns its picked object into expression text; a
        /// pick list with no entry here cannot have its pick converted.
        /// </summary>
        private Dictionary<IPresenter, Func<object, string>> objectExpressionStringMethods = new Dictionary<IPresenter, Func<object, string>>();

        public PickListsTabbedPresenter(Task task, int brkIsn)
        {
            ShowTabHeaders = false;

            // the background is set to transparent to allow scrolling in the empty areas of the picklists
            this.contentArea.Background = Brushes.Transparent;

            PickListWithDescription variables = (PickListWithDescription)CreateVariablePresenter(task, brkIsn);
            variables.PickListPresenter.DisplayToolBar = false;
            AddPresenter(Variables, variables, -1);
            // Each factory holds a lambda, so a list's presenter, its event subscription and its
            // converter entry are created when the factory invokes it.
            SetPresenter(Forms, new SimplePresenterFactory(() => CreateFormsPresenter(task), this));
            SetPresenter(Rights, new SimplePresenterFactory(() => CreateRepositoryPresenter(ZoomType.SelectRight, (x) => true, null), this));
            SetPresenter(DataSources, new SimplePresenterFactory(() => CreateRepositoryPresenter(ZoomType.SelectDataSource, (x) => true, null), this));
            SetPresenter(Controls, new SimplePresenterFactory(() => CreateControlsPresenter(task), this));
            // Programs preselect the first program that is not the main program and use
            // ProgramFilter; the other repositories preselect the first item and have no filter.
            SetPresenter(Programs, new SimplePresenterFactory(() => CreateRepositoryPresenter(ZoomType.SelectProgram, (x) => ((Common.ViewModel.HierarchyItemView)x).Data is TaskHeader && !((TaskHeader)((Common.ViewModel.HierarchyItemView)x).Data).IsMainProgram, Studio.Forms.Dialog.ComponentsSupportedProgramsSelectionDialog.ProgramFilter), this));
            SetPresenter(Menus, new SimplePresenterFactory(() => CreateRepositoryPresenter(ZoomType.SelectMenu, (x) => true, null), this));
            SetPresenter(Events, new SimplePresenterFactory(() => CreateEventsPresenter(task), this));
            SetPresenter(LogicalNames, new SimplePresenterFactory(() => CreateLogicalNamesPresenter(), this));
            SetPresenter(Errors, new SimplePresenterFactory(() => CreateErrorsPresenter(), this));
            SetPresenter(Functions, new SimplePresenterFactory(() => CreateFunctionsPresenter(task), this));
        }

        private IPresenter CreateVariablePresenter(Task task, int brkIsn)
        {
            // Stays null when the task has no variables.
            string selectedItemId = null;

            // Not that the item in the dropbown will be picked, and not the first item in the picklist
            if (task.veeCollection.Items.Count > 0)
            {
                int isn = task.veeCollection[0].Isn;
                // The task's first variable is preselected through the literal of a reference to
                // it.
                selectedItemId = task.CreateVariableReference(isn, 0).Literal;
            }

            // Only DisplayedVariableItem rows count for the initial match, and the filter factory
            // keeps the rows that IsApplicableVariableItem accepts for this task and break.
            var presenter = PicklistPresenterFactory.CreateVariablePicklistPresenter(task, null, selectedItemId, (o) => o is DisplayedVariableItem, new VariableFilterFactory((o) => IsApplicableVariableItem(o, task, brkIsn)));
            presenter.ItemPicked += new EventHandler<ItemPickedEventArgs>(presenter_ItemPicked);
            // A picked variable is inserted as its reference literal.
            objectExpressionStringMethods.Add(presenter.PickListPresenter, o => ((DisplayedVariableItem)o).Literal);

            return presenter;
        }

        /// <summary>
        /// Determines if the item is applicable based on the specified task and breakIsn
        /// </summary>
        /// <param name="item">The item to check</param>
        /// <param name="task">The task to check</param>
        /// <param name="brkIsn">The breakIsn to check</param>
        /// <returns>Returns true if it supported, false otherwise</returns>
        public static bool IsApplicableVariableItem(object item, Task task, int brkIsn)
        {
            DisplayedVariableItem displayedItem = item as DisplayedVariableItem;

            // Casting to object forces a reference comparison, so variables belonging to any other
            // task object are always accepted.
            if ((object)displayedItem.Task != (object)task)
            {
                return true;
            }

            // A variable of this task whose isn is not found is rejected.
            Vee vee = task.veeCollection.ByIsn(displayedItem.Isn) as Vee;

            if (vee == null)
            {
                return false;
            }

            Break brk = task.brkCollection.ByIsn(vee.BreakIsn) as Break;

            // Accepted when its break is the record main level, when the full task editor is on
            // and brkIsn is 0, or when it belongs to break brkIsn. For example, with brkIsn 5 and
            // the editor off, a variable in the non-main-level break 7 is rejected.
            if (brk.IsRecordMainLevel
                || ((Environment.StudioEnvironment.EnvironmentItem.IsFullTaskEditor && brkIsn == 0) || vee.BreakIsn == brkIsn))
            {
                return true;
            }

            return false;
        }

        private IPresenter CreateFormsPresenter(Task task)
        {
            // The forms picklist should take into acount the application type.
            var picklistPresenter = PicklistPresenterFactory.CreateDisplayFormsPicklistPresenter(task, 0,
                // filter the main program forms by its type (according to the task's RC attribute)
                (o) =>
                {
                    // Rich-client tasks list RC forms and frame sets, web-client tasks list
                    // web-client forms, and other tasks list forms that are neither.
                    if (task.IsTaskRichClient)
                        return ((FormData)o).IsRCFormOrFrameSet;

                    if (task.IsTaskWebClient)
                        return ((FormData)o).IsWebClient;

                    return !((FormData)o).IsRCFormOrFrameSet && !((FormData)o).IsWebClient;
                },
                // every listed form can be picked
                null);

            picklistPresenter.ItemPicked += presenter_ItemPicked;
            objectExpressionStringMethods.Add(
                picklistPresenter.PickListPresenter,
                th => '\'' + ((FormData)th).AllFormsIndex.ToString() + "'FORM"
            );

            return picklistPresenter;
        }

        private int GetDisplayIndexOfItem(ITableElement tableElement, DllObjectType dllObjectType, int componentGlobalIsn)
        {
            // The display index comes from a component element reference built from the object
            // type, the element's isn and its component's global isn.
            return new ComponentElementReference(new ComplexIsn(ProjectManager.DllObjectTypetoMagicObjects(dllObjectType), tableElement.Isn, componentGlobalIsn)).DisplayIndex;
        }

        private IPresenter CreateRepositoryPresenter(ZoomType zoomType, Predicate<object> initialItemMatch, Predicate<object> filter)
        {
            DllObjectType objectType = ZoomTypeToDllObjectTypeConversion.GetRelatedDllObjectType(zoomType);

            PickListWithDescription picklistPresenter = PicklistPresenterFactory.CreateRepositoryPicklistPresenter(objectType, initialItemMatch, filter, new ComponentSupportedMagicObjectFilterFactory(zoomType, true, false));

            picklistPresenter.ItemPicked += presenter_ItemPicked;

            // Converters are registered only for programs, menus, rights and data sources, the
            // four zoom types the constructor passes.
            switch (objectType)
            {
                case DllObjectType.Programs:
                    objectExpressionStringMethods.Add(picklistPresenter.PickListPresenter, i =>
                    {
                        TaskHeader taskHeader = (TaskHeader)i;
                        int displayIndex = GetDisplayIndexOfItem(taskHeader, DllObjectType.Programs, taskHeader.ComponentGlobalIsn);
                        // E.g. a program at display index 12 becomes '12'PROG.
                        return '\'' + displayIndex.ToString() + "'PROG";
                    });
                    break;
                case DllObjectType.Menus:
                    // The menu's display index is looked up in the menus repository of the
                    // component found by its HeaderIsn.
                    objectExpressionStringMethods.Add(picklistPresenter.PickListPresenter, i => '\'' + ProjectManager.Instance.GetComponent(((Repositories.Menus.Menu)i).HeaderIsn).MenusRepository.Isn2DisplayIdx(((Repositories.Menus.Menu)i).Isn).ToString() + "'MENU");
                    break;
                case DllObjectType.Rights:
                    // Rights are inserted by their pick-list name rather than by an index.
                    objectExpressionStringMethods.Add(picklistPresenter.PickListPresenter, i => '\'' + ((Right)i).PickListName + "'RIGHT");
                    break;
                case DllObjectType.DataSources:
                    objectExpressionStringMethods.Add(picklistPresenter.PickListPresenter, i =>
                    {
                        Repositories.Tables.DataSourceDefinition dataSource = (Repositories.Tables.DataSourceDefinition)i;
                        int displayIndex = GetDisplayIndexOfItem(dataSource, DllObjectType.DataSources, dataSource.ComponentGlobalIsn);
                        return '\'' + displayIndex.ToString() + "'DSOURCE";
                    });
                    break;
            }
            return picklistPresenter;
        }

        private IPresenter CreateControlsPresenter(Task task)
        {
            // The builder includes every control; the initial match picks the first control that
            // belongs to this task.
            var builder = new ControlsHierarchyBuilder(task, (x) => true);

            PickListWithDescription picklistPresenter = PicklistPresenterFactory.CreateControlsPicklistPresenter(task, builder, (x) => ((Common.ViewModel.HierarchyItemView)x).Data is ControlData && ((ControlData)((Common.ViewModel.HierarchyItemView)x).Data).Task == task, new ControlFilterFactory());

            picklistPresenter.ItemPicked += new EventHandler<ItemPickedEventArgs>(presenter_ItemPicked);
            // A control is inserted as its quoted name, with no type suffix.
            objectExpressionStringMethods.Add(picklistPresenter.PickListPresenter, i => '\'' + ((ControlData)i).Name + '\'');

            return picklistPresenter;
        }

        private IPresenter CreateEventsPresenter(Task task)
        {
            var picklistPresenter = PicklistPresenterFactory.CreateInternalEventsPresenter(task, 0, new InternalEventsFilterFactory(task));

            picklistPresenter.ItemPicked += new EventHandler<ItemPickedEventArgs>(presenter_ItemPicked);
            // Events are inserted by name with an EVENT suffix.
            objectExpressionStringMethods.Add(
                picklistPresenter.PickListPresenter,
                ev => '\'' + ((ItemInfo)ev).Name + "'EVENT"
            );

            return picklistPresenter;
        }

        private IPresenter CreateLogicalNamesPresenter()
        {
            var picklistPresenter = PicklistPresenterFactory.CreateLogicalNamesPresenter();

            picklistPresenter.ItemPicked += new EventHandler<ItemPickedEventArgs>(presenter_ItemPicked);
            // Logical names are wrapped in percent signs, e.g. a name X becomes %X%.
            objectExpressionStringMethods.Add(
                picklistPresenter.PickListPresenter,
                ln => "%" + ((Environment.LogicalNames.LogicalNameItem)ln).Name + "%"
            );

            return picklistPresenter;
        }

        private IPresenter CreateErrorsPresenter()
        {
            var picklistPresenter = PicklistPresenterFactory.CreateErrorsPresenter();

            picklistPresenter.ItemPicked += new EventHandler<ItemPickedEventArgs>(presenter_ItemPicked);
            // Errors are inserted by name with an ERR suffix.
            objectExpressionStringMethods.Add(
                picklistPresenter.PickListPresenter,
                e => '\'' + ((Environment.PicklistErrorItem)e).Name + "'ERR"
            );

            return picklistPresenter;
        }

        private IPresenter CreateFunctionsPresenter(Task task)
        {
            var picklistPresenter = PicklistPresenterFactory.CreateFunctionsPresenter(task);

            picklistPresenter.ItemPicked += new EventHandler<ItemPickedEventArgs>(presenter_ItemPicked);
            // Functions are inserted as their name followed by the text of their Parenthesis
            // property.
            objectExpressionStringMethods.Add(
                picklistPresenter.PickListPresenter,
                f => ((Project.InternalFunctions.Function)f).Name + ((Project.InternalFunctions.Function)f).Parenthesis
            );

            return picklistPresenter;
        }

        private void presenter_ItemPicked(object sender, ItemPickedEventArgs e)
        {
            // raising the exposed ItemPicked event after converting the item to its textual representation
            if (ItemPicked != null)
            {
                // With no subscriber nothing is converted. The lookup requires the sender to be
                // the same PickListPresenter object used as the key when its list was created.
                ItemPicked(sender, new InsertTextEventArgs(objectExpressionStringMethods[(IPresenter)sender].Invoke(e.PickedItem)));
            }
        }

        public ObservableCollection<CompositePresenterBase.PresenterInfo> GetPresenters()
        {
            // Returns the inherited collection itself, not a copy.
            return presenters;
        }
    }
}
