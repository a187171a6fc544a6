/*
 * Form-level peer for a form whose content is a frame set, meaning a tree of split containers
 * holding frames. Children, the document outline and the refresh logic all go through the form's
 * SplitContainer, taking at most the first control of each panel. Setters for title bar, border
 * style and window type detach the split container peer's events around the base setter, so the
 * resize they cause is not handled as a user change. Undo/redo and fit-to-form pass their work to
 * the controls data memory or the native wrapper. Afterwards they reinitialize the controls info
 * and refresh the designer.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
  public class DesignerFormFremeSetPeer : DesignerFormPeer
    {
        public DesignerFormFremeSetPeer(IDesignerComponent control)
            : base(control)
        {
        }

        #region Frames
        /// <summary>
        /// After the base refresh, the whole split container subtree is walked so that nested
        /// frames are refreshed as well.
        /// </summary>
        public override void RefreshChildren()
        {
            base.RefreshChildren();
            DesignerFormFrameSet frameSet = (DesignerFormFrameSet)Control;
            if (frameSet.SplitContainer != null)
                RefreshChildrenByParent(frameSet.SplitContainer);
        }


        public override bool NeedRefreshChildren(IDesignerComponent designerComponent)
        {
            // Always true: any component change makes the frame set refresh its children.
            return true;
        }

        public override List<Control> Children
        {
            get
            {
                // Holds at most two entries, the first control of panel 1 and then the first of
                // panel 2. Extra controls in a panel are not listed, and a missing split container
                // gives an empty list.
                List<Control> children = new List<Control>();
                DesignerFormFrameSet formFrameset = (DesignerFormFrameSet)this.Control;
                if (formFrameset.SplitContainer != null)
                {
                    if (formFrameset.SplitContainer.Panel1.Controls.Count > 0)
                        children.Add(formFrameset.SplitContainer.Panel1.Controls[0]);
                    if (formFrameset.SplitContainer.Panel2.Controls.Count > 0)
                        children.Add(formFrameset.SplitContainer.Panel2.Controls[0]);
                }
                return children;
            }
        }

        /// <summary>
        /// Depth-first: a control's descendants are refreshed before the control itself. Only
        /// components whose property container is a ControlData are refreshed.
        /// </summary>
        private void RefreshChildrenByParent(Control parent)
        {
            foreach (Control ctrl in parent.Controls)
            {
                RefreshChildrenByParent(ctrl);
                IDesignerComponent designerComponent = ctrl as IDesignerComponent;
                if (designerComponent != null && designerComponent.DesignerComponentPeer.PropertyListContainer is ControlData)
                {
                    designerComponent.DesignerComponentPeer.RefreshControl();
                }
            }
        }

       /// <summary>
        /// Adds the designer control contained inside the splitContainer of the frameset.
        /// </summary>
        /// <param name="child"></param>
        public override void AddChild(Component child)
        {
            ((DesignerFormFrameSet)Control).SplitContainer.AddChild(child);
        }

        /// <summary>
        /// Empty override: children keep the panel order that Children reports.
        /// </summary>
        protected override void ReorderChildren()
        {
        }

        public override IList<IComponent> DocumentOutlineChildren
        {
            get
            {
                var formFremeSet = ((DesignerFormFrameSet)Control);
                if (formFremeSet.SplitContainer != null)
                {
                    // The outline comes from the root split container's peer, which flattens the
                    // nested frame sets into frames; with no container the list is empty.
                    return formFremeSet.SplitContainer.DesignerComponentPeer.DocumentOutlineChildren;
                }
                return new List<IComponent>();
            }
        }
        #endregion

        #region Collection Refreshed
        protected override void formData_CollectionRefreshed(object sender, CollectionRefreshedArgs e)
        {
            OnBeforeCollectionRefreshed();
            // The bounding size is reset to 0×0 before controls are deleted and created, so the
            // size is rebuilt from the controls that remain.
            controlsBoundingRectangleSize.Height = 0;
            controlsBoundingRectangleSize.Width = 0;

            List<Component> deletedDesignerControls = PrepareDeletedComponentsList(e);
            DeleteControlsOnCollectionRefreshed(deletedDesignerControls);

            // Deleted controls are removed before added ones are created, and RefreshControl then
            // runs on the combined result.
            CreateControlsOnCollectionRefreshed(e);
            RefreshControl();

            OnAfterCollectionRefreshed();

            // The form is selected only when the refresh added at least one control.
            if (e.addedControls.Count > 0)
                ParentForm.SelectForm();
        }
        #endregion
        #region Fit To Form Command and true size
        /// <summary>
        /// Passes the native handle of the form's controls data memory together with ditIsn to the
        /// native fit-to-form command.
        /// </summary>
        public void ExecuteFitToFormCommand(int ditIsn)
        {
            //Execute Resize Tivuy
            StudioDllWrapper.Instance.ExecuteFitToFormCommand(this.ParentForm.ControlsDataMEM.Handle, ditIsn);

            // After the native resize, the controls info is rebuilt and the collection and
            // properties are refreshed so the designer shows the new sizes.
            ParentForm.InitControlsInfo(true);

            ParentForm.RefreshCollection();
            ParentForm.ClearProperties(true);
            RefreshProperties();
        }

        #endregion

        #region Properties
        #region Title
        protected override void SetTitleBarProperty(object value)
        {
            // Detaching and then reattaching the split container events around the base setter
            // keeps the resulting resize from being handled as a splitter move.
            UnRegisterSplitContainerSizeChangedEvent();
            base.SetTitleBarProperty(value);
            RegisterSplitContainerSizeChangedEvent();

        }

        #endregion

        #region Border style

        protected override void SetBorderStyleProperty(object value)
        {
            UnRegisterSplitContainerSizeChangedEvent();
            base.SetBorderStyleProperty(value);
            RegisterSplitContainerSizeChangedEvent();
        }
        #endregion

        #region Window type
        protected override void SetWindowTypeProperty(object value)
        {
            UnRegisterSplitContainerSizeChangedEvent();
            base.SetWindowTypeProperty(value);
            RegisterSplitContainerSizeChangedEvent();
        }
        #endregion
        #endregion

        #region Undo Redo
        public override List<int> DoUndoRedo(UndoRedoAction actionType)
        {
            DesignerFormFrameSet frameSet = (DesignerFormFrameSet)Control;

            // The undo or redo is applied in the controls data memory, which returns the changed
            // parents. The designer is then rebuilt from that memory and the changed-parents list
            // is handed back to the caller.
            List<int> changedParentsList = ParentForm.ControlsDataMEM.DoUndoRedo(actionType);

            ParentForm.InitControlsInfo(true);
            RefreshChildren();
            ParentForm.ClearProperties(true);
            return changedParentsList;

        }
        #endregion
        #region RTL

        /// <summary>
        /// The split container's peer is cast to DesignerFrameSetPeer, whose RegisterEvents also
        /// cascades to its children once it is initialized.
        /// </summary>
        private void RegisterSplitContainerSizeChangedEvent()
        {
            DesignerFormFrameSet frameSet = (DesignerFormFrameSet)Control;
            if (frameSet.SplitContainer != null)
                ((DesignerFrameSetPeer)frameSet.SplitContainer.DesignerComponentPeer).RegisterEvents();
        }

        private void UnRegisterSplitContainerSizeChangedEvent()
        {
            DesignerFormFrameSet frameSet = (DesignerFormFrameSet)Control;
            if (frameSet.SplitContainer != null)
                ((DesignerFrameSetPeer)frameSet.SplitContainer.DesignerComponentPeer).UnregisterEvents();
        }
        #endregion

        #region Locked
        protected override void SetLocked(bool value)
        {
            DesignerFormFrameSet design = (DesignerFormFrameSet)Control;
            // The base lock is applied first. The root split container and each of its direct
            // DesignerFrameSet children then update their read-only state. SyncSelection refreshes
            // the selection adorners so they reflect the new lock state.
            base.SetLocked(value);
            if (design.SplitContainer != null)
            {
                design.SplitContainer.UpdateIsReadOnly();
                foreach (DesignerFrameSet frameSet in
                    ((DesignerFrameSetPeer)design.SplitContainer.DesignerComponentPeer).Children.Where(x => x is DesignerFrameSet))
                {
                    frameSet.UpdateIsReadOnly();
                }

                BehaviorService behaviorService = Control.Site.GetService(
                    typeof(BehaviorService)) as BehaviorService;
                if (behaviorService != null)
                {
                    behaviorService.SyncSelection();
                }
            }
        }
        #endregion

        public override void RefreshControl()
        {
            DesignerFormFrameSet frameSet = (DesignerFormFrameSet)Control;
            // Layout on the split container is suspended during the base refresh so property
            // changes do not each trigger a layout pass; it is resumed afterwards.
            if (frameSet.SplitContainer != null)
                frameSet.SplitContainer.SuspendLayout();

            base.RefreshControl();

            if (frameSet.SplitContainer != null)
                frameSet.SplitContainer.ResumeLayout();
        }
    }
}
