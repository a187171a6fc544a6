/*
 * Manages a task's sort entries. The constructor builds a data collection that creates a Sort per
 * item, opens it for the task and loads it at once, so the manager is usable as soon as it exists.
 * Each committed edit is written back through UpdateElement, and Close releases the collection
 * after the base close.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Property;
using System;
using log4net;

namespace TorriMex.Studio.Program.Sort
{
    class SortElementsManager : TaskMultipleElementManager
    {
        protected override NavigationHintBase NavigationHint
        {
            get { return new NavigateToPropertyEditorHint(PropType.Sort); }
        }

        public SortElementsManager(Task task)
            :base(task, DllObjectType.Sort)
        {
            this.dataElementCollection = new DataElementCollection((userData, DataManager) => new Sort(task), this.Log, new SetDirtyDelegate(SetDirty));
            this.dataElementCollection.Open(task.Handle, task.Isn, DllObjectType.Sort);
            this.dataElementCollection.InitData();
        }


        public override void Close()
        {
            base.Close();
            this.dataElementCollection.Close();
        }

        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
        {
            return this.DataElementCollection.CreateLine(o, 0);
        }

        internal override bool CanDeleteLine(ITableElement CurrentItem)
        {
            // Deletion is allowed for every row, including a null selection.
            return true;
        }

        internal override Type ElementType
        {
            get { return typeof(Sort); }
        }

        public override void CommitChanges(object currentEdit)
        {
            UpdateElement(this.Handle, (ITableElement)currentEdit);
        }
    }
}
