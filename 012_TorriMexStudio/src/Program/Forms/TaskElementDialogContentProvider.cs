/*
 * Wraps another dialog content provider and ties the dialog's revert behavior to the task state
 * kept by the DLL. SaveCurrentState takes a snapshot, CommitStateChanges drops it to keep the
 * edits, and RollbackStateChanges restores it and puts back the program's dirty flag captured at
 * construction. Both commit and rollback first record whether the task was modified. Dispose runs
 * the invalidate callback when they saw changes. EnsureStateConsistency rolls back any snapshot
 * that was neither committed nor rolled back.
 */
using System;
using System.Windows;
using TorriMex.Common.Controls;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Validation.CheckerResults;
using Message=TorriMex.Studio.Utils.MgMessageBox;
using TorriMex.Studio.Project;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Property;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Navigation;
using System.Windows.Controls;
using TorriMex.Studio.Program.UserEvents;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.DataValidation;
using Type= System.Type;

namespace TorriMex.Studio.Program.Forms
{
    internal class TaskElementDialogContentProvider : RevertibleDialogContentProvider
    {
        private const int CreateButtonId = 2147483644;

        protected Task task;

        /// <summary>
        /// Optional callback that receives the task when the dialog changed it; it is called from
        /// Dispose.
        /// </summary>
        protected Action<Task> invalidate;
        /// <summary>
        /// False from SaveCurrentState until a commit or rollback releases the snapshot.
        /// </summary>
        private bool stateWasReleased;
        /// <summary>
        /// Captured before the snapshot is dropped or restored, so it reflects the edits made while
        /// the dialog was open.
        /// </summary>
        private bool contentHadChanges = false;
        /// <summary>
        /// The program's dirty flag as it was before the dialog; rollback puts it back.
        /// </summary>
        public bool OrgProgramIsDirty { get; set; }

        /// <summary>
        /// Adds no Create button and does not force saving; the chained constructor has already
        /// captured the dirty flag, which is read again here.
        /// </summary>
        public TaskElementDialogContentProvider(IDialogContentProvider contentProvider, Task task,
            Action<Task> invalidate)
            : this(contentProvider, task, invalidate, false, false)
        {
            if (task != null)
            {
                OrgProgramIsDirty = task.Program.IsDirty;
            }
        }
        /// <summary>
        /// A Create button is added only when requested and only if the wrapped presenter is a
        /// PresenterBase that is not read-only.
        /// </summary>
        public TaskElementDialogContentProvider(IDialogContentProvider contentProvider, Task task,
            Action<Task> invalidate, bool addCreateButton, bool forceSaveChanges)
            : base(contentProvider)
        {
            this.task = task;
            this.invalidate = invalidate;
            this.forceSaveChanges = forceSaveChanges;
            
            object presenter = contentProvider.ContentPresenter as PresenterBase;

            if (addCreateButton && presenter != null && !((PresenterBase)presenter).IsInReadOnlyMode)
            {
                ButtonsData.Add(new DialogButtonData(CreateButtonId, DockSide.Left, Resources.Create_s, CommonCommands.CreateItemCommand,
                                                        false, false, false));  
            }

            if (task != null)
            {
                OrgProgramIsDirty = task.Program.IsDirty;
            }
        }

        /// <summary>
        /// Asks the DLL whether the task's state changed since the snapshot; this needs a non-null
        /// task.
        /// </summary>
        protected override bool ContentWasModified
        {
            get
            {
                return StudioDllWrapper.Instance.StateIsModified(task.Handle);
            }
        }

        /// <summary>
        /// Defers to the content presenter when it implements IBlockKeyDownHandling; otherwise the
        /// base rule applies.
        /// </summary>
        protected override bool BlockKeyDownHandling
        {
            get
            {
                var handling = ContentPresenter as IBlockKeyDownHandling;
                return (handling == null) ? base.BlockKeyDownHandling : handling.BlockKeyDownHandling;
            }
        }


        #region object state handling
        /// <summary>
        /// Rolls back only when a snapshot is still held, which prevents a second restore after a
        /// commit or rollback.
        /// </summary>
        protected override void EnsureStateConsistency()
        {
            if (!stateWasReleased)
            {
                RollbackStateChanges();
            }
        }

        protected override void CommitStateChanges()
        {
            contentHadChanges = ContentWasModified;
            StudioDllWrapper.Instance.StateDrop(task.Handle);
            stateWasReleased = true;
        }

        /// <summary>
        /// Restoring the DLL state does not reset the program's dirty flag, so it is set back
        /// explicitly.
        /// </summary>
        protected override void RollbackStateChanges()
        {
            contentHadChanges = ContentWasModified;
            StudioDllWrapper.Instance.StateRestore(task.Handle);
            stateWasReleased = true;
            task.Program.IsDirty = OrgProgramIsDirty;
        }

        /// <summary>
        /// Takes a new snapshot and marks it as held, so a later EnsureStateConsistency would roll
        /// it back.
        /// </summary>
        protected override void SaveCurrentState()
        {
            StudioDllWrapper.Instance.StateSave(task.Handle, false);
            stateWasReleased = false;
        }

        #endregion object state handling

        /// <summary>
        /// The callback runs only when commit or rollback saw changes and a callback was given; it
        /// runs before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            if (contentHadChanges && invalidate != null)
            {
                invalidate(task);
            }
            base.Dispose();
        }
    }
}
