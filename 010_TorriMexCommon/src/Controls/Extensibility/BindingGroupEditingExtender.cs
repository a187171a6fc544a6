/*
 * Connects three routed commands on an ItemsControl to the BindingGroup of one item container, so
 * that begin, cancel and commit act on that container's pending edits. After each step succeeds,
 * it notifies an IEditingItemsControlProxy adapter taken from the control proxy. Setup adds one
 * CommandBinding per command. The adapter's IsEditing and CurrentEdit link the calls, so begin
 * must come first: a second begin during an open edit throws, and cancel or commit with no open
 * edit does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TorriMex.Common.Controls.Extensibility;
using TorriMex.Common.Controls.Proxies;

namespace TorriMex.Common.Controls.Extensibility
{
    /// <summary>
    /// Commits or cancels edit when certain events (provided using ICommands) occur
    /// </summary>
    public class BindingGroupEditingExtender : ElementExtenderBase<ItemsControl>
    {
        /// <summary>
        /// All three commands must be assigned before Setup runs, because Setup passes them
        /// straight into CommandBinding constructors.
        /// </summary>
        public RoutedCommand BeginEditCommand { get; set; }
        public RoutedCommand CommitEditCommand { get; set; }
        public RoutedCommand CancelEditCommand { get; set; }

        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        protected ItemsControlProxy TargetControlProxy { get { return (ItemsControlProxy)TargetElementProxy; } }

        /// <summary>
        /// ItemCollection implements IEditableCollectionView, so Items is returned without a cast.
        /// </summary>
        System.ComponentModel.IEditableCollectionView EditableItems
        {
            get { return TargetElement.Items; }
        }

        protected override void Setup()
        {
            TargetElement.CommandBindings.Add(new CommandBinding(BeginEditCommand, BeginEdit_Executed));
            TargetElement.CommandBindings.Add(new CommandBinding(CancelEditCommand, CancelEdit_Executed));
            TargetElement.CommandBindings.Add(new CommandBinding(CommitEditCommand, CommitEdit_Executed));
        }

        protected override void Cleanup()
        {
        }

        void BeginEdit_Executed(object sender, ExecutedRoutedEventArgs eventArgs)
        {
            log.DebugFormat("Begin Edit was executed on {0}", sender);

            IEditingItemsControlProxy adapter = TargetControlProxy.GetAdapter<IEditingItemsControlProxy>();
            // Edits do not nest: the open edit must be committed or cancelled before a new one can
            // begin.
            if (adapter.IsEditing)
            {
                throw new System.InvalidOperationException("Cannot begin editing before last edit was ended.");
            }

            // If there is no container for the current item, the adapter is not notified and the
            // edit does not begin.
            var container = TargetControlProxy.CurrentItemContainer();
            if (container != null)
            {
                container.BindingGroup.BeginEdit();
                adapter.NotifyBeginEdit();
            }
        }

        void CancelEdit_Executed(object sender, ExecutedRoutedEventArgs eventArgs)
        {
            log.DebugFormat("Cancel Edit was executed on {0}", sender);

            IEditingItemsControlProxy adapter = TargetControlProxy.GetAdapter<IEditingItemsControlProxy>();
            if (!adapter.IsEditing)
            {
                return;
            }

            // Unlike BeginEdit, which uses the current item's container, cancel and commit look up
            // the container of adapter.CurrentEdit.
            var item = adapter.CurrentEdit;
            var container = TargetControlProxy.ContainerFromItem(item);
            if (container != null)
            {
                container.BindingGroup.CancelEdit();
                adapter.NotifyCancelEdit();
            }
        }

        void CommitEdit_Executed(object sender, ExecutedRoutedEventArgs eventArgs)
        {
            log.DebugFormat("Commit Edit was executed on {0}", sender);

            IEditingItemsControlProxy adapter = TargetControlProxy.GetAdapter<IEditingItemsControlProxy>();
            if (!adapter.IsEditing)
            {
                return;
            }

            var item = adapter.CurrentEdit;
            var container = TargetControlProxy.ContainerFromItem(item);
            if (container != null)
            {
                // BindingGroup.CommitEdit returns false when validation fails; in that case the
                // adapter is not notified and its edit state stays as it was.
                if (container.BindingGroup.CommitEdit())
                {
                    adapter.NotifyCommitEdit();
                }
            }
        }
    }
}
