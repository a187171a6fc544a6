/*
 * Adapts the user-events presenter for use inside a pick list. A create request first leaves
 * read-only mode and then issues the normal create-line command. Creating is allowed only when the
 * current row belongs to this presenter's task. The preferred dialog size is fixed.
 */
using System;
using System.Windows;
using TorriMex.Common.Utils;
using TorriMex.Studio.Project;
using TorriMex.Studio.Controls;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Repositories;
using TorriMex.Common.Forms;
using System.Windows.Input;
using TorriMex.Studio.Program;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.UserEvents;

namespace TorriMex.Studio.Forms
{
    public class PickListUserEventsPresenter : UserEventsPresenter, IDisposable
    {
        #region Public Methods
        public PickListUserEventsPresenter(Task task, bool selectionTable)
            : base(task, selectionTable)
        { }

        public override void CreateItemCommand_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Leaving read-only mode first lets the create-line command act on a list opened for
            // picking.
            SetIsReadOnly(false);
            base.HandleCommand(new CommandType(StudioCommand.CreateLine, null));
        }

        public override void CreateItemCommand_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = AllowCreateLineOnPickList();
            args.Handled = true;
        }

        /// <summary>
        /// Returns true only when not read-only and a current row exists. If that row is a
        /// `TaskHeader` or an `ITaskElement`, its task must be this presenter's task; rows of other
        /// types are allowed.
        /// </summary>
        public bool AllowCreateLineOnPickList()
        {
            bool result = (!IsInReadOnlyMode);
            if (result)
            {
                if (this.MultipleElementManagerViewModel.CurrentTableElement == null)
                    result = false;
                else if (this.MultipleElementManagerViewModel.CurrentTableElement is TaskHeader)
                {
                    if ((this.MultipleElementManagerViewModel.CurrentTableElement as TaskHeader).Task != this.task)
                        result = false;
                }
                else
                {
                    if (this.MultipleElementManagerViewModel.CurrentTableElement is ITaskElement)
                    {
                        if ((this.MultipleElementManagerViewModel.CurrentTableElement as ITaskElement).Task != this.task)
                            result = false;
                    }
                }
            }

            return result;
        }
        #endregion

        #region Public Properties
        public System.Windows.Size PreferredSize 
        { 
            get 
            {
                // Fixed preferred size of 750×662 units for the dialog hosting this presenter.
                return new Size(750, 662);
            }
        }
        #endregion
    }
}
