/*
 * Builds a read-only list of internal events for a task. The constructor walks every value of the
 * Events enum and keeps those whose category attribute passes the environment filter and the
 * task-type filter. It turns each kept value into an ItemInfo, sorts the items by name and adds
 * them to a managed collection. The overrides refuse creating, deleting and editing lines and
 * jumping to rows, so the list is only browsed and picked from. ItemComparer supplies the name
 * order.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Repositories.Programs;
using Utils = TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program.InternalEvents
{
    class InternalEventsManager : TaskMultipleElementManager
    {

        public InternalEventsManager(Task Task) : base(Task, DataElement.DllObjectType.None)
        {
            // The collection is created before filling so the sorted items below have somewhere to
            // go.
            dataElementCollection = new DataElementCollectionManaged(Log);

            List<ItemInfo> items = FillInternalEventsCollection(Task);
                
            // Sorting is done on the plain list before insertion, so the collection receives items
            // already in name order.
            items.Sort(new ItemComparer());
            items.ForEach(x => dataElementCollection.AddItem(x));
        }

        private List<ItemInfo> FillInternalEventsCollection(Task Task)
        {
            List<ItemInfo> items = new List<ItemInfo>();

            foreach (Events action in Enum.GetValues(typeof(Events)))
            {
                Events eventCode = action;
                // eventCode is passed by ref. Whatever value the helper leaves in it is used for
                // the description lookup below, while action supplies the integer value and the
                // localized name.
                ItemCategoryAttribute attr = ItemCategoryAttribute.GetItemCategoryDetails<Events>(ref eventCode);
                if (attr == null)
                    continue;

                // Events with no category value, or a category of zero, are never offered.
                if (attr.Categories == null || attr.Categories.Value == 0)
                    continue;

                // Outside the new toolkit an event is kept only if its category value has the 2
                // bit or the 1024 bit set. For example, a category of 1026 passes, while a
                // category of 4 is skipped.
                if (!Environment.StudioEnvironment.EnvironmentItem.IsNewToolkit && ((attr.Categories | 1) & 2) == 0 && ((attr.Categories | 1) & 1024) == 0)
                    continue;
                
                #region Task specific condition
                // Each task type checks its own exclusion flag in the mask. SERVER and OOP_SERVER
                // share the HTTP server flag, and task types not listed here exclude nothing.
                switch (Task.TaskHeader.TaskType)
                {
                    case TaskFlow.INTERACTIVE:
                        if (attr.Mask.HasFlag(ItemMasks.NOT_ON_BEFORE_WINDOW_OUTPUT)) continue;
                        break;
                    case TaskFlow.SUBTASK:
                        if (attr.Mask.HasFlag(ItemMasks.NOT_ON_SUBTASK)) continue;
                        break;
                    case TaskFlow.GUI_REPORT:
                        if (attr.Mask.HasFlag(ItemMasks.NOT_ON_GUI_REPORT)) continue;
                        break;
                    case TaskFlow.SERVER:
                    case TaskFlow.OOP_SERVER:
                        if (attr.Mask.HasFlag(ItemMasks.NOT_ON_HTTP_SERVER)) continue;
                        break;
                    default: break;
                }
                #endregion

                // The event is stored with its category, its integer value, its localized name,
                // its description and its mask.
                items.Add(new ItemInfo(attr.Categories.Value, (int)action,
                        Utils.Localization.GetLocalizedDescription(action, true),
                        Utils.Localization.GetDescriptionFromLocDescripton<Events>(eventCode), attr.Mask)); 
            }
             return items;
        }

        protected override NavigationHintBase NavigationHint
        {
            get { throw new NotImplementedException(); }
        }

        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Deleting, creating and editing are refused for every item, whatever the current item is.
        /// </summary>
        internal override bool CanDeleteLine(ITableElement CurrentItem)
        {
            return false;
        }

        internal override bool CanCreateLine(ITableElement CurrentItem)
        {
            return false;
        }

        internal override Type ElementType
        {
            get { return typeof(ItemInfo); }
        }

        public override void CommitChanges(object currentEdit)
        {
            throw new NotImplementedException();
        }

        internal override bool CanEditItem(ITableElement CurrentItem)
        {
            return false;
        }

        public override bool SupportJumpToRow()
        {
            return false;
        }

        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
    
    /// <summary>
    /// Orders items by Name using string CompareTo. A null name sorts before any non-null name, and
    /// two null names compare equal. Both arguments must be ItemInfo, or the casts throw.
    /// </summary>
    class ItemComparer : IComparer<ITableElement>
    {
        public int Compare(ITableElement obj1, ITableElement obj2)
        {
            ItemInfo ei1 = (ItemInfo)obj1;
            ItemInfo ei2 = (ItemInfo)obj2;

            if (ei1.Name == null)
            {
                if (ei2.Name != null)
                {
                    return -1;
                }
                return 0;
            }
                
            if (ei2.Name == null)
            {
                return 1;
            }

            return ei1.Name.CompareTo(ei2.Name);
        }
    }
}
