/*
 * Builds the hierarchy view of a VariablesManager's items under the given filter. Children come
 * from the enumerator, and each item is wrapped in a ValidatableItemView.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Program.Variables
{
    class VariableItemHierarchyBuilder : IndexedItemsHierarchyBuilderBase
    {
        public VariableItemHierarchyBuilder(VariablesManager variablesManager, Predicate<object> filter)
            : base(variablesManager, filter,
                   new SelectiveIndexingStrategy(1,
                                                 item => item.Data == null || item.Data is DisplayForms.DisplayForm
                                                 ))
        { }

        protected override IEnumerable GetChildItems(object parentItem)
        {
            return Enumerator.GetChildItems(parentItem);
        }

        protected override HierarchyItemView CreateHierarchyItem(object item)
        {
            // The predicate passed is true only for VariableItemsContainer objects.
            return new ValidatableItemView(item, p => p is VariableItemsContainer);
        }
    }
}
