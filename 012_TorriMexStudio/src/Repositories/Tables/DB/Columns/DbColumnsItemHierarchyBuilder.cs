/*
 * Builds the item hierarchy for a DbColumnsManager: child items come from the shared Enumerator
 * and each item is wrapped in a ValidatableItemView for display, while indexing is handled by a
 * selective strategy passed to the base class.
 */
using System;
using System.CodeDom;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using com.torrimex.unipaas.management;
using com.torrimex.util;
using com.torrimex.win32;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Repositories.Tables.XmlViews;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Repositories.Tables.DB.Columns
{
    internal class DbColumnsItemHierarchyBuilder : IndexedItemsHierarchyBuilderBase
    {
        /// <summary>
        /// The second base argument is null, and the indexing strategy gets the value 1 and a
        /// predicate that matches items whose Data is null or is a Folder.
        /// </summary>
        public DbColumnsItemHierarchyBuilder(DbColumnsManager dbColumnsManager) : base(dbColumnsManager, null, new SelectiveIndexingStrategy(1, item => item.Data == null || item.Data is Folder))
        {
        }

        protected override IEnumerable GetChildItems(Object parentItem)
        {
            return Enumerator.GetChildItems(parentItem);
        }

        protected override HierarchyItemView CreateHierarchyItem(Object item)
        {
            return new ValidatableItemView( item );
        }
    }
}
