/*
 * Records undo snapshots for the form peers being edited whenever the designer host opens a
 * top-level transaction, and replays them on request. The transaction-opening handler saves each
 * edited peer's undo data along with the identifiers of its selected controls, then pushes that
 * peer list onto the undo stack. OnUndoRedo takes the top list of the matching stack and runs the
 * peers' own undo or redo inside one designer transaction. It then reselects the restored controls
 * and moves the list to the other stack. A transaction depth counter, an undo/redo flag and the
 * form peers' refresh events stop nested transactions, the engine's own transactions and
 * collection refreshes from being recorded as new steps.
 */
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using System;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using TorriMex.Studio.Environment;

namespace TorriMex.Studio.Designer
{
    class UndoRedoEngine : IDisposable
    {
        /// <summary>
        /// Cap on UndoableActionsCount: once it reaches 20, further recorded transactions neither
        /// increase it nor reset RedoableActionsCount, though their snapshots are still pushed.
        /// </summary>
        const int MAX_UNDO_REDO_COUNT = 20;

        public int UndoableActionsCount { get; private set; }
        public int RedoableActionsCount { get; private set; }

        /// <summary>
        /// Set for the whole of OnUndoRedo so that the transaction it creates does not record a new
        /// undo step.
        /// </summary>
        bool InUndoRedoAction = false; // indicates Undo or Redo is activated
        /// <summary>
        /// Depth of currently open designer transactions; only a transaction opened at depth 0 is
        /// recorded, so nested ones belong to the outer step. For example, opening A (0 to 1,
        /// recorded), then B inside it (1 to 2, not recorded), then closing both brings it back to
        /// 0.
        /// </summary>
        int transactionCount = 0;
        /// <summary>
        /// Number of recorded steps still available to undo, with no cap; OnUndoRedo uses it to
        /// decide whether the form should stay dirty.
        /// </summary>
        int undoableTransactionCount = 0;

        /// <summary>
        /// Each entry is the list of form peers touched by one recorded step; the top entry is the
        /// next one replayed, and OnUndoRedo moves entries between the two stacks.
        /// </summary>
        Stack<List<DesignerFormPeer>> undoableFormPeers = new Stack<List<DesignerFormPeer>>();
        Stack<List<DesignerFormPeer>> redoableFormPeers = new Stack<List<DesignerFormPeer>>();
        /// <summary>
        /// The peer list handled by the most recent OnUndoRedo call.
        /// </summary>
        List<DesignerFormPeer> formPeersForUndoRedo = new List<DesignerFormPeer>();
        FormDesigner formDesigner;

        HostSurface hostSurface { get { return formDesigner.HostControl.HostSurface; } }
        public UndoRedoEngine(FormDesigner formDesigner)
        {
            this.formDesigner = formDesigner;
            // Every transaction on the host reaches these handlers, including ones the designer
            // opens itself, which is why the ignore list and depth counter filter them.
            formDesigner.DesignerHost.TransactionOpening += new EventHandler(designerHost_TransactionOpening);
            formDesigner.DesignerHost.TransactionClosing += new DesignerTransactionCloseEventHandler(DesignerHost_TransactionClosing);
            // The handlers attached here detach and reattach the transaction handlers around each
            // form's collection refresh, so the refresh is not recorded as a step.
            foreach (var formPeer in ((IDesignerContainer)formDesigner.DesignerHost.RootComponent).FormsList.Select(x => x.DesignerComponentPeer as DesignerFormPeer))
            {
                formPeer.BeforeCollectionRefreshed += formPeer_BeforeCollectionRefreshed;
                formPeer.AfterCollectionRefreshed += formPeer_AfterCollectionRefreshed;
            }
        }

        /// <summary>
        /// Save undo data for all 
        /// </summary>
        private void designerHost_TransactionOpening(object sender, EventArgs e)
        {

            // A step is recorded only when the description is not in the ignore list, no undo or
            // redo is running and no other transaction is open; the depth counter is increased
            // afterwards in every case so the matching close brings it back down.
            if (!HostSurface.TransactionsToIgnore.Contains(hostSurface.DesignerHost.TransactionDescription) 
                && !InUndoRedoAction && transactionCount == 0)
            {
                // Selection is captured before the change so that it can be restored after undo or
                // redo.
                List<IDesignerComponent> selectedTable = hostSurface.GetSelectedItems().OfType<IDesignerComponent>().ToList();
                // When the selected items are read-only, nothing is saved and neither counter
                // changes.
                if (!ProjectManager.Instance.IsSelectedItemsReadOnly)
                {
                    //save undo data only for one form ( the form that is being changed)
                    //in case of DesignerForm ,the save is also for all the other fields mentioned in designerForm.resizableFieldsIndxs
                    foreach (DesignerFormPeer currentFormPeer in formDesigner.GetCurrentlyEditingForms(hostSurface.DesignerHost.TransactionDescription))
                    {
                        //get isn of all selected controls and store them, they will be selected on undo/redo
                        List<int> isns = selectedTable.Where(x => x.DesignerComponentPeer.ControlData != null
                              && x.DesignerComponentPeer.ControlData.ParentForm == currentFormPeer.ParentForm)
                              .Select(y => y.DesignerComponentPeer.ControlData.Isn).ToList();
                        // Each peer keeps its own snapshot together with the identifiers of the
                        // selected controls that belong to its form.
                        currentFormPeer.SaveUndoData(isns);
                    }
                    // GetCurrentlyEditingForms is called again with the same description to obtain
                    // the list pushed as this step's entry.
                    undoableFormPeers.Push(formDesigner.GetCurrentlyEditingForms(hostSurface.DesignerHost.TransactionDescription));

                    if (UndoableActionsCount < MAX_UNDO_REDO_COUNT)
                    {
                        UndoableActionsCount++;
                        RedoableActionsCount = 0;
                    }
                    ++undoableTransactionCount;
                }
            }
            ++transactionCount;

        }

        void DesignerHost_TransactionClosing(object sender, DesignerTransactionCloseEventArgs e)
        {
            // Balances the increment in the opening handler, which is why both handlers are always
            // attached and detached together.
            --transactionCount;
        }

        /// <summary>
        /// // so selecting tables via the local menu, will not be an operative transaction
        /// </summary>
        void formPeer_BeforeCollectionRefreshed(object sender, EventArgs args)
        {
            // Detaching both handlers during a refresh means its transactions are neither recorded
            // nor counted, so the depth counter stays balanced.
            formDesigner.DesignerHost.TransactionOpening -= new EventHandler(designerHost_TransactionOpening);
            formDesigner.DesignerHost.TransactionClosing -= new DesignerTransactionCloseEventHandler(DesignerHost_TransactionClosing);
        }

        void formPeer_AfterCollectionRefreshed(object sender, EventArgs args)
        {
            formDesigner.DesignerHost.TransactionOpening += new EventHandler(designerHost_TransactionOpening);
            formDesigner.DesignerHost.TransactionClosing += new DesignerTransactionCloseEventHandler(DesignerHost_TransactionClosing);
        }

        public void OnUndoRedo(com.torrimex.util.UndoRedoAction actionType)
        {
            InUndoRedoAction = true;
            Dictionary<DesignerFormPeer, List<int>> SelectedControlsIsns = new Dictionary<DesignerFormPeer, List<int>>();
            // First() on a Stack returns the top item, the same one Pop removes later, so the most
            // recently pushed step is replayed; an empty stack throws here, so the matching
            // counter must be above zero before calling.
            formPeersForUndoRedo = actionType == com.torrimex.util.UndoRedoAction.UNDO ?
                                   undoableFormPeers.First() : redoableFormPeers.First();
            // Grouping all peers' changes in one transaction makes them a single host operation;
            // because InUndoRedoAction is already set, opening it records no new step.
            using (DesignerTransaction dt = hostSurface.DesignerHost.CreateTransaction("Execute " + Enum.GetName(typeof(com.torrimex.util.UndoRedoAction), actionType)))
            {
                foreach (DesignerFormPeer currentFormPeer in formPeersForUndoRedo)
                {
                    //perform the undo/redo action
                    List<int> isns = currentFormPeer.DoUndoRedo(actionType);
                    // Add throws on a duplicate key, so the peer list must hold each peer only
                    // once.
                    SelectedControlsIsns.Add(currentFormPeer, isns);

                    // PropertyGrid should be refreshed, when selected controls are updated
                    if (hostSurface.GetSelectedItems().Count == 1 && hostSurface.GetSelectedItems()[0] is DesignerForm)
                    {
                        hostSurface.Package.PropertyGridHelper.RefreshPropertyGrid();
                        BehaviorService behaviorService = hostSurface.DesignerHost.GetService(typeof(BehaviorService)) as BehaviorService;
                        if (behaviorService != null)
                        {
                            behaviorService.SyncSelection();
                        }

                        // invoke the UpdateAncestorFormControl
                        hostSurface.Package.AncestorFormManager.AncestorFormDisplayer.
                                                     RefreshFormDesignerAndSyncSelection(hostSurface.DesignerHost);
                    }
                }
                dt.Commit();
            }

            // Selection is restored after the commit, using the identifiers returned by each
            // peer's undo or redo.
            SelectComponents(SelectedControlsIsns);
            UpdateCountersAfterUndoRedo(actionType);

            if (!StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
            {
                // if form is dirty but this is the last undoable form squence 
                // => set the IsDirty to false.
                bool isDirty = formPeersForUndoRedo[0].ParentForm.ControlsDataMEM.IsDirty ? undoableTransactionCount > 0 : true;

                // Right when UndoRedo was executed, part of the controls are not dirty
                formPeersForUndoRedo[0].SetIsDirty(isDirty);
            }
            // The list moves to the opposite stack so that the next opposite action reverses
            // exactly this step.
            if (actionType == com.torrimex.util.UndoRedoAction.UNDO)
            {
                redoableFormPeers.Push(formPeersForUndoRedo);
                undoableFormPeers.Pop();
            }
            else
            {
                undoableFormPeers.Push(formPeersForUndoRedo);
                redoableFormPeers.Pop();
            }
            InUndoRedoAction = false;
        }

        void SelectComponents(Dictionary<DesignerFormPeer, List<int>> SelectedControlsIsns)
        {
            List<IComponent> controls = new List<IComponent>();

            foreach (var formPeer in SelectedControlsIsns.Keys)
            {
                foreach (var isns in SelectedControlsIsns[formPeer])
                {
                    // Each stored identifier is resolved back to the restored control within that
                    // peer's form.
                    controls.Add(formPeer.FindChildControl(x => x.Isn == isns));

                }
            }
            hostSurface.SetSelectedComponents(controls);
        }
        /// <summary>
        /// Mirrors the stack move: an undo shifts one step from the undo side to the redo side, and
        /// a redo shifts it back.
        /// </summary>
        void UpdateCountersAfterUndoRedo(com.torrimex.util.UndoRedoAction actionType)
        {
            switch (actionType)
            {
                case com.torrimex.util.UndoRedoAction.UNDO:
                    UndoableActionsCount--;
                    undoableTransactionCount--;
                    RedoableActionsCount++;
                    break;

                case com.torrimex.util.UndoRedoAction.REDO:
                    UndoableActionsCount++;
                    RedoableActionsCount--;
                    undoableTransactionCount++;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Empties both stacks and zeroes all counters, so earlier snapshots can no longer be
        /// replayed.
        /// </summary>
        internal void ResetUndoRedoCounters()
        {
            UndoableActionsCount = 0;
            RedoableActionsCount = 0;
            undoableTransactionCount = 0;
            undoableFormPeers.Clear();
            redoableFormPeers.Clear();
            formPeersForUndoRedo.Clear();
        }

        #region IDisposable Members

        public void Dispose()
        {
            formDesigner.DesignerHost.TransactionOpening -= new EventHandler(designerHost_TransactionOpening);
            formDesigner.DesignerHost.TransactionClosing -= new DesignerTransactionCloseEventHandler(DesignerHost_TransactionClosing);
            foreach (var formPeer in ((IDesignerContainer)formDesigner.DesignerHost.RootComponent).FormsList.Select(x => x.DesignerComponentPeer as DesignerFormPeer))
            {
                formPeer.BeforeCollectionRefreshed -= formPeer_BeforeCollectionRefreshed;
                formPeer.AfterCollectionRefreshed -= formPeer_AfterCollectionRefreshed;
            }
        }

        #endregion
    }
}
