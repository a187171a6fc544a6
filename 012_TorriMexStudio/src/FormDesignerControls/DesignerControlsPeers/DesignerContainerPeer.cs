/*
 * Design-time peer for a container control in the form designer: it subscribes to the control's
 * child-added, can-parent and component-dropped events and turns them into changes to the form's
 * ControlData model. A drop of existing components is snapped to the grid and converted to
 * property units. Linked controls are then re-parented one by one, while the rest are gathered and
 * passed to the parent form in a single AddControlsInContainer call. Z-order, refresh, lock and
 * lookup all walk the Children snapshot, and child order follows each ControlData's index in
 * ParentForm.ControlsDataMEM. RegisterEventHandlers and UnRegisterEventHandlers must stay paired,
 * since a second += without a -= makes every handler run twice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using com.torrimex.controls.designers;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using Array = System.Array;
using ControlCollection = System.Windows.Forms.Control.ControlCollection;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
    /// <summary>
    /// Peer for designer components that host child controls; subclasses customise it through the
    /// virtual hooks ComputeLocationAfterDragging, CheckParentingRules, GetLayer, CanLockChild and
    /// CheckExtraPreviousSiblingCondition.
    /// </summary>
    public class DesignerContainerPeer : DesignerControlPeer, IRefreshPropertiesAfterAddParent
    {
        public DesignerContainerPeer(IDesignerComponent control)
            :
                base(control)
        {
        }

        #region Register Events

        /// <summary>
        /// The base handlers are attached first. The parenting veto and the drop handler are
        /// attached only when the control implements ICanParent or IMgContainer, so a container
        /// lacking those interfaces never reaches CheckParentingRules or the drop logic through
        /// this peer.
        /// </summary>
        public override void RegisterEventHandlers()
        {
            base.RegisterEventHandlers();
            Control.ControlAdded += Control_ControlAdded;

            ICanParent iCanParentControl = Control as ICanParent;
            if (iCanParentControl != null)
            {
                iCanParentControl.CanParentEvent += DesignerContainerPeer_CanParentEvent;
            }

            IMgContainer iMgContainer = Control as IMgContainer;
            if (iMgContainer != null)
            {
                iMgContainer.ComponentDropped += DesignerContainerPeer_ComponentDropped;
            }
        }

        /// <summary>
        /// A newly added designer child has its own peer events detached; the drop handler
        /// re-attaches them with RegisterEvents once the child is repositioned. Forms are skipped,
        /// so a nested DesignerForm keeps its handlers.
        /// </summary>
        protected virtual void Control_ControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control is IDesignerComponent && !(e.Control is DesignerForm))
                ((IDesignerComponent)e.Control).DesignerComponentPeer.UnregisterEvents();
        }

        /// <summary>
        /// Handles only moves of components that already exist, including moves from the document
        /// outline. A toolbox drop is left entirely untouched by this handler.
        /// </summary>
        protected virtual void DesignerContainerPeer_ComponentDropped(object sender, ComponentDroppedArgs e)
        {
            if (!e.IsDroppedFromToolbox)
            {
                // These two lists are parallel: entry k of isns and entry k of locations describe
                // the same logically parented child, in drop order.
                List<Point> locations = new List<Point>();
                List<int> isns = new List<int>();

                for (int i = 0; i < e.Components.Count; i++)
                {
                    // e.Components and e.Locations are paired by index, and every dropped
                    // component is expected to be an IDesignerComponent.
                    IDesignerComponent designerComponent = e.Components[i] as IDesignerComponent;
                    ControlData controlData = designerComponent.DesignerComponentPeer.ControlData;

                    // The drop point arrives in screen coordinates and is made relative to the
                    // form that hosts this container, not to the container itself.
                    Point newLocation = Control.FindForm().PointToClient(e.Locations[i]);
                    // The base hook returns the point unchanged; containers that position children
                    // differently adjust it here before the grid snap.
                    newLocation = ComputeLocationAfterDragging(designerComponent, newLocation);
                    newLocation = FormDesignerUtils.AlignPixelLocationToGrid(controlData, controlData.ParentForm, newLocation.X, newLocation.Y);

                    var designerControlPeer = designerComponent.DesignerComponentPeer as DesignerControlPeer;
                    // The new values stay 0 when the peer is not a DesignerControlPeer. The old
                    // values are captured before anything changes so the child move deltas below
                    // can be computed.
                    var newLeft = 0;
                    var newTop = 0;
                    var oldLeft = controlData.PropList.Left;
                    var oldTop = controlData.PropList.Top;

                    if (designerControlPeer != null)
                    {
                        // Pixels are converted to the property units, and the int cast drops any
                        // fractional part.
                        newLeft = (int)designerControlPeer.TransformPixToUom(PropType.Left, newLocation.X, true);
                        newTop = (int)designerControlPeer.TransformPixToUom(PropType.Top, newLocation.Y, true);
                    }

                    // Physical parenting between controls

                    if (controlData.IsLinkedControl)
                    {
                        // Left and Top are written while property events are suppressed, so no
                        // change handlers fire mid-move; disposing the suppresser restores them
                        // even if an assignment throws.
                        using (new EventsSuppresser(controlData.PropList))
                        {
                            controlData.PropList.Left = newLeft;
                            controlData.PropList.Top = newTop;
                        }

                        ParentForm.ControlsDataMEM.SetReorderRequired(true);

                        // From the document outline, the controls info is rebuilt before the
                        // container parent Isn is computed. In a normal drop the Isn is computed
                        // first, the physical parent is corrected, and only then is the info
                        // rebuilt.
                        if (e.IsDroppedFromDocumentOutline)
                        {
                            ParentForm.InitControlsInfo(true);
                            controlData.ComputeAndSetContainerParentIsn();
                        }
                        else
                        {
                            controlData.ComputeAndSetContainerParentIsn();
                            // The WinForms parent is replaced only when the current designer
                            // parent's ControlData differs from the computed ContainerParent. A
                            // null ContainerParent means the form itself; otherwise the parent is
                            // looked up by ContainerParentIsn through the form peer's recursive
                            // search.
                            if (designerComponent is Control && designerControlPeer != null && designerControlPeer.GetIDesignerComponentParent().DesignerComponentPeer.ControlData != controlData.ContainerParent)
                            {
                                Form parentForm = ((Control)designerComponent).FindForm();

                                IDesignerComponent parentControl = parentForm as IDesignerComponent;
                                if (controlData.ContainerParent == null)
                                {
                                    ((Control)designerComponent).Parent = parentForm;
                                }
                                else
                                {
                                    ((Control)designerComponent).Parent = (Control)((DesignerFormPeer)parentControl.DesignerComponentPeer).FindChildControl(x => x.Isn == controlData.ContainerParentIsn);
                                }
                            }

                            ParentForm.InitControlsInfo(true);
                        }
                    }
                    else // Logical parenting between controls
                    {
                        // Non-linked controls are not moved here; their Isn and target point are
                        // queued for the single batch call after the loop.
                        isns.Add(controlData.Isn);

                        if (controlData.IsLine && controlData.PropList.Height < 0)//this is horizontal line and we need to get above the element
                        {
                            // With a negative height the stored Y is shifted by the height: Top 50
                            // and Height -10 give 50 - (-10) = 60.
                            locations.Add(new Point(newLeft, newTop - (int)controlData.PropList.Height));
                        }
                        else
                        {
                            locations.Add(new Point(newLeft, newTop));
                        }
                    }

                    // Move child controls

                    controlData.MoveChildControls(PropType.Left, newLeft - oldLeft);
                    // Like the Left delta just above, this shifts the children by how far the
                    // control moved; for example, Top going from 40 to 25 moves them by -15. The
                    // deltas use the converted units, so a control whose peer is not a
                    // DesignerControlPeer gets deltas measured from 0.
                    controlData.MoveChildControls(PropType.Top, newTop - oldTop);
                    // Re-attaches the peer events that Control_ControlAdded detached when the
                    // control was added.
                    designerComponent.DesignerComponentPeer.RegisterEvents();
                }

                // Logical parenting between controls - this is executed once and not in the loop
                if (isns.Count > 0)
                {
                    // This container's Isn is used as the target, or 0 when this peer has no
                    // ControlData. The layer comes from GetLayer, which is 0 unless a subclass
                    // overrides it.
                    ParentForm.AddControlsInContainer(ControlData != null ? ControlData.Isn : 0, GetLayer(), isns, locations);
                }
            }
        }

        /// <summary>
        /// Computes the location of a child control after it was dragged into the container
        /// </summary>
        /// <param name="child"></param>
        /// <param name="newLocation"></param>
        /// <returns></returns>
        public virtual Point ComputeLocationAfterDragging(IDesignerComponent child, Point newLocation)
        {
            return newLocation;
        }

        /// <summary>
        /// Uses exact type equality, so classes derived from these two types are not counted as
        /// multi-item controls.
        /// </summary>
        private bool IsMultiItemControl(Type type)
        {
            return type == typeof(DesignerTableControlPanel) || type == typeof(DesignerTree);
        }

        private bool DesignerContainerPeer_CanParentEvent(object sender, CanParentArgs allowDragDropArgs)
        {
            return CheckParentingRules(allowDragDropArgs);
        }

        /// <summary>
        /// Checks run in order and the first false wins. For a move, the child must be a designer
        /// component. A DesignerForm is accepted at once, before the read-only test, and any other
        /// child from a different parent form is rejected.
        /// </summary>
        protected virtual bool CheckParentingRules(CanParentArgs allowDragDropArgs)
        {
            if (allowDragDropArgs.DragOperationType == DragOperationType.Move)
            {
                if (!(allowDragDropArgs.ChildControl is IDesignerComponent))
                {
                    return false;
                }

                if (allowDragDropArgs.ChildControl is DesignerForm)
                    return true;

                if (((IDesignerComponent)allowDragDropArgs.ChildControl).DesignerComponentPeer.ParentForm != ParentForm)
                {
                    return false;
                }
            }

            // ------ read only when design new host ------
            if (ParentForm.IsProgramReadOnly)
            {
                // A read-only program refuses every add and every move, except the DesignerForm
                // move accepted above.
                return false;
            }
            // ------ RC Mdi Frame We can not put MG GUI controls or forms inside this

            if (allowDragDropArgs.DragOperationType == DragOperationType.Add)
            {
                // Add-only rules: limits by form kind, one multi-item control per form, one tab
                // control in mobile mode, and limits by task kind.
                if (ParentForm.IsRCMdiFrame)
                    return false;

                if (ParentForm.IsGUI0MdiFrame)
                {
                    if (allowDragDropArgs.ChildControlType == typeof(DesignerTableControlPanel) || allowDragDropArgs.ChildControlType == typeof(DesignerSubForm))
                    {
                        return false;
                    }
                }

                if (IsMultiItemControl(allowDragDropArgs.ChildControlType) && ParentForm.HasMultiItemControl)
                {
                    return false;
                }

                if (ProjectManager.Instance.IsMobileDesignMode &&
                    allowDragDropArgs.ChildControlType == typeof (DesignerTabControl) &&
                    ParentForm.HasTabControl)
                {
                    return false;
                }

                if (ParentForm.IsRCFormOrFrameSet && ParentForm.Task.TskRichClientNonInteractive)
                {
                    if (allowDragDropArgs.ChildControlType == typeof (DesignerBrowser) ||
                        allowDragDropArgs.ChildControlType == typeof (DesignerTree) ||
                        allowDragDropArgs.ChildControlType == typeof (DesignerSubForm))
                    {
                        return false;
                    }
                }

                // For batch tasks, we can't put Tree controls
                if (ParentForm.Task.IsTaskBatch &&
                    allowDragDropArgs.ChildControlType == typeof(DesignerTree))
                {
                    return false;
                }

                // Challenge #11019 
                CanParentVariableArgs args = allowDragDropArgs as CanParentVariableArgs;
                // Only drops of variables arrive as CanParentVariableArgs. A variable whose task
                // is deeper than this form's task is refused, and so is one that is not accessible
                // to CL when the task is a web client task.
                if (args != null)
                {
                    // A field variable cannot be on the root of a deeper task
                    // Example: Task 1 contains a container task 2.
                    // A control on the root of task 1 cannot contain a field variable from task 2 or any other
                    // deeper task (another container).
                    if (ParentForm.Task.GetTaskDepth() < args.VariableTaskDepth ||
                        (ParentForm.Task.IsTaskWebClient && !args.IsAccessibleToCL))
                    {
                        return false;
                    }
                }
            }

            // For moves into a container that has ControlData, a linked child may go only to its
            // LinkedParent or to that parent's ContainerParent. Any other child defers to
            // ControlData.CanParent.
            if (allowDragDropArgs.DragOperationType == DragOperationType.Move && ControlData != null)
            {
                ControlData childControlData = ((IDesignerComponent)allowDragDropArgs.ChildControl).DesignerComponentPeer.ControlData;
                bool controlAllowsToParent = true;

                if (childControlData.IsLinkedControl)
                {
                    controlAllowsToParent = (childControlData.LinkedParent == ControlData || childControlData.LinkedParent.ContainerParent == ControlData);
                }
                else
                {
                    controlAllowsToParent = ControlData.CanParent(childControlData);
                }

                return controlAllowsToParent;
            }

            // Every case not rejected above, including moves into a container without ControlData,
            // is allowed.
            return true;
        }

        #endregion

        #region To Be Removed

        /// <summary>
        /// The base layer is 0; the value is passed only to AddControlsInContainer.
        /// </summary>
        protected virtual int GetLayer()
        {
            return 0;
        }

        #endregion

        #region Unregister Event Handlers

        /// <summary>
        /// Mirrors RegisterEventHandlers. The null check lets it run after the control is gone,
        /// when only the base detaching is done.
        /// </summary>
        public override void UnRegisterEventHandlers()
        {
            base.UnRegisterEventHandlers();
            if (Control != null)
            {
                Control.ControlAdded -= Control_ControlAdded;

                ICanParent iCanParentControl = Control as ICanParent;
                if (iCanParentControl != null)
                {
                    iCanParentControl.CanParentEvent -= DesignerContainerPeer_CanParentEvent;
                }

                IMgContainer iMgContainer = Control as IMgContainer;
                if (iMgContainer != null)
                {
                    iMgContainer.ComponentDropped -= DesignerContainerPeer_ComponentDropped;
                }
            }
        }

        #endregion


        #region RefreshControl

        /// <summary>
        /// The control is refreshed before its children, so children see the container's updated
        /// state.
        /// </summary>
        public override void RefreshControl()
        {
            base.RefreshControl();
            RefreshChildren();
        }

        /// <summary>
        /// By default only children whose property container is a ControlData are refreshed; each
        /// one refreshes its own subtree through its peer.
        /// </summary>
        public virtual void RefreshChildren()
        {
            foreach (Control item in Children)
            {
                IDesignerComponent iDesignerComponent = item as IDesignerComponent;
                if (iDesignerComponent != null &&
                    NeedRefreshChildren(iDesignerComponent))
                {
                    iDesignerComponent.DesignerComponentPeer.RefreshControl();
                }
            }
        }

        /// <summary>
        /// Each read builds a fresh list, so callers can reorder Control.Controls while iterating
        /// the result.
        /// </summary>
        public virtual List<Control> Children
        {
            get
            {
                List<Control> childControls = new List<Control>();
                foreach (Control child in Control.Controls)
                {
                    childControls.Add(child);
                }
                return childControls;
            }
        }

        /// <summary>
        /// Reading this property has a side effect: it first reorders the real child z-order to
        /// design order, and then returns the children in that new order.
        /// </summary>
        public override IList<IComponent> DocumentOutlineChildren
        {
            get
            {
                ReorderChildren();
                return GetChildComponents();
            }
        }

        protected virtual List<IComponent> GetChildComponents()
        {
            var childComponents = new List<IComponent>();

            foreach (IComponent control in Control.Controls)
                childComponents.Add(control);

            return childComponents;
        }


        public virtual bool NeedRefreshChildren(IDesignerComponent designerComponent)
        {
            return HasControlData(designerComponent);
        }
        public bool HasControlData(IDesignerComponent designerComponent)
        {
            return designerComponent.DesignerComponentPeer.PropertyListContainer is ControlData;
        }

        /// <summary>
        /// If the add throws, a DotNetControlWrapper with content has its first inner control
        /// disposed and the add is retried once; a second failure is ignored. On success the child
        /// is placed at index 0, the front of the WinForms z-order.
        /// </summary>
        public virtual void AddChild(System.ComponentModel.Component child)
        {
            try
            {
                Control.Controls.Add((Control)child);
            }
            catch
            {
                // User dropped a control and then moved it from a DotNet control to Studio form.
                DotNetControlWrapper dotNetWrapper = child as DotNetControlWrapper;
                if (dotNetWrapper != null && dotNetWrapper.Controls.Count > 0)
                {
                    // dispose the UserControlWrapper that hold the new user control
                    // note: this will dispose the all the controls inside UserControlWrapper not
                    // the user new control as we didn't get chance to parent it later
                    dotNetWrapper.Controls[0].Dispose();
                    try
                    {
                        // child should be disposed, so try again to parent it
                        Control.Controls.Add((Control)child);
                    }
                    catch // any exception, ignore it not sure what to do
                    {
                    }
                }
            }
            Control.Controls.SetChildIndex((Control)child, 0);
        }


        /// <summary>
        /// The name is matched case-insensitively across every ControlData in the form. The control
        /// is then looked up by Isn within this container's subtree, so a name that exists
        /// elsewhere in the form yields null.
        /// </summary>
        public Control GetChildControlByName(string name)
        {
            if (ParentForm.ControlsDataMEM != null)
            {
                ControlData childControlData = (ControlData) ParentForm.ControlsDataMEM.Items.FirstOrDefault(c => ((ControlData) c).Name.Equals(name, StringComparison.OrdinalIgnoreCase));

                if (childControlData != null)
                {
                    return FindChildControl(controlData => controlData.Isn == childControlData.Isn) as Control;
                }
            }

            return null;
        }


        #region IRefreshPropertiesAfterAddParent

        /// <summary>
        /// Hebrew is re-applied only when the property exists in the model for this control.
        /// </summary>
        public virtual void RefreshPropertiesAfterAddParent()
        {
            if (PropertyListContainer.PropList.IsPropertyExistsInModel(PropType.Hebrew))
            {
                ApplyProperty(PropType.Hebrew);
            }
        }

        #endregion
        #endregion
        

        #region ChangeChildZOrder

        /// <summary>
        /// Get last created and visible control in the current the container
        /// </summary>
        /// <returns>the last child control</returns>
        internal override Control GetLastChild()
        {
            // Children are visited in collection order, front first. The first designer child
            // whose peer reports a last child supplies the result, and the container itself is
            // returned when none does.
            Control lastChild = null;
            List<Control> children = Children;
            for (int i = 0; i < children.Count; i++)
            {
                IDesignerComponent iDesignerComponent = children[i] as IDesignerComponent;
                // Challenge ID:11067 Start
                if (iDesignerComponent != null)
                {
                    lastChild = iDesignerComponent.DesignerComponentPeer.GetLastChild();
                }
                if (lastChild != null)
                    break;
            }

            if (lastChild == null)
                lastChild = Control;

            return lastChild;
            // end
        }

        public override void SetChildZOrder(Control child)
        {
            // Every child, including the one being placed, must be an IDesignerComponent because
            // of the casts here and in the loop.
            int designOrder = ParentForm.ControlsDataMEM.DataElementCollection.Items.IndexOf(((IDesignerComponent)child).DesignerComponentPeer.ControlData);
            int childIndex = 0;
            // The new index is the number of siblings created later. For example, a child at
            // design order 3 with siblings at orders 1, 5 and 7 gets index 2, behind the two newer
            // ones; it does not count itself.
            foreach (Control item in Children)
            {
                if (ParentForm.ControlsDataMEM.DataElementCollection.Items.IndexOf(((IDesignerComponent)item).DesignerComponentPeer.ControlData) > designOrder)
                    childIndex++;
            }
            child.Parent.Controls.SetChildIndex(child, childIndex);
        }


        /// <summary>
        /// Rebuilds the z-order so later-created controls are in front. Design orders must be
        /// distinct, because SortedList.Add throws on a duplicate key, such as two children that
        /// are both absent from the collection and therefore both have -1.
        /// </summary>
        protected virtual void ReorderChildren()
        {
            SortedList<int, Control> sortedControls = new SortedList<int, Control>();
            foreach (Control child in Children)
            {
                if (child is IDesignerComponent)
                {
                    int designOrder = ParentForm.ControlsDataMEM.DataElementCollection.Items.IndexOf(((IDesignerComponent)child).DesignerComponentPeer.ControlData);
                    sortedControls.Add(designOrder, child);
                }
            }
            // The reverse enumeration yields descending design order; orders 2, 5 and 9 get
            // indexes 0, 1 and 2 for 9, 5 and 2. Children that are not designer components are not
            // placed explicitly.
            var reverseList = sortedControls.Reverse();
            int designTimeIndex = 0;
            foreach (var item in reverseList)
            {
                Control.Controls.SetChildIndex(item.Value, designTimeIndex);
                designTimeIndex++;
            }
        }

        /// <summary>
        /// Scans the siblings from newIndex toward the back. It stops at the first designer
        /// component that is not the control itself and passes the extra hook condition. With no
        /// break, the value from the last inspected position is returned, and null comes back when
        /// newIndex is at or past Count.
        /// </summary>
        internal IDesignerComponent GetPreviousSibling(int newIndex, IDesignerComponent control)
        {
            IDesignerComponent previousSiblingOnDesignerSaveTime = null;
            ControlCollection parentSiblings = ((Control)control).Parent.Controls;
            //just for safty
            for (int i = newIndex; i < parentSiblings.Count; i++)
            {
                previousSiblingOnDesignerSaveTime = parentSiblings[i] as IDesignerComponent;
                if (control != previousSiblingOnDesignerSaveTime &&
                    CheckExtraPreviousSiblingCondition(control, previousSiblingOnDesignerSaveTime))
                {
                    if (previousSiblingOnDesignerSaveTime != null)
                        break;
                }
            }
            return previousSiblingOnDesignerSaveTime;
        }
        #endregion

        #region FindChildControl

        /// <summary>
        /// The base hook accepts every sibling; subclasses narrow GetPreviousSibling through it.
        /// </summary>
        protected virtual bool CheckExtraPreviousSiblingCondition(IDesignerComponent component, IDesignerComponent sibling)
        {
            return true;
        }

        /// <summary>
        /// A depth-first, pre-order search: each child is tested before its descendants, and an
        /// earlier child's whole subtree is searched before the next child. It returns null when
        /// nothing matches.
        /// </summary>
        public virtual IComponent FindChildControl(Predicate<ControlData> matchChild)
        {
            foreach (Control child in Children)
            {
                IDesignerComponent iDesignerComponent = child as IDesignerComponent;
                if (iDesignerComponent != null)
                {
                    ControlData childControlData = iDesignerComponent.DesignerComponentPeer.ControlData;
                    if (matchChild(childControlData))
                    {
                        return child;
                    }
                    IComponent retVal = null;
                    if (iDesignerComponent.DesignerComponentPeer is DesignerContainerPeer)
                    {
                        retVal = ((DesignerContainerPeer)iDesignerComponent.DesignerComponentPeer).FindChildControl(matchChild);
                    }
                    if (retVal != null)
                    {
                        return retVal;
                    }
                }
            }

            return null;
        }

        #endregion 

        #region DocumentOutline

        /// <summary>
        /// This methods behaves like adding a component via drag-drop. 
        /// Do not call on ComponentDropped method, because Document Outline will behave slightly different.
        /// </summary>
        /// <param name="child"></param>
        /// <param name="targetComponent"></param>
        /// <param name="location"></param>
        public virtual void AddComponentFromDocumentOutline(IDesignerComponent child, IDesignerComponent targetComponent, Point location)
        {
            // The IsDroppedFromDocumentOutline parameter is needed to mention the call came from Document Outline, 
            // so Container parent will be an empty ("<NONE>") form.
            ((IMgContainer)designerControl).OnComponentDropped(new ComponentDroppedArgs()
            {
                Components = new List<IComponent>() { (IComponent)child },
                Locations = new List<Point>() { location },
                IsDroppedFromDocumentOutline = true
            });
        }
        #endregion

        #region Form Locking

        /// <summary>
        /// locks the control's child controls
        /// </summary>
        internal override void Lock()
        {
            // The container locks itself first and then each designer child that CanLockChild
            // allows; a child's own Lock override continues the walk into its subtree.
            base.Lock();
            foreach (Control child in Children)
            {
                IDesignerComponent iDesignerComponent = child as IDesignerComponent;
                if (iDesignerComponent != null && CanLockChild(iDesignerComponent))
                {
                    ((DesignerControlPeer)iDesignerComponent.DesignerComponentPeer).Lock();
                }
            }
        }

        /// <summary>
        /// The base allows every child; subclasses return false to leave chosen children unlocked.
        /// </summary>
        protected virtual bool CanLockChild(IDesignerComponent child)
        {
            return true;
        }

        /// <summary>
        /// Every designer child is unlocked, with no CanLockChild filter applied.
        /// </summary>
        internal override void Unlock()
        {
            base.Unlock();
            foreach (Control child in Children)
            {
                IDesignerComponent iDesignerComponent = child as IDesignerComponent;
                if (iDesignerComponent != null)
                {
                    ((DesignerControlPeer)iDesignerComponent.DesignerComponentPeer).Unlock();
                }
            }
        }

        #endregion

        /// <summary>
        /// Exact type comparisons, so a type derived from one of the listed designer types is still
        /// allowed on a table.
        /// </summary>
        protected bool ControlIsAllowedOnTable(Type controlType)
        {
            return controlType != typeof (DesignerTabControl) &&
                   controlType != typeof (DesignerSubForm) &&
                   controlType != typeof (DotNetControlWrapper) &&
                   controlType != typeof (DesignerBrowser) &&
                   controlType != typeof (DesignerListBox) &&
                   controlType != typeof (DesignerIOGroup);
        }
    }
}
