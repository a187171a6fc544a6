/*
 * Supplies the category choices for filtering a function pick list and accepts only functions in
 * the chosen category. Categories are the project's function groups that at least one listed
 * function belongs to, kept in the project's group order, and the first one is selected at
 * construction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Project.InternalFunctions;

namespace TorriMex.Studio.Program.Expressions
{
    internal class FunctionsCriteriaFilter : Common.ViewModel.CriteriaFilter
    {
        private List<ItemCategoryInfo> categories = new List<ItemCategoryInfo>();

        public FunctionsCriteriaFilter(Task task, FunctionsManager functionsManager)
            : base(new Studio.Forms.Dialog.Filters.NameFilter(null))
        {
            // Calculate used categories by level/task.
            int groupFlags = 0;
            // Union of all group bits, e.g. functions flagged 0x1 and 0x4 give 0x5, so a group
            // with flag 0x2 is not offered.
            foreach (Function function in functionsManager.Items)
                groupFlags |= function.GroupFlags;
            foreach (var group in ProjectManager.Instance.FunctionsManager.FunctionGroupsCollection.Groups)
            {
                if ((group.GroupFlag & groupFlags) != 0)
                    categories.Add(new ItemCategoryInfo(group.GroupFlag, group.Name));
            }

            // Assumes at least one group matched.
            SelectedCriteria = categories[0];
        }

        #region CriteriaFilter

        public override ObservableCollection<object> CriteriaCollection
        {
            get
            {
                // A new collection is built on every read.
                return new ObservableCollection<object>(categories);
            }
        }

        public override bool? ShouldAccept(object obj)
        {
            Function function = ((Common.ViewModel.HierarchyItemView)obj).Data as Function;
            // A match returns null rather than true; any other function or criterion returns
            // false.
            if (SelectedCriteria is ItemCategoryInfo && (function.GroupFlags & ((ItemCategoryInfo)SelectedCriteria).Value) != 0)
                return null;

            return false;
        }

        #endregion
    }
}
