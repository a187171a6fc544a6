/*
 * Builds a two-level tree for the logical names view: the root holds an Internal and a User
 * container, and each container lists the manager's items split by name. Names found in
 * InternalLogicalNames go under Internal and all others under User, so each item appears under
 * exactly one container.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Environment.LogicalNames
{
    internal class LogicalNamesHierarchyBuilder : IndexedItemsHierarchyBuilderBase
    {
        /// <summary>
        /// Matching is by exact, case-sensitive name, so an item whose name differs in case from
        /// these entries is listed under User.
        /// </summary>
        private static string[] InternalLogicalNames = new string[] { "EngineDir", "WorkingDir", "TempDir" };

        private LogicalNamesManager manager;

        public LogicalNamesHierarchyBuilder(LogicalNamesManager manager) :
            base(manager, null, new SelectiveIndexingStrategy(1, data => data.Data is LogicalNameContainer))
        {
            this.manager = manager;
        }

        protected override IEnumerable GetChildItems(object parentItem)
        {
            if (parentItem == null)
            {
                return new List<LogicalNameContainer>() 
                {
                    new LogicalNameContainer(Properties.Resources.Internal_s),
                    new LogicalNameContainer(Properties.Resources.User_s)
                };
            }

            if (parentItem is LogicalNameContainer)
            {
                List<ITableElement> list;
                // A container is recognised as Internal by comparing its name to the Internal
                // resource string; any other container name yields the User list.
                if (((LogicalNameContainer)parentItem).Name.Equals(Properties.Resources.Internal_s))
                    list = manager.DataElementCollection.Items.Where(item => InternalLogicalNames.Contains(((LogicalNameItem)item).Name)).ToList();
                else
                    list = manager.DataElementCollection.Items.Where(item => !InternalLogicalNames.Contains(((LogicalNameItem)item).Name)).ToList();
                return list;
            }
            // Logical name items are leaves, so any parent other than the root or a container has
            // no children.
            return null;
        }

        protected override HierarchyItemView CreateHierarchyItem(object item)
        {
            return new HierarchyItemView(item, x => x is LogicalNameContainer);
        }
    }
}
