using System;
using System.Windows;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Forms;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TorriMex.Studio.Repositories.Tables.DB.Columns;

namespace TorriMex.Studio.Repositories.Tables.XmlViews
{
    public partial class MetaTreeView : SplitPresenter
    {
        # region Private Stuff
        private MetaTreePresenter metaTreePresenter;
        private DbColumnsPresenter dbColumnsPresenter;
        #endregion

        /// <summary>
        /// The tree pane is added first and gets the initial focus; the columns pane sits beside
        /// it.
        /// </summary>
        public MetaTreeView()
        {
            InitializeComponent();
            SplitOrientation = Orientation.Horizontal;

            metaTreePresenter = new MetaTreePresenter();
            dbColumnsPresenter = new DbColumnsPresenter();
            this.AddPresenter("MetaTree", metaTreePresenter, -1);
            this.AddPresenter("ColumnsPresenter", dbColumnsPresenter, -1);

            MoveToPresenter(metaTreePresenter);
            RegisterEventHandlers();
        }

        #region Event Handling
        private void RegisterEventHandlers()
        {
            metaTreePresenter.TreeViewItemChangedEvent += metaTreePresenter_TreeViewItemChangedEvent;
            metaTreePresenter.ViewSelectChangeEvent += metaTreePresenter_ViewSelectChangeEvent;
            metaTreePresenter.ZoomEvent += metaTreePresenter_ZoomEvent;
            dbColumnsPresenter.CurrentItemChangedEvent += dbColumnsPresenter_CurrentItemChangedEvent;
        }

        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            metaTreePresenter.TreeViewItemChangedEvent -= metaTreePresenter_TreeViewItemChangedEvent;
            metaTreePresenter.ViewSelectChangeEvent -= metaTreePresenter_ViewSelectChangeEvent;
            metaTreePresenter.ZoomEvent -= metaTreePresenter_ZoomEvent;
            dbColumnsPresenter.CurrentItemChangedEvent -= dbColumnsPresenter_CurrentItemChangedEvent;
        }


        /// <summary>
        /// When the tree selection changes, the grid moves to the matching field.
        /// </summary>
        private void metaTreePresenter_TreeViewItemChangedEvent(Object sender, EventArgs e)
        {
            SynchronizeField();
        }


        /// <summary>
        /// The grid is refreshed first so the new set of included columns is in place before the
        /// position is synced.
        /// </summary>
        private void metaTreePresenter_ViewSelectChangeEvent(Object sender, EventArgs e)
        {
            // Refresh the dbColumnsPresenter after the ViewSelect operation
            ((ICollectionView)dbColumnsPresenter.MultipleElementManagerViewModel).Refresh();
            SynchronizeField();
        }

        /// <summary>
        /// Zoom switches to the columns grid and gives it keyboard focus.
        /// </summary>
        private void metaTreePresenter_ZoomEvent(Object sender, EventArgs e)
        {
            MoveToPresenter(dbColumnsPresenter);
            MoveFocusToCurrentPresenter();
        }

        /// <summary>
        /// A grid position of 0 becomes field index 1; a missing item gives IndexOf of -1, which
        /// becomes 0 and is ignored by SynchronizeTree.
        /// </summary>
        private void dbColumnsPresenter_CurrentItemChangedEvent(Object sender, EventArgs e)
        {
            // In xpa, the field index starts with 1, so an increment of 1 is required.
            Int32 fieldIndex = ((CollectionViewBase)(sender as DbColumnsViewModel)).IndexOf((sender as DbColumnsViewModel).CurrentTableElement) + 1;
            metaTreePresenter.SynchronizeTree(fieldIndex);
        }
        #endregion

        #region Private Helper methods

        /// <summary>
        /// Return the associated field index of the currently selected node in the tree.
        /// It is based on how the field index is being stored. Notice that it should be changed if the way the field index 
        /// is being stored is changed.
        /// </summary>
        private void SynchronizeField()
        {
            // A node with field index 1 maps to grid position 0; with no current node the target
            // stays 0, which is the first row.
            var vm = this.metaTreePresenter.DataContext as MetaTreeElementViewModel;
            // In xpa, the field index starts with 1, so an decrement of 1 is required.
            Int32 fieldIndex = 0;
            if (vm.CurrentNode != null)
                fieldIndex = vm.metaTreeManager.GetFieldIndex(vm.CurrentNode.Data as DataElementNode<PropSync>) - 1;
           // Moving only when the position differs stops the grid and tree events from triggering
           // each other again.
           if (((ICollectionView)dbColumnsPresenter.MultipleElementManagerViewModel).CurrentPosition != fieldIndex)
           {
               ((ICollectionView)dbColumnsPresenter.MultipleElementManagerViewModel).MoveCurrentToPosition(fieldIndex);
           }
        }
        #endregion
   }
}
