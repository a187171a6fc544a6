/*
 * Designer peer for a tree control that shows a fixed sample tree instead of real data. The
 * constructor fills the tree with root, expanded and collapsed sample nodes and maps the tree
 * properties to setters. The user cannot expand or collapse nodes. The image file name and the two
 * image indexes are kept in properties. RefreshImageList then picks the image list the tree shows
 * from the combination of these.
 */
using com.torrimex.controls;
using com.torrimex.support;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
    /// <summary>
    /// Constructor order matters: events are attached first, AddNodes sets RootNode, and only then
    /// can default image indexes be applied from it.
    /// </summary>
    internal class DesignerTreeControlPeer : DesignerControlPeer
    {
        private DesignerTree treeView;
        private const int DEFAULT_IMAGE_WIDTH = 16;
        /// <summary>
        /// Assigned to a node's ImageIndex whenever no image index is chosen, including when a
        /// setter receives -1.
        /// </summary>
        private const int DEFAULT_IMAGE_INDEX = -2;
        private ImageList defaultImageList;

        #region Properties

        private TreeNode RootNode { get; set; }

        private TreeNode ExpandedNode { get; set; }

        private TreeNode CollapsedNode { get; set; }

        private int ExpandedNodeImageIndex { get; set; }

        private int CollapsedNodeImageIndex { get; set; }

        private ImageList ImageList { get; set; }

        private string ImageFileName { get; set; }

        private ImageList DefaultImageList
        {
            get
            {
                if (defaultImageList == null)
                {
                    // Created once, on first use, from the embedded resource with 16-pixel-wide
                    // images.
                    defaultImageList = ImageUtils.LoadImageList(Resources.treeimages64x16, DEFAULT_IMAGE_WIDTH, true);
                }
                return defaultImageList;
            }
        }

        #endregion

        protected override bool SetLocationBeforeRealCreate
        {
            get { return true; }
        }

        public DesignerTreeControlPeer(IDesignerComponent control)
            : base(control)
        {
            // The cast throws if the underlying control is not a DesignerTree.
            treeView = (DesignerTree)Control;

            propertySetterMethods.Add(Property.PropType.ShowButtons, SetShowButtonsProperty);
            propertySetterMethods.Add(Property.PropType.ShowLines, SetShowLinesProperty);
            propertySetterMethods.Add(Property.PropType.LinesAtRoot, SetLinesAtRootProperty);
            propertySetterMethods.Add(Property.PropType.ImageFilename, SetImageFilenameProperty);
            propertySetterMethods.Add(Property.PropType.ExpandedImageidx, SetExpandedImageidxProperty);
            propertySetterMethods.Add(Property.PropType.CollapsedImageidx, SetCollapsedImageidxProperty);

            RegisterExpandCollapseEvents();
            AddNodes();
            SetDefaultImageIndex(RootNode);
        }

        private void RegisterExpandCollapseEvents()
        {
            treeView.BeforeExpand += HandledExpandCollapse;
            treeView.BeforeCollapse += HandledExpandCollapse;
        }

        private void UnregisterExpandCollapseEvents()
        {
            treeView.BeforeExpand -= HandledExpandCollapse;
            treeView.BeforeCollapse -= HandledExpandCollapse;
        }

        private void AddNodes()
        {
            TreeNode rootNode = null;
            TreeNode expandedNode = null;
            TreeNode collapsedNode = null;

            // The helper builds the sample nodes and hands back the root, expanded and collapsed
            // nodes through its ref parameters.
            ControlUtils.InitDefualtNodesForTree(treeView, Resources.ExpandedNode_s, Resources.CollapsedNode_s, Resources.Leaf_s, false, ref rootNode, ref expandedNode, ref collapsedNode);
            RootNode = rootNode;
            ExpandedNode = expandedNode;
            CollapsedNode = collapsedNode;
            // BeginUpdate and EndUpdate suppress repainting while the sample nodes are expanded.
            treeView.BeginUpdate();

            UpdateNodesState();
            
            treeView.EndUpdate();
        }

        private void UpdateNodesState()
        {
            // The cancelling handler is detached while the root and expanded nodes are expanded
            // from code; without this, those expansions would be cancelled too.
            UnregisterExpandCollapseEvents();

            RootNode.Expand();
            ExpandedNode.Expand();

            RegisterExpandCollapseEvents();
        }

        private void HandledExpandCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Cancels every expand and collapse, so the sample tree keeps its fixed state in the
            // designer.
            e.Cancel = true;
        }

        private void SetShowButtonsProperty(object value)
        {
            treeView.ShowPlusMinus = (bool)value;
        }

        private void SetShowLinesProperty(object value)
        {
            treeView.ShowLines = (bool) value;
        }

        private void SetLinesAtRootProperty(object value)
        {
            treeView.ShowRootLines = (bool)value;
        }

        protected override void SetRightToLeftProperty(object value)
        {
            base.SetRightToLeftProperty(value);
            // The expanded state of the sample nodes is reapplied after the right-to-left change.
            UpdateNodesState();
        }

        private void SetImageFilenameProperty(object value)
        {
            ImageFileName =  value as string;
            // The logical file name is translated to a real path before the image list is loaded.
            string resolvedimageFilename = StudioEnvironment.LogicalNameTranslate(ImageFileName);
            ImageList = ImageLoader.LoadImageList(resolvedimageFilename, false, true);

            RefreshImageList();
        }

        private void SetExpandedImageidxProperty(object value)
        {
            // The value is a boxed long and the stored index is 1-based. A stored 0 becomes -1,
            // which SetExpandedNodeImageIndex maps to the default index.
            int imageIndex = (int) (long) value;
            ExpandedNodeImageIndex = imageIndex - 1;

            SetExpandedNodeImageIndex(ExpandedNodeImageIndex);

            RefreshImageList();
        }

        private void SetCollapsedImageidxProperty(object value)
        {
            int imageIndex = (int) (long) value;
            CollapsedNodeImageIndex = imageIndex - 1;

            SetCollapsedNodeImageIndex(CollapsedNodeImageIndex);

            RefreshImageList();
        }

        /// <summary>
        /// Applies the default index recursively to the node and all of its descendants.
        /// </summary>
        private void SetDefaultImageIndex(TreeNode node)
        {
            node.ImageIndex = DEFAULT_IMAGE_INDEX;
            foreach (TreeNode childNode in node.Nodes)
            {
                SetDefaultImageIndex(childNode);
            }
        }

        private void SetExpandedNodeImageIndex(int value)
        {
            if (value == -1)
            {
                value = DEFAULT_IMAGE_INDEX;
            }

            // The root and the expanded node share the expanded image.
            RootNode.ImageIndex = value;
            ExpandedNode.ImageIndex = value;
        }

        private void SetCollapsedNodeImageIndex(int value)
        {
            if (value == -1)
            {
                value = DEFAULT_IMAGE_INDEX;
            }

            CollapsedNode.ImageIndex = value;
        }

        private void RefreshImageList()
        {
            ImageList imgList = null;

            // A set image file name wins. Without one, the built-in list is used only if either
            // index is 0 or more, otherwise no list. Example: no file name and expanded index 2
            // selects DefaultImageList.
            if (!string.IsNullOrEmpty(ImageFileName))
            {
                imgList = ImageList;
            }
            else if (ExpandedNodeImageIndex >= 0 || CollapsedNodeImageIndex >= 0)
            {
                imgList = DefaultImageList;
            }

            treeView.ImageList = imgList;
        }

        protected override void SetColorProperty(object value)
        {
            base.SetColorProperty(value);

            // When a border is shown, it is switched off and on again so it is redrawn with the
            // new color.
            if (ControlData.PropList.Border)
            {   //the border color was changed
                SetBorderProperty(false);
                SetBorderProperty(true);
            }
        }
    }
}
