/*
 * Acts as the editable line manager behind the arguments grid. It loads the lines of an
 * ArgumentList into a managed collection and hands out new argument ISNs from a counter seeded
 * from the task's IsnArgument. Inserts, deletes and most property changes mark both the manager
 * and its task dirty. CommitChanges and ValidateFieldData do nothing, so every edit is accepted as
 * typed.
 */
using log4net;
using TorriMex.Studio.Bridge;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using System;
using TorriMex.Studio.Navigation;
using TorriMex.Common.Controls.DataGrid;
 
using System.Linq;
using System.ComponentModel;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Program.Arguments
{
    public class ArgumentsManager : TaskMultipleElementManager
    {
        /// <summary>
        /// Running ISN counter for new arguments; public so the dialog's commit callback can copy
        /// it back to the task.
        /// </summary>
        public int lastArgIsn = 0;
        public ArgumentList argumentList { get; set; }

        public ArgumentsManager(ArgumentList argumentList) : base(argumentList.Task, DllObjectType.None)
         {
            // Seeded from the task before any line is created, so new ISNs continue after the last
            // one the task recorded.
            lastArgIsn = this.Task.TskrData.IsnArgument;
            dataElementCollection = new DataElementCollectionManaged(Log);
            if (argumentList != null)
                FillCollection(argumentList);
            this.argumentList = argumentList;
        }

         /// <summary>
         /// Plain stored flag; CreateLine, DeleteLine and ScreenPropertyChanged set it to true.
         /// </summary>
         public override bool IsDirty
         { get; set; }

         protected override NavigationHintBase NavigationHint
         {
             get { return new NavigateToZoomDialogHint(); }
         }

        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
        {
            Argument arg = new Argument(Task);
            // Pre-increment: if IsnArgument was 5, the first new line gets 6 and the next 7.
            arg.Isn = ++lastArgIsn;
            int index = 0;
            // If the current item is at display index 3, inserting before it uses index 2 and
            // inserting after uses 3; at index 0 the Math.Max keeps the before-index at 0 instead
            // of -1.
            if (insertLocation == InsertLocation.BeforeCurrentItem)
            {
                index = Math.Max(dataElementCollection.DisplayIdxByItem(o) - 1, 0);
            }
            else
            {
                index = dataElementCollection.DisplayIdxByItem(o);
            }
            dataElementCollection.InsertItem(index, arg); 
            RegisterLineEventHandlers(arg);
            Task.IsDirty = IsDirty = true;
            return arg;
        }

        internal override bool CanDeleteLine(ITableElement currentItem)
        {
            return (currentItem != null);
        }

        internal override StudioDllWrapper.MESSAGE_CODE DeleteLine(ITableElement element, object operationArgs)
        {
            // Removal is by the element's Isn together with the element itself.
            dataElementCollection.RemoveItem(element.Isn, element);
            Task.IsDirty = IsDirty = true;
            return StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS;
        }

        internal override Type ElementType
        {
            get { return typeof(Argument); }
        }

        public override void CommitChanges(Object currentEdit)
        {
        }

        internal override bool CanEditItem(ITableElement CurrentItem)
        {
            return true;
        }

       

        internal override bool CanExecuteChecker(ITableElement CurrentItem)
        {
            return false;
        }

        internal override bool ValidateFieldData(ITableElement item, string fieldIndex, object newValue, out string errorMessage)
        {
            errorMessage = null;
            return true;
        }
        

        public override void ScreenPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.ScreenPropertyChanged(sender, e);
            // A change to Description alone leaves the dirty flags untouched; a change to any
            // other property marks both manager and task dirty.
            if(!string.Equals(e.PropertyName, "Description"))
                Task.IsDirty = IsDirty = true;
        }
        internal override bool CanCreateLineBefore(ITableElement currentItem)
        {
            return (currentItem != null);
        }
        

        private void FillCollection(ArgumentList argumentList)
        {
            // Loaded lines go straight into Items but are registered for events the same way
            // CreateLine registers new ones.
            foreach (ITableElement arg in argumentList.GetArgumentList())
            {
                dataElementCollection.Items.Add(arg);
                RegisterLineEventHandlers(arg);
            }
        }
    }
}
