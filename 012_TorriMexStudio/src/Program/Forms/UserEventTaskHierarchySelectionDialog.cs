/*
 * Specializes the task-hierarchy selection dialog for user events. The base receives a
 * UserEventTaskHierarchySelectionDialogData built from extraData and a magic-object filter factory
 * for SelectUserEvent. The content provider wraps the base provider in a
 * UserEventsDialogContentProvider, whose callback invalidates the task's user-event collection,
 * and adds a Create button if requested. The presenter shows a composite, filterable pick list of
 * the task's user events with a comment pane, and preselects the item that matches the predicate.
 */
using System;
using TorriMex.Common.Controls;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Project;
using System.Windows;
using log4net;
using System.Reflection;
using TorriMex.Studio.Program.UserEvents;
using TorriMex.Studio.Utils.ColumnFactories;

namespace TorriMex.Studio.Program.Forms
{
    public class UserEventTaskHierarchySelectionDialog : TaskHierarchySelectionDialog
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private bool addCreateButtonInTheDialog;

        /// <summary>
        /// The Create-button flag is stored before InitDialogWindow is called, and
        /// CreateContentProvider reads it.
        /// </summary>
        public UserEventTaskHierarchySelectionDialog(ZoomType zoomType, object selectedItem, object extraData, Predicate<object> dataFilter, bool addCreateButton)
            : base(zoomType, selectedItem, extraData, new UserEventTaskHierarchySelectionDialogData(extraData), dataFilter, new ComponentSupportedMagicObjectFilterFactory(ZoomType.SelectUserEvent, false, true), false)
        {
            addCreateButtonInTheDialog = addCreateButton;
            InitDialogWindow();
        }
        public override IDialogContentProvider CreateContentProvider(PresenterBase presenter)
        {
            // The callback invalidates the task's user-event collection, so the task's view shows
            // any events edited in the dialog.
            return new UserEventsDialogContentProvider(base.CreateContentProvider(presenter), Task, t => t.UserEvents.DataElementCollection.Invalidate(), addCreateButtonInTheDialog);
        }

        /// <summary>
        /// Builds the composite view model from each task's UserEvents with a predicate that
        /// accepts everything. It applies the given filter, wraps the result with a comment view
        /// model, and then selects the first item matching the predicate.
        /// </summary>
        public override PresenterBase CreatePresenter(Task task, IFilterFactory filterFactory, Predicate<object> match)
        {
            UserEventDialogPresenter dialogPresenter = new UserEventDialogPresenter(task);
            MultipleElementManagerViewModelComposite viewModel = TaskCompositeViewModelFactory.Create(task, x => x.UserEvents,
                                                                                   x => true, new TaskMultipleElementManagerViewModelComposite());
            viewModel.SetFilter(filterFactory.CreateFilter());
            dialogPresenter.DataContext = new PickListViewModel(viewModel, new CommentViewModel());
            dialogPresenter.PickListPresenter.SelectItem(match);
            return dialogPresenter;
        }
    }
}
