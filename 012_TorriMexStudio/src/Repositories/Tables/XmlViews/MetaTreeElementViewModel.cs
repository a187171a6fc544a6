/*
 * View model for the tree of PropSync schema nodes, built from the manager's PropSyncTree root.
 * Queries, lookups, visibility rules and images are delegated to MetaTreeManager. When the manager
 * reports a new PropSyncTree, the first root is updated, visibility and expansion are reapplied in
 * the current ShowSimple mode, subscribers are told, and the earlier selection is restored by Isn.
 * The simple mode hides or shows nodes through MetaTreeInit, ExecuteShowSimple and
 * ExecuteHideSimple.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.VisualStudio.Tree;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Properties;
using System.Windows.Controls.Primitives;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Common.Controls;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.GetDefinition;
using TorriMex.Studio.Project;
using TorriMex.Studio.Environment;

namespace TorriMex.Studio.Repositories.Tables.XmlViews
{
    public class MetaTreeElementViewModel : TreeViewModelBase
    {
        #region properties

        /// <summary>
        /// This is set once by the constructor and supplies the tree root, the visibility rules and
        /// the handle used by ExecuteFindReference.
        /// </summary>
        public MetaTreeManager metaTreeManager { get; private set; }
        private bool showSimple;
        /// <summary>
        /// Setting this only raises a change notification. The tree is filtered again only when
        /// MetaTreeInit or the show/hide methods run.
        /// </summary>
        public bool ShowSimple
        {
            get { return showSimple; }
            set
            {
                if (showSimple != value)
                {
                    showSimple = value;
                    OnPropertyChanged("ShowSimple");
                }
            }
        }

        public event EventHandler PropSyncTreeChangedEvent;

        #endregion

        /// <summary>
        /// ShowSimple starts false, so passing true here raises a ShowSimple notification before
        /// the manager handler is registered.
        /// </summary>
        public MetaTreeElementViewModel(MetaTreeManager metaTreeManager, bool showSimple) : base(new MetaTreeBuilder(), metaTreeManager.PropSyncTree.Root)
        {
            this.metaTreeManager = metaTreeManager;
            ShowSimple = showSimple;
            RegisterEventHandlers();
        }

        private void RegisterEventHandlers()
        {
            this.metaTreeManager.PropertyChanged += multipleElementManager_PropertyChanged;
        }

        /// <summary>
        /// Only PropSyncTree changes are handled; every other manager property change is ignored.
        /// </summary>
        void multipleElementManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "PropSyncTree")
            {
                //saving the selected node
                var currentNodeIsn = 0;
                if ((CurrentNode != null) && (CurrentNode.Data != null) && ((DataElementNode<PropSync>)CurrentNode.Data).Data != null)
                {
                    currentNodeIsn = ((DataElementNode<PropSync>)CurrentNode.Data).Data.Isn;
                }

                // The tree is updated before MetaTreeInit runs, so visibility and expansion are
                // applied to the new children.
                UpdateSubTree(Roots[0], metaTreeManager.PropSyncTree.Root);
                MetaTreeInit(Roots[0], ShowSimple);

                OnPropSyncTreeChanged(sender, e);

                // The reselection is queued at Render priority rather than run at once. It uses
                // the Isn saved before the rebuild, because the old node objects were replaced.
                if (currentNodeIsn > 0)
                {
                    //we need to set the current node in cse the node will be rendered
                    System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke((Action)(() => this.MoveCurrentTo(FindNodeByIsn(currentNodeIsn))), System.Windows.Threading.DispatcherPriority.Render);
                }
            }
        }

        /// <summary>
        /// With no subscribers, this does nothing.
        /// </summary>
        protected void OnPropSyncTreeChanged(object sender, EventArgs args)
        {
            if (PropSyncTreeChangedEvent != null)
                PropSyncTreeChangedEvent(sender, args);
        }

        public bool QueryZoomExecute()
        {
            return this.metaTreeManager.QueryZoomExecute();
        }

        public bool QueryFindReferenceExecute(object currentItem, bool showSimple)
        {
            // Data that is not a DataElementNode<PropSync> reaches the manager as null because of
            // the 'as' cast.
            return metaTreeManager.QueryFindReferenceExecute(((TreeItemViewModel)currentItem).Data as DataElementNode<PropSync>,showSimple);
        }

        public bool QueryExecuteViewSelect(object currentItem)
        {
            return metaTreeManager.QueryExecuteViewSelect(((TreeItemViewModel)currentItem).Data as DataElementNode<PropSync>);
        }

        public void ExecuteViewSelect(DataElementNode<PropSync> propSyncNode, ViewSelectType viewSelectType)
        {
            metaTreeManager.ExecuteViewSelect(propSyncNode, viewSelectType);
        }

        /// <summary>
        /// Shows the schema properties of the current node.
        /// </summary>
        public void ExecuteProperties()
        {
            // Reads the current node's PropSync and shows its XsdName, alias and flags in a
            // message box, with the XsdName as its title.
            PropSync propSync = ((DataElementNode<PropSync>)CurrentNode.Data).Data;
            string properties = string.Format("{0}\n\nAlias: {1}\nCompound: {2}\nRepeatable: {3}\nOptional: {4}\nAttribute: {5}\nIn view: {6}",
                propSync.XsdName, propSync.Alias, propSync.IsCompound, propSync.IsRepeatable, propSync.IsOptional, propSync.IsAttribute, propSync.InView);
            MgMessageBox.Show(properties, propSync.XsdName, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
        }

        /// <summary>
        /// The engine finds the references to the field that the current node is allocated to.
        /// </summary>
        public void ExecuteFindReference()
        {
            PropSync propSync = ((DataElementNode<PropSync>)CurrentNode.Data).Data;
            // Passes the manager's handle and the node's Isn to the native FindMagicObject call.
            StudioDllWrapper.Instance.FindMagicObject(metaTreeManager.Handle, propSync.Isn);
        }
        
        public void ExecuteShowSimple(TreeItemViewModel item)
        {
            // A null parent Data marks a first-level node. Such a node is made visible only when
            // it has data that behaves as compound, but its image is set in both cases.
            if (item.Parent.Data == null)
            {
                //first level;
                if (((DataElementNode<PropSync>) item.Data).Data != null &&
                    metaTreeManager.BehaveAsCompound(((DataElementNode<PropSync>) item.Data).Data))
                {
                    item.IsVisible = true;
                }
                ((MetaTreeItemViewModel) item).ImageId = metaTreeManager.GetImageIndex(((DataElementNode<PropSync>) item.Data).Data);
                
                return;
            }

            // Deeper nodes are handled only under a parent that behaves as compound. This method
            // can make nodes visible but never hides them.
            if (metaTreeManager.BehaveAsCompound(((DataElementNode<PropSync>)item.Parent.Data).Data))
            {
                if (((DataElementNode<PropSync>) item.Data).Data != null &&
                    metaTreeManager.ShouldShowNodeWhileShowingSimple((DataElementNode<PropSync>) item.Data))
                {
                    item.IsVisible = true;
                }
                ((MetaTreeItemViewModel)item).ImageId = metaTreeManager.GetImageIndex(((DataElementNode<PropSync>)item.Data).Data);
            }
        }

        public void ExecuteHideSimple(TreeItemViewModel item)
        {
            // This is the mirror of ExecuteShowSimple: it can only hide nodes and never makes one
            // visible.
            if (metaTreeManager.ShouldShowNodeWhileHidingSimple((DataElementNode<PropSync>)item.Data))
            {
                item.IsVisible = false;
            }
        }

        public bool QueryExpandAllExecute()
        {
            return metaTreeManager.QueryExpandAllExecute();
        }

        public bool QueryCollapseAllExecute()
        {
            return metaTreeManager.QueryCollapseAllExecute();
        }

        public object FindNodeByIsn(int nodeIsn)
        {
            return metaTreeManager.FindNodeByIsn(nodeIsn);
        }

        public object FindNodeByFieldIndex(int fieldIndex)
        {
            // Lookup by field index depends on the current ShowSimple mode, because the manager
            // receives it.
            return metaTreeManager.FindNodeByFieldIndex(fieldIndex, ShowSimple);
        }

        public void MetaTreeInit(TreeItemViewModel item, bool showSimple)
        {
            // Visibility is set over the whole subtree first, because ExpandNode expands only
            // nodes that are visible.
            ForEachNode(item, delegate(TreeItemViewModel x, object[] y) { this.SetIsVisible(x, showSimple);}, null);
            ExpandNode(item, showSimple);
        }

        private void ExpandNode(TreeItemViewModel item, bool showSimple)
        {
            // The given item is expanded whenever it has children, whatever the mode.
            if (item.Children.Count() > 0)
            {
                // main prefix
                item.IsExpanded = true;
            }
            //if project is not in extended mode show the first compoundientation element expenased
            if (metaTreeManager.ShouldExpand(showSimple))
            {
                // This expands at most two levels below the item. For example, a visible child
                // with children is expanded, and so is each of its visible grandchildren that has
                // children of its own.
                foreach (TreeItemViewModel treeItem in item.Children)
                {
                    if (treeItem.Children.Count() > 0 && treeItem.IsVisible == true)
                    {
                        treeItem.IsExpanded = true;
                        foreach (TreeItemViewModel treeItemViewModel in treeItem.Children)
                        {
                            if (treeItemViewModel.Children.Count() > 0 && treeItemViewModel.IsVisible == true)
                            {
                                treeItemViewModel.IsExpanded = true;
                            }
                        }
                    }
                }
            }
        }
        
        private void SetIsVisible(TreeItemViewModel item, bool showSimple)
        {
            // The image index is refreshed only for visible nodes; hidden nodes keep their
            // previous ImageId.
            if (metaTreeManager.ShouldShowNodeData((DataElementNode<PropSync>) item.Data, showSimple))
            {
                item.IsVisible = true;
                ((MetaTreeItemViewModel)item).ImageId = metaTreeManager.GetImageIndex(((DataElementNode<PropSync>)item.Data).Data);
            }
            else
            {
                item.IsVisible = false;
            }
        }
    }
}
