/*
 * Builds the table rows for a task's direct child tasks and refuses every kind of row creation,
 * editing and checking. The constructor creates an empty element collection and fills it at once.
 * It finds the task's node in the program's task header tree by its path and turns each child node
 * into a SubtaskItem with that child's name, key and comment. Rows keep the child order of that
 * node, and each insertion is logged with the row's key.
 */
using System;
using System.Reflection;
using log4net;
using System.Web.UI;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Repositories;

namespace TorriMex.Studio.Program.Subtasks
{
    class SubtasksBuilder : MultipleElementManager
    {
        /// <summary>
        /// A single static logger is shared by every instance and named after the declaring type.
        /// </summary>
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// class Constructor
        /// </summary>
        /// <param name="Task"></param>
        public SubtasksBuilder(Studio.Program.Task Task)
            : base(DllObjectType.Subtask)
        {
            // The collection must exist before filling, because FillSubtasksCollection adds
            // straight into its Items list.
            this.dataElementCollection = new DataElementCollection(null, Log, null);
            FillSubtasksCollection(Task);
        }

        private void FillSubtasksCollection(Studio.Program.Task curTask)
        {
            // Only the direct children of the node found by the task's path are taken, not deeper
            // descendants; a task with no children leaves the collection empty.
            foreach (var childTaskNode in curTask.Program.TaskHeadersTree.Find(curTask.Path).Children)
            {
                SubtaskItem newSubtask = new SubtaskItem(childTaskNode.Data.Name, childTaskNode.Data.TaskIsn, childTaskNode.Data.Comment);
                this.dataElementCollection.Items.Add(newSubtask);
                log.InfoFormat("SubtaskItem with Isn={0} was inserted INTO the collection.", newSubtask.Isn);
            }
        }

        /// <summary>
        /// Tells the base manager that every row in this collection is a SubtaskItem.
        /// </summary>
        internal override Type ElementType
        {
            get
            {
                return typeof(SubtaskItem);
            }
        }

        /// <summary>
        /// Creating a line, a line before, a header line or a header line before all return false,
        /// so the table offers no way to add rows here.
        /// </summary>
        internal override bool CanCreateLine(ITableElement CurrentItem)
        {
            return false;
        }

        internal override bool CanCreateLineBefore(ITableElement CurrentItem)
        {
            return false;
        }

        internal override bool CanCreateHeaderLine(ITableElement CurrentItem)
        {
            return false;
        }

        internal override bool CanCreateHeaderLineBefore(ITableElement CurrentItem)
        {
            return false;
        }

        internal override ITableElement CreateGroupHeaderLine(InsertLocation insertLocation, ITableElement o)
        {
            throw new NotImplementedException();
        }

        internal override int GetGroupIsn(ITableElement o)
        {
            throw new NotImplementedException();

        }

        internal override bool IsGroupItem(object o)
        {
            throw new NotImplementedException();
        }

        internal override bool CanDeleteLine(ITableElement CurrentItem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Editing a row and running the checker are both refused for every row.
        /// </summary>
        internal override bool CanEditItem(ITableElement CurrentItem)
        {
            return false;
        }

        internal override bool CanExecuteChecker(ITableElement CurrentItem)
        {
            return false;
        }

        /// <summary>
        /// Accepts any value for any field and always reports a null error message.
        /// </summary>
        internal override bool ValidateFieldData(ITableElement item, string fieldIndex, object newValue, out string errorMessage)
        {
            errorMessage = null;
            return true;
        }

        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
        {
            throw new NotImplementedException();
        }

        public override void CommitChanges(object currentEdit)
        {
            throw new NotImplementedException();
        }
    }
}
