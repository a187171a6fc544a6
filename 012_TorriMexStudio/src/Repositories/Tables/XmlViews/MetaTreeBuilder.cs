/*
 * Gives the tree-building base class its two hooks for the XML schema tree. Children are read
 * through ITreeNodeData, and each node is wrapped in a MetaTreeItemViewModel so it can carry an
 * image index.
 */
using System.Collections;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.VisualStudio.Tree;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Properties;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Common.Controls;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.GetDefinition;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Repositories.Tables.XmlViews
{
    internal class MetaTreeBuilder : TreeViewBuilder
    {
        protected override IEnumerable GetChildItems(object data)
        {
            // A node that does not implement ITreeNodeData makes this cast throw
            // InvalidCastException.
            return ((ITreeNodeData)(data)).Children;
        }

        protected override TreeItemViewModel CreateItem(object data)
        {
            return new MetaTreeItemViewModel(data);
        }
    }
}
