/*
 * Presents a tree of data element nodes and routes nine tree commands to a
 * MetaTreeElementViewModel, which the constructor creates with a new MetaTreeManager and a
 * show-simple flag read from the registry. Update points that manager at the tree of a
 * DataSourceDBH, or at the blank tree for any other object. When the current node changes, the
 * presenter picks which include/exclude menu item is visible and raises TreeViewItemChangedEvent;
 * zoom and include/exclude raise ZoomEvent and ViewSelectChangeEvent for a containing view.
 * SynchronizeTree moves the selection the other way, from a one-based field index to its node, and
 * the flag is written back to the registry on closing.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using TorriMex.Common.Controls;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Property;
using com.torrimex.util;
using System.Windows.Threading;
using System.Windows;
using TorriMex.Studio.Repositories.Tables.DB;
using TorriMex.Studio.Repositories.Tables.DB.Columns;
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Utils;
using System.Windows.Media;
using System.Drawing;

namespace TorriMex.Studio.Repositories.Tables.XmlViews
{
    public partial class MetaTreePresenter : PresenterBase
    {
        /// <summary>
        /// These four parts form the registry key path and value name used by both the
        /// constructor's read and OnClosing's write, so the two must stay in step.
        /// </summary>
        const String SHOW_SIMPLE = "ShowSimpleElements";
        private const String TREE_SECTION = "Tree";
        private const String MAGIC_KEY = "Software\\MSE\\Gartania";
        private const String MAGIC_VERSION = "2.2";

        #region Static Fields

        #region Commands
        /// <summary>
        /// Each command is bound in AddCommandBindings to the same CommandExecute and
        /// QueryCommandExecute pair, which tell them apart by reference.
        /// </summary>
        public static readonly RoutedCommand ZoomCommand = new RoutedCommand("Zoom", typeof(MetaTreePresenter));
        public static readonly RoutedCommand PropertiesCommand = new RoutedCommand("Properties", typeof(MetaTreePresenter));
        public static readonly RoutedCommand FindReferenceCommand = new RoutedCommand("Find Reference", typeof(MetaTreePresenter));
        public static readonly RoutedCommand IncludeInViewCommand = new RoutedCommand("Include In View", typeof(MetaTreePresenter));
        public static readonly RoutedCommand ExcludeFromViewCommand = new RoutedCommand("Exclude From View", typeof(MetaTreePresenter));
        public static readonly RoutedCommand ShowSimpleCommand = new RoutedCommand("Show Simple", typeof(MetaTreePresenter));
        public static readonly RoutedCommand HideSimpleCommand = new RoutedCommand("Hide Simple", typeof(MetaTreePresenter));
        public static readonly RoutedCommand ExpandAllCommand = new RoutedCommand("Expand All", typeof(MetaTreePresenter));
        public static readonly RoutedCommand CollapseAllCommand = new RoutedCommand("Collapse All", typeof(MetaTreePresenter));
        #endregion

        #region Images
        /// <summary>
        /// Fixed image indexes; each getter returns the same constant on every call.
        /// </summary>
        public static int ZOOM_IMAGE_ID
        {
            get { return 199; }
        }

        public static int PROPERTIES_IMAGE_ID
        {
            get { return 188; }
        }
        public static int EXPANDALL_IMAGE_ID
        {
            get { return 218; }
        }
        public static int COLLAPSEALL_IMAGE_ID
        {
            get { return 216; }
        }

        private static BitmapImageList imageList;
        /// <summary>
        /// Built on the first read from the image list resource and kept in imageList, so later
        /// reads return the same object.
        /// </summary>
        public static BitmapImageList ImageList
        {
            get
            {
                if (imageList == null)
                {
                    imageList = BitmapImageList.FromBitmapStrips(16, 16, System.Drawing.Color.FromArgb(0, 0, 0),
                                                         TorriMex.Studio.Properties.Resources.XML_IMAGE_LIST);
                }

                return imageList;
            }
        }

        private static BitmapImageList toolImageList;
        /// <summary>
        /// Same lazy caching as ImageList, but the list is built from three tool image strips, with
        /// 16 and 17 passed as the size arguments.
        /// </summary>
        public static BitmapImageList ToolImageList
        {
            get
            {
                if (toolImageList == null)
                {
                    toolImageList = BitmapImageList.FromBitmapStrips(16, 17, System.Drawing.Color.FromArgb(0, 0, 0),
                               TorriMex.Studio.Properties.Resources.ToolImages,
                               TorriMex.Studio.Properties.Resources.ToolImagesCont,
                               TorriMex.Studio.Properties.Resources.ToolImagesCont2);
                }

                return toolImageList;
            }
        }


        #endregion

        #endregion

        #region Events
        /// <summary>
        /// TreeViewItemChangedEvent is raised with the view model as sender; ViewSelectChangeEvent
        /// and ZoomEvent are raised with this presenter as sender.
        /// </summary>
        public event EventHandler TreeViewItemChangedEvent;
        public event EventHandler ViewSelectChangeEvent;
        public event EventHandler ZoomEvent;
        #endregion

        /// <summary>
        /// Valid only while DataContext is still the view model set in the constructor; any other
        /// DataContext makes this cast throw.
        /// </summary>
        public MetaTreeElementViewModel MetaTreeElementViewModel
        {
            get
            {
                return (MetaTreeElementViewModel)DataContext;
            }
        }

        public MetaTreePresenter()
        {
            Boolean showSimple;
            Object showSimpleRegValue;
            // The flag is true only when the read succeeds and the stored value is above zero: a
            // stored 1 gives true, while a stored 0 or a missing value gives false.
            if (WindowLocationRegistryUtils.Read(MAGIC_KEY + @"\" + MAGIC_VERSION + @"\" + TREE_SECTION,
                                   SHOW_SIMPLE, out showSimpleRegValue) &&
                    (Int32)showSimpleRegValue > 0)
            {
                 showSimple = true;
            }
            else
            {
                showSimple = false;
            }
            // The view model must exist before InitializeComponent and before
            // RegisterEventHandlers, which reach it through the MetaTreeElementViewModel property.
            DataContext = new MetaTreeElementViewModel(new MetaTreeManager(), showSimple);
            InitializeComponent();

            RegisterEventHandlers();
            AddCommandBindings();
        }

        private void RegisterEventHandlers()
        {
            MetaTreeElementViewModel.PropertyChanged += MetaTreePresenter_TreeCurrentChanged;
            MetaTreeElementViewModel.PropSyncTreeChangedEvent += MetaTreePresenter_PropSyncTreeChangedEvent;
        }


        private void AddCommandBindings()
        {
            // Unlike the view model subscriptions, these bindings are not removed in
            // UnregisterEventHandlers.
            CommandBindings.Add(new CommandBinding(ZoomCommand, CommandExecute, QueryCommandExecute));
            CommandBindings.Add(new CommandBinding(PropertiesCommand, CommandExecute, QueryCommandExecute));
            CommandBindings.Add(new CommandBinding(FindReferenceCommand, CommandExecute, QueryCommandExecute));
            CommandBindings.Add(new CommandBinding(IncludeInViewCommand, CommandExecute, QueryCommandExecute));
            CommandBindings.Add(new CommandBinding(ExcludeFromViewCommand, CommandExecute, QueryCommandExecute));
            CommandBindings.Add(new CommandBinding(ShowSimpleCommand, CommandExecute, QueryCommandExecute));
            CommandBindings.Add(new CommandBinding(HideSimpleCommand, CommandExecute, QueryCommandExecute));
            CommandBindings.Add(new CommandBinding(ExpandAllCommand, CommandExecute, QueryCommandExecute));
            CommandBindings.Add(new CommandBinding(CollapseAllCommand, CommandExecute, QueryCommandExecute));
        }

        /// <summary>
        /// Removes exactly the two subscriptions made in RegisterEventHandlers, so DataContext must
        /// still be the same view model when this runs.
        /// </summary>
        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            MetaTreeElementViewModel.PropertyChanged -= MetaTreePresenter_TreeCurrentChanged;
            MetaTreeElementViewModel.PropSyncTreeChangedEvent -= MetaTreePresenter_PropSyncTreeChangedEvent;
        }
        /// <summary>
        /// Nothing is saved by this presenter; saveCanceled is always set to 0.
        /// </summary>
        public override void SaveDocData(out Int32 saveCanceled)
        {
            saveCanceled = 0;
        }


        private void OnTreeViewItemChangedEvent(Object sender, EventArgs e)
        {
            // The null check makes raising the event a no-op when nobody has subscribed.
            if (TreeViewItemChangedEvent != null)
                TreeViewItemChangedEvent(sender, e);
        }

        private void OnViewSelectChangeEvent(Object sender, EventArgs e)
        {
            if (ViewSelectChangeEvent != null)
                ViewSelectChangeEvent(sender, e);
        }

        private void OnZoomEvent(Object sender, EventArgs e)
        {
            if (ZoomEvent != null)
                ZoomEvent(sender, e);
        }

        private void MetaTreePresenter_PropSyncTreeChangedEvent(Object sender, EventArgs e)
        {
            if (MetaTree.Items.Count > 0)
            {
                // Queued with BeginInvoke at Render priority, not run inline, and
                // MetaTree.Items[0] is read when the queued action runs, so the first item of the
                // tree as it stands then becomes current.
                Dispatcher.BeginInvoke((Action)(() => MetaTreeElementViewModel.MoveCurrentTo(MetaTree.Items[0])), DispatcherPriority.Render);
            }
        }

        private void MetaTreePresenter_TreeCurrentChanged(Object sender, PropertyChangedEventArgs e)
        {
            // Only a CurrentNode change to a non-null node updates the menus and raises the event,
            // so clearing the selection notifies nobody; the sender must be a TreeViewModelBase
            // for the cast.
            if (e.PropertyName == "CurrentNode" && ((TreeViewModelBase)sender).CurrentNode != null)
            {
                HandleViewSelectMenuItems();
                OnTreeViewItemChangedEvent(sender, e);
            }
        }


        /// <summary>
        /// Commands not matched below leave CanExecute at its default of false.
        /// </summary>
        public void QueryCommandExecute(Object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Command == ZoomCommand)
            {
                e.CanExecute = MetaTreeElementViewModel.QueryZoomExecute();
            }
            else if (e.Command == PropertiesCommand)
            {
                e.CanExecute = true;
            }
            else if (e.Command == FindReferenceCommand)
            {
                // Both the selected tree item and the current ShowSimple flag decide whether a
                // reference search is possible.
                e.CanExecute = MetaTreeElementViewModel.QueryFindReferenceExecute(MetaTree.SelectedItem, MetaTreeElementViewModel.ShowSimple);
            }
            else if (e.Command == IncludeInViewCommand)
            {
                // Include and Exclude share one query; which of the two menu items is visible is
                // decided separately in HandleViewSelectMenuItems.
                e.CanExecute = MetaTreeElementViewModel.QueryExecuteViewSelect(MetaTree.SelectedItem);
            }
            else if (e.Command == ExcludeFromViewCommand)
            {
                e.CanExecute = MetaTreeElementViewModel.QueryExecuteViewSelect(MetaTree.SelectedItem);
            }
            else if (e.Command == ShowSimpleCommand)
            {
                // Show and Hide are mutually exclusive: with ShowSimple true only Hide is enabled,
                // with it false only Show.
                if (MetaTreeElementViewModel.ShowSimple)
                {
                    e.CanExecute = false;
                }
                else
                {
                    e.CanExecute = true;
                }
            }
            else if (e.Command == HideSimpleCommand)
            {
                if (MetaTreeElementViewModel.ShowSimple)
                {
                    e.CanExecute = true;
                }
                else
                {
                    e.CanExecute = false;
                }
            }
            else if (e.Command == ExpandAllCommand)
            {
                e.CanExecute = MetaTreeElementViewModel.QueryExpandAllExecute();
            }
            else if (e.Command == CollapseAllCommand)
            {
                e.CanExecute = MetaTreeElementViewModel.QueryCollapseAllExecute();
            }
        }

        public void CommandExecute(Object sender, ExecutedRoutedEventArgs args)
        {
            if (args.Command == ZoomCommand)
            {
                OnZoomEvent(this, new EventArgs());
            }
            else if (args.Command == PropertiesCommand)
            {
                MetaTreeElementViewModel.ExecuteProperties();
            }
            else if (args.Command == FindReferenceCommand)
            {
                MetaTreeElementViewModel.ExecuteFindReference();
            }
            else if (args.Command == IncludeInViewCommand)
            {
                ExecuteViewSelect(ViewSelectType.Selected);
            }
            else if (args.Command == ExcludeFromViewCommand)
            {
                ExecuteViewSelect(ViewSelectType.Excluded);
            }
            else if (args.Command == ShowSimpleCommand)
            {
                // The flag is flipped before the walk, and since this command is enabled only
                // while ShowSimple is false, it becomes true; every node under the first root then
                // gets ExecuteShowSimple.
                MetaTreeElementViewModel.ShowSimple = !MetaTreeElementViewModel.ShowSimple;
                MetaTreeElementViewModel.ForEachNode(MetaTreeElementViewModel.Roots[0], x => 
                    MetaTreeElementViewModel.ExecuteShowSimple(x));
            }
            else if (args.Command == HideSimpleCommand)
            {
                // Mirror of the Show branch: enabled only while ShowSimple is true, so the flip
                // sets it to false before each node under the first root gets ExecuteHideSimple.
                MetaTreeElementViewModel.ShowSimple = !MetaTreeElementViewModel.ShowSimple;
                MetaTreeElementViewModel.ForEachNode(MetaTreeElementViewModel.Roots[0], x => 
                    MetaTreeElementViewModel.ExecuteHideSimple(x));
            }
            else if (args.Command == ExpandAllCommand)
            {
                MetaTreeElementViewModel.ExpandAll();
            }
            else if (args.Command == CollapseAllCommand)
            {
                MetaTreeElementViewModel.CollapseAll();
            }
        }

        public override void Update(Object dataObject)
        {
            DataSourceDBH dbhDataObject = dataObject as DataSourceDBH;
            if (dbhDataObject != null)
            {
                // The reference combines the File object kind, the data source's ISN and its
                // element's component global ISN, and is assigned before PropSyncTree.
                ComponentElementReference dbhReference = new ComponentElementReference(new ComplexIsn(MagicObjects.File, dbhDataObject.Isn, dbhDataObject.Element.ComponentGlobalIsn));
                (DataContext as MetaTreeElementViewModel).metaTreeManager.DbhReference = dbhReference;
                MetaTreeElementViewModel.metaTreeManager.PropSyncTree = dbhDataObject.PropSyncTree;
            }
            else
            {
                // Any object that is not a DataSourceDBH, null included, shows the blank tree,
                // while DbhReference keeps whatever value it had before.
                MetaTreeElementViewModel.metaTreeManager.PropSyncTree = MetaTreeElementViewModel.metaTreeManager.BlankTree;
            }
        }

        public override void OnClosing()
        {
            // Written as a DWord under the same path and name the constructor reads, so the next
            // presenter starts with this setting.
            WindowLocationRegistryUtils.Write(MAGIC_KEY + @"\" + MAGIC_VERSION + @"\" + TREE_SECTION,
                                       MetaTreePresenter.SHOW_SIMPLE,
                                       this.MetaTreeElementViewModel.ShowSimple,
                                       Microsoft.Win32.RegistryValueKind.DWord);
        }


        private void TreeViewItem_PreviewMouseRightButtonDown(Object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Selecting the clicked item before the context menu opens makes the command queries,
            // which use MetaTree.SelectedItem and the current node, act on that item.
            if (!((TreeViewItem)sender).IsSelected)
                ((TreeViewItem)sender).IsSelected = true;
            MetaTree.ContextMenu.PlacementTarget = (sender as TreeViewItem);
        }

        #region ViewSelect for Tree Structure
        private void ExecuteViewSelect(ViewSelectType viewSelectType)
        {
            // Only nodes whose Data is a DataElementNode of PropSync can be included or excluded;
            // any other current node does nothing.
            var currentNodeDataElement = this.MetaTreeElementViewModel.CurrentNode.Data as DataElementNode<PropSync>;
            if (currentNodeDataElement != null)
            {
                // The ISN is saved before the change so the node can be found again afterwards by
                // FindNodeByIsn instead of reusing the old object.
                Int32 currentNodeIsn = currentNodeDataElement.Data.Isn;
                this.MetaTreeElementViewModel.ExecuteViewSelect(currentNodeDataElement, viewSelectType);
                OnViewSelectChangeEvent(this, new EventArgs());
                // When [In/Ex]Cluding a node we want to retain the node selection on the tree
                Object nodeInTree = this.MetaTreeElementViewModel.FindNodeByIsn(currentNodeIsn);
                // Invoke waits until the move has run at Loaded priority, so the selection is
                // restored before this method returns.
                Dispatcher.Invoke(
                    (Action)(() => this.MetaTreeElementViewModel.MoveCurrentTo(nodeInTree)), DispatcherPriority.Loaded);
            }
        }
        #endregion ViewSelect for Tree Structure


        private void HandleViewSelectMenuItems()
        {
            // Nodes that are not a DataElementNode of PropSync leave both menu items as they were.
            var currentNodeDataElement = this.MetaTreeElementViewModel.CurrentNode.Data as DataElementNode<PropSync>;
            if (currentNodeDataElement != null)
            {
                // A node already in the view offers only Exclude; any other node offers only
                // Include.
                if (this.MetaTreeElementViewModel.metaTreeManager.NodeInView(currentNodeDataElement))
                {
                    IncludeInViewMenu.Visibility = Visibility.Collapsed;
                    ExcludeFromViewMenu.Visibility = Visibility.Visible;
                }
                else
                {
                    IncludeInViewMenu.Visibility = Visibility.Visible;
                    ExcludeFromViewMenu.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Synchronizes the tree with Field Index of a field.
        /// </summary>
        /// <param name="fieldIndex">Field Index</param>
        public void SynchronizeTree(Int32 fieldIndex)
        {
            // Field indexes are one-based, so 0 or less means no field: a row not found in the
            // columns view gives IndexOf -1, plus one is 0, and returns here.
            if (fieldIndex <= 0)
            {
                return;
            }

            var prop = this.MetaTreeElementViewModel.FindNodeByFieldIndex(fieldIndex);
            // No need to synchronize if the node is the same as the item in current tree node
            if (this.MetaTreeElementViewModel.CurrentNode != prop)
            {
                this.MetaTreeElementViewModel.MoveCurrentTo(prop);
            }
        }
    }
}
