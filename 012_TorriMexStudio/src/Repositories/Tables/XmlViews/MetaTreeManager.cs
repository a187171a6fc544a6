using System;
using System.Collections.Generic;
using System.Linq;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Utils;
using TorriMex.Common.ViewModel;
using com.torrimex.util;

namespace TorriMex.Studio.Repositories.Tables.XmlViews
{
    /// <summary>
    /// This class handle the Tree - The pane that exist on the left of the TreeGrid (not on the outer pane, the inner pane)
    /// </summary>
    public class MetaTreeManager : ElementManager
    {

        /// <summary>
        /// Field positions 0 and 1 hold the node id and the parent node id. XML_INTERNAL_FLDS_COUNT
        /// is the number of these internal fields that precede user data fields.
        /// </summary>
        private const int NODE_ID_FIELD_IDX = 0;
        private const int PARENT_NODE_ID_FIELD_IDX = 1;
        private const int XML_INTERNAL_FLDS_COUNT = 2;

        #region icons indexes
        
        // Icon Meaning defenitions:
        // 1. EID means element id
        // 2. Sk - skip bit (skip elemants when hide simple). NOTE: only elements with flags can be skiped.
        // the flags are:
        // 1. IV - In view
        // 2. OW - out of view
        // 3. NV - Non vieawable
        // 4. comp - compound - the node is a compund node
        // 5. COMP - the node is a compound node but also specific to the view - so it acts as a compound node
        // 6. rec - recursive
        // 7. term - when node is compound and also recursive, and the compound node in the view is this node
        // 8. dup_C - this node is compound and it is a duplication of the actual (orignel) node
        // 9. dup_S - this node is simple and it is a duplication of the actual (orignel) node


        /// <summary>
        /// EID+sk         IV
        /// </summary>
        private const int SET_0 = 1;

        /// <summary>
        /// EID+sk         OW
        /// </summary>
        private const int SET_1_CAN_BE_IN_VIEW = 1;

        /// <summary>
        /// EID+sk         NV
        /// </summary>
        private const int SET_2_CAN_NOT_BE_IN_VIEW = 8;

        /// <summary>
        /// EID+sk         IV
        /// </summary>
        private const int SET_3_IN_VIEW = 15;
        #endregion

        #region Leave Types

        /// <summary>
        /// simple - no expand (no + near the treenodeItem)
        /// </summary>
        private const int LEAVE_TYPE_SIMPLE = 0;

        /// <summary>
        /// compound - + near the treenodeItem
        /// </summary>
        private const int LEAVE_TYPE_COMPOUND = 1;

        /// <summary>
        /// duplicate compound (dup_C)
        /// </summary>
        private const int LEAVE_TYPE_DUP_COMPOUND = 2;
        /// <summary>
        /// duplicate simple (dup_S)
        /// </summary>
        private const int LEAVE_TYPE_DUP_SIMPLE = 3;
        /// <summary>
        /// additional, not an image - just add a term or a rec
        /// </summary>
        private const int RECURSIVE = 4;

        #endregion

        private const int MAX_FIELDS = 50;
        private IEnumerator<DataElementNode<PropSync>> matchingNodeEnumerator;
        private DataElementTree<PropSync> propSyncTree;

        public static int NodeIdFieldIdx
        {
            get { return NODE_ID_FIELD_IDX; }
        }

        public static int ParentNodeIdFieldIdx
        {
            get { return PARENT_NODE_ID_FIELD_IDX; }
        }

        DataElementTree<PropSync> blankTree;

        public DataElementTree<PropSync> PropSyncTree
        {
            get
            {
                return propSyncTree;
            }
            set
            {
                propSyncTree = value;
                OnPropertyChanged("PropSyncTree");
            }
        }
        /// <summary>
        /// This property describes the expansion level of the complete tree grid (all levels are expanded with this tree)
        /// </summary>
        public DataElementTree<PropSync> BlankTree
        {
            get
            {
                return blankTree;
            }
            set
            {
                blankTree = value;
                OnPropertyChanged("BlankTree");
            }
        }

        public ComponentElementReference DbhReference { get; set; }

        public MetaTreeManager()
            : base(DllObjectType.MetaTreeObject)
        {
            // Root must exist before Open, because searches and handle lookups start from
            // PropSyncTree.Root.
            PropSyncTree = new DataElementTree<PropSync>(Log, new DefaultDataElementFactory<PropSync>());
            PropSyncTree.Root = new DataElementNode<PropSync>();
            BlankTree = new DataElementTree<PropSync>(Log, new DefaultDataElementFactory<PropSync>());
            Open();
        }

        /// <summary>
        /// Gets the all referenced DBH.
        /// </summary>
        /// <value>
        /// The all referenced DBH.
        /// </value>
        public DataSourceDBH Dbh
        {
            // This returns null when there is no reference or nothing is referenced. Members that
            // read Dbh.Element or Dbh.FldCollection depend on a reference being set.
            get
            {
                if (DbhReference == null || !DbhReference.HasReferencedElement)
                {
                    return null;
                }
                return (DataSourceDBH)((DataSourceDefinition)DbhReference.ReferencedElement).Dbh;
            }
        }

        /// <summary>
        /// wrapper arround DllWrapper type property.
        /// </summary>
        internal override Type ElementType { get { return typeof(PropSync); } }

        /// <summary>
        /// This method ascend to all nodes that have a handle accross the tree , to all the nodes and returns the handle of this doc.
        /// </summary>
        public override int Handle
        {
            get
            {
                return PropSyncTree.Handle;
            }
        }

        public override void InitData()
        {
            PropSyncTree.InitData(true, true, null);
        }

        public override bool SupportRollback
        {
            get { return false; }
        }

        /// <summary>
        /// An edited node is written back to the engine as its PropSync.
        /// </summary>
        public override void CommitChanges(object currentEdit)
        {
            var node = currentEdit as DataElementNode<PropSync>;
            UpdateElement(Handle, node != null ? node.Data : (IDataElement)currentEdit);
        }

        /// <summary>
        /// Compound and repeatable nodes always show. A simple node shows only if it is allocated
        /// past the two internal fields and is not repeatable, or if it has a recursion field.
        /// </summary>
        public bool ShouldShowNodeWhileShowingSimple(DataElementNode<PropSync> node)
        {
            bool retVal = false;

            if (node != null && node.Data != null) {
                bool isComp = BehaveAsCompound(node.Data);
                bool isRepNotComp = !isComp && node.Data.IsRepeatable;

                if (isComp || isRepNotComp)
                {
                    retVal = true;
                }
                else
                {
                    if ((node.Data.FirstFld > XML_INTERNAL_FLDS_COUNT && !node.Data.IsRepeatable) || node.Data.RecursionFld != 0)
                    {
                        retVal = true;
                    }
                }
            }

            return retVal;
        }
        
        public bool ShouldShowNodeWhileHidingSimple(DataElementNode<PropSync> node)
        {
            // A null node or null data counts as showable. Only compound or repeatable nodes are
            // filtered out by this check.
            return node == null || node.Data == null || (!BehaveAsCompound(node.Data) && !node.Data.IsRepeatable);
        }

        public bool ShouldExpand(bool showSimple)
        {
            // Expansion is always allowed with simple elements hidden. With them shown, it is
            // allowed only while the Dbh has fewer than MAX_FIELDS fields, which limits how large
            // the expanded tree gets.
            return (!showSimple) || (showSimple && Dbh.FldCollection.Items.Count < MAX_FIELDS);
        }

        public bool NodeInView(DataElementNode<PropSync> propSyncNode)
        {
            return propSyncNode.Data!=null && propSyncNode.Data.InView;
        }

        public bool QueryZoomExecute()
        {

            if (PropSyncTree == null)
            {
                return false;
            }
            return true;
        }

        public bool QueryExpandAllExecute()
        {
            if (PropSyncTree == null)
            {
                return false;
            }
            return true;
        }

        public bool QueryCollapseAllExecute()
        {
            if (PropSyncTree == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Find Reference is offered only in show-simple mode, and only when the node has a field
        /// index above 0.
        /// </summary>
        public bool QueryFindReferenceExecute(DataElementNode<PropSync> propSyncNode, bool showSimple)
        {
            bool retResult = false;

            if (showSimple)
            {
                if (GetSelectedFieldIndex(propSyncNode) > 0)
                {
                    retResult = true;
                }
            }
            return retResult;
        }

        public bool QueryExecuteViewSelect(DataElementNode<PropSync> propSyncNode)
        {
            bool retResult = false;

            bool isRep = BehaveAsRepeatable(propSyncNode.Data);
            // The node can be selected in three cases. With no view compound node, it qualifies if
            // it is compound or repeatable. Once a compound node exists, it qualifies if it can be
            // in view. A node already in view always qualifies, so it can be taken out.
            if ((Dbh.Element.ViewCompoundNodeIsn == 0 && (BehaveAsCompound(propSyncNode.Data) || isRep)) ||
                (propSyncNode.Data.CanBeInView && Dbh.Element.ViewCompoundNodeIsn != 0) || (propSyncNode.Data.InView))
            {
                retResult = true;
            }
            return retResult;
        }

        /// <summary>
        /// includes the node in the view or excludes it from the view, according to <see cref="ViewSelectType"/>
        /// </summary>
        /// <param name="propSyncNode">tree node to update compound field</param>
        /// <param name="viewSelectType"><see cref="ViewSelectType"/></param>
        public void ExecuteViewSelect(DataElementNode<PropSync> propSyncNode, ViewSelectType viewSelectType)
        {
            bool isComp = BehaveAsCompound(propSyncNode.Data);
            bool isRep = BehaveAsRepeatable(propSyncNode.Data);

            switch (viewSelectType)
            {
                case ViewSelectType.VIEW_SELECT_IN:
                    // The native call works on the node's Isn through this document handle. The
                    // tree is refreshed afterwards because inclusion changes the view state of
                    // other nodes as well.
                    StudioDllWrapper.Instance.ExecuteIncludeInView(Handle, propSyncNode.Data.Isn);
                    break;

                case ViewSelectType.VIEW_SELECT_OUT:
                    StudioDllWrapper.Instance.ExecuteExcludeFromView(Handle, propSyncNode.Data.Isn);
                    break;

                default:
                    break;
            }
            // This runs for every select type, including the default case, so the Dbh data is
            // reloaded and PropSyncTree listeners are notified even when nothing changed.
            RefreshData();
        }

        /// <summary>
        /// Returns the index of a node within the view(the xml file).
        /// The first field is ignored in the returned index. 
        /// </summary>
        /// <returns> The index of the given node. If it doesn't exist in the view, or it is allocated
        ///           to a field that is outside the view, then 1 is returned.
        /// </returns>
        public int GetFieldIndex(DataElementNode<PropSync> propSyncNode)
        {
            //  Set fldIndex as out of view node
            int fldIndex = 1;

            if (propSyncNode != null && propSyncNode.Data != null)
            {
                fldIndex = StudioDllWrapper.Instance.GetViewFieldIndex(Handle, propSyncNode.Data.Isn);
                //  If node is not in view or not allocated, set fldIndex as out of view node
                if (fldIndex == 1 || fldIndex == 2)
                {
                    fldIndex = 1;
                }
            }
            return fldIndex;
        }

        /// <summary>
        /// This returns the first node in pre-order whose Isn equals nodeIsn.
        /// </summary>
        public DataElementNode<PropSync> FindNodeByIsn(int nodeIsn)
        {
            PropSyncEnumerator(nodeIsn, SearchMethods.SearchByIsn);
            return matchingNodeEnumerator.Current;
        }

        /// <summary>
        /// Field indexes up to XML_INTERNAL_FLDS_COUNT are the node id and parent node id fields,
        /// so they resolve to the root instead of to a node.
        /// </summary>
        public DataElementNode<PropSync> FindNodeByFieldIndex(int fieldIndex, bool showSimple)
        {
            if (fieldIndex <= XML_INTERNAL_FLDS_COUNT)
            {
                return PropSyncTree.Root;
            }
            else
            {
                if (showSimple)
                {
                    return NodeByFieldIndex(fieldIndex);
                }
                else    // In hide simple mode
                {
                    return FindNodeParent(fieldIndex);
                }
            }
        }

        /// <summary>
        /// This returns null when no node is allocated to fieldIndex.
        /// </summary>
        public DataElementNode<PropSync> FindNodeParent(int fieldIndex)
        {
            DataElementNode<PropSync> node = NodeByFieldIndex(fieldIndex);
            DataElementNode<PropSync> returnedNode = null;
            if (node != null)
            {
                if (node.Parent != null)
                {
                    returnedNode = node.Parent as DataElementNode<PropSync>;
                }
                else
                {
                    returnedNode = PropSyncTree.Root;
                }
            }
            return returnedNode;
        }
        #region private methoes
        private DataElementNode<PropSync> NodeByFieldIndex(int fieldIndex)
        {
            PropSyncEnumerator(fieldIndex, SearchMethods.SearchByFieldIndex);
            return matchingNodeEnumerator.Current;
        }

        /// <summary>
        /// The item itself expands if it has children. Below it, only two further levels are
        /// expanded, and only for visible nodes that have children. Deeper levels keep their state.
        /// </summary>
        private void ExpandNode(TreeItemViewModel item, bool showSimple)
        {
            if (item.Children.Count() > 0)
            {
                item.IsExpanded = true;
            }

            // In Show simple mode, expand all nodes in order to display all fields (except in case Dbh has reached the maximum size)
            if (!showSimple || (showSimple && Dbh.FldCollection.Items.Count < MAX_FIELDS))
            {
                foreach (var child in item.Children)
                {
                    if (child.Children.Count() > 0 && child.IsVisible)
                    {
                        child.IsExpanded = true;

                        // Expand sub-node's children
                        foreach (var grandChild in child.Children)
                        {
                            if (grandChild.Children.Count() > 0 && grandChild.IsVisible)
                            {
                                grandChild.IsExpanded = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Non-compound, non-repeatable nodes pass the first test only in show-simple mode.
        /// Compound nodes always pass the second test. Other nodes need a field past the internal
        /// ones or a positive recursion field.
        /// </summary>
        public bool ShouldShowNodeData(DataElementNode<PropSync> node, bool showSimple)
        {
            if (node != null && node.Data != null)
            {
                bool isComp = BehaveAsCompound(node.Data);
                if (showSimple || isComp || node.Data.IsRepeatable)
                {
                    if (isComp || (!isComp && node.Data.FirstFld > XML_INTERNAL_FLDS_COUNT) || (!isComp && node.Data.RecursionFld > 0))
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Dbh is reinitialised before the change notification, so that bindings re-read the tree
        /// after the native data has been reloaded.
        /// </summary>
        private void RefreshData()
        {
            Dbh.InitData();
            OnPropertyChanged("PropSyncTree");
        }
       
        /// <summary>
        /// This is a lazy depth-first pre-order search, so a parent is yielded before its children.
        /// A node whose Data is null is skipped together with its whole subtree. Field-index
        /// matching makes one native call per visited node.
        /// </summary>
        private IEnumerable<DataElementNode<PropSync>> FindMatches(int argument, DataElementNode<PropSync> node, SearchMethods findNodeMethods)
        {
            if (node.Data != null)
            {
                switch (findNodeMethods)
                {
                    case SearchMethods.SearchByIsn: if (node.Data.Isn == argument) yield return node;
                        break;

                    case SearchMethods.SearchByFieldIndex: if (StudioDllWrapper.Instance.GetViewFieldIndex(Handle, node.Data.Isn) == argument) yield return node;
                        break;
                }
                foreach (DataElementNode<PropSync> child in node.Children)
                {
                    foreach (DataElementNode<PropSync> nodechild in FindMatches(argument, child, findNodeMethods))
                        yield return nodechild;
                }
            }
        }

        private enum SearchMethods
        {
            SearchByIsn,
            SearchByFieldIndex
        }

        /// <summary>
        /// Only the first MoveNext is made, so the search stops at the first match in pre-order.
        /// Callers read only matchingNodeEnumerator.Current. The enumerator is shared state, so
        /// each new search replaces the previous one.
        /// </summary>
        private void PropSyncEnumerator(int argument, SearchMethods findNodeMethods)
        {
            IEnumerable<DataElementNode<PropSync>> propSyncMatches = FindMatches(argument, PropSyncTree.Root, findNodeMethods);
            matchingNodeEnumerator = propSyncMatches.GetEnumerator();
            matchingNodeEnumerator.MoveNext();
        }
        #endregion

        #region IsXXX
        #region properties as XXX
        public bool BehaveAsCompound(PropSync propSync)
        {
            bool retResult = false;
            int countProp = Dbh.Element.ViewCompoundNodeIsn;
            // we continue with only  compound nodes
            if (propSync.IsCompound)
            {
                if (propSync.Recursive == Recursion.RECURSION_NONE || propSync.Recursive == Recursion.RECURSION_DUP_COMPOUND)
                {
                    retResult = true;
                }
                else if (propSync.Recursive == Recursion.RECURSION_TERM)
                {
                    // A terminating recursive compound counts as compound only when no view
                    // compound node is set, or when it is that node. For example, with
                    // ViewCompoundNodeIsn 7, only the term node whose Isn is 7 behaves as
                    // compound. Other term nodes fall through as non-compound.
                    if (countProp == 0 || (countProp > 0 && countProp == propSync.Isn))
                    {
                        retResult = true;
                    }
                }
            }
            return retResult;
        }

        /// <summary>
        /// Only non-recursive repeatable nodes count here, so a recursive repeatable node is
        /// treated as non-repeatable when its icon and view selection are worked out.
        /// </summary>
        private bool BehaveAsRepeatable(PropSync propSync)
        {
            bool retResult = false;

            // show the dup_S level
            if (propSync.IsRepeatable && propSync.Recursive == Recursion.RECURSION_NONE)
            {
                retResult = true;
            }

            return retResult;
        }
        #endregion
        #endregion
        #region GetImageIndex

        /// <summary>
        /// The icon index is a sum of three parts: a base set chosen by view state, plus a
        /// leave-type offset, plus RECURSIVE when the node is recursive. For example, a node in
        /// view (15) that is a repeatable compound (2) and recursive (4) gives 21.
        /// </summary>
        public int GetImageIndex(PropSync propSync)
        {
            int imageIndex; 
            bool isRep = BehaveAsRepeatable(propSync); 
            
            // Find Element ID + out or in view
            if(Dbh.Element.ViewCompoundNodeIsn==0)
            {
                if (BehaveAsCompound(propSync) || isRep)
                {
                    imageIndex = SET_1_CAN_BE_IN_VIEW;
                }
                else
                {
                    imageIndex = SET_2_CAN_NOT_BE_IN_VIEW;
                }
            }
            // in view
            else if (propSync.InView)
            {
                imageIndex = SET_3_IN_VIEW;
            }
            // Can be  in view
            else if (propSync.CanBeInView)
            {
                imageIndex = SET_1_CAN_BE_IN_VIEW;
            }
            else
            {
                imageIndex = SET_2_CAN_NOT_BE_IN_VIEW;
            }

            // Find Leave type
            if(!BehaveAsCompound(propSync))
            {
                if (BehaveAsRepeatable(propSync))
                {
                    imageIndex = imageIndex + LEAVE_TYPE_DUP_SIMPLE;
                }
                else
                {
                    imageIndex = imageIndex + LEAVE_TYPE_SIMPLE;
                }   
            }
            else if (propSync.IsRepeatable)
            {
                imageIndex = imageIndex + LEAVE_TYPE_DUP_COMPOUND;
            }
            else
            {
                imageIndex = imageIndex + LEAVE_TYPE_COMPOUND;
            }

            // Add recursive tring
            if (propSync.Recursive != Recursion.RECURSION_NONE)
            {
                imageIndex = imageIndex + RECURSIVE;
            }

            return imageIndex;
        }

        #endregion

        #region GetSelectedFieldIndex
        /// <summary>
        /// Returns the index of the field to which the node is allocated.
        /// The index is returned for 'show simple', so the first field,
        /// which is node id, is not include in the index.
        /// </summary>
        /// <param name="propSyncNode"></param>
        /// <returns>  The index of the given node. If it doesn't exist in the view then 0 is returned.
        ///            In 'show simple', index 2 cannot be used, because nodeId was excluded from count.             
        /// </returns>
        private int GetSelectedFieldIndex(DataElementNode<PropSync> propSyncNode)
        {
            // Initialize index of node not in view
            int fldIndex = 0;

            if (propSyncNode != null && propSyncNode.Data != null)
            {
                fldIndex = StudioDllWrapper.Instance.GetViewFieldIndex(Handle, propSyncNode.Data.Isn);
            }
            return fldIndex;
        }
    
        #endregion
    }
}
