/*
 * Lets the user pick a new parent for the selected designer components by pointing at a control on
 * the editable form and clicking it. Each mouse move finds the control under the pointer, asks
 * CanLink subscribers whether it may be the parent, and sets the cursor from the answer. It then
 * shows one of two indicators: a frame around the candidate, or, when the candidate's first child
 * is a DesignerTableControl, a table drag indicator. A mouse-down on an approved control raises
 * Link with the screen point. HideIndicators is shared by mouse move and Exit, so neither
 * indicator is left on screen.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design.Behavior;
using System.Drawing;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers.DragOverTable;
using TorriMex.Studio.Designer;
using TorriMex.Studio.Properties;

namespace Studio.VSIntegration.Designer
{
    class LinkParentBehavior : DefaultBlockingBehavior
    {
        #region Members

        /// <summary>
        /// Returned by the Cursor property and reassigned on every mouse move; it starts as the
        /// hand cursor until the first move.
        /// </summary>
        Cursor cursor;
        DesignerParentIndicator parentIndicator;
        /// <summary>
        /// Table drag indicator for the table currently under the pointer, or null before any table
        /// has been hovered.
        /// </summary>
        TableConrolDesignerDrag tableControlDesignerDrag;
        /// <summary>
        /// The table that tableControlDesignerDrag was built for, so a new helper is created only
        /// when the pointer moves to a different table.
        /// </summary>
        Control tableControlDesignerDragTable;

        public override Cursor Cursor
        {
            get { return cursor; }
        }

        /// <summary>
        /// Handed to each table OnDragOver call as the set of components being linked.
        /// </summary>
        List<IComponent> selectedComponents { get; set; }

        Cursor LinkToParentCursor { get; set; }

		#endregion Members

		#region IDesignerHost

		IDesignerHost host { get; set; }

		#endregion IDesignerHost

        #region Constructor

        public LinkParentBehavior(IDesignerHost host, List<IComponent> components)
        {
            this.host = host;
            this.selectedComponents = components;

            cursor = Cursors.Hand;
            // The link-to-parent cursor is built from resource bytes through a stream that is
            // disposed right after construction.
            using (MemoryStream linkToParentCursor = new MemoryStream(TorriMex.Studio.Properties.Resources.LinkToParent))
            {
                LinkToParentCursor = new Cursor(linkToParentCursor);
            }

            parentIndicator = new DesignerParentIndicator();
        }

        #endregion Constructor

        #region OnMouseMove

        public override bool OnMouseMove(Glyph g, MouseButtons button, Point mouseLoc)
        {
            bool isPointOnFormDesigner;
            // isPointOnFormDesigner decides between the form-area cursors (link or No) and the
            // default cursor used outside the form.
            Control control = GetControlAtPoint(mouseLoc, out isPointOnFormDesigner);

            // Set "link to parent" cursor
            bool isValidParent = false;
            if (isPointOnFormDesigner)
            {
                // With no control under the pointer, isValidParent stays false, so the No cursor
                // is shown.
                if (control != null)
                    isValidParent = OnCanLink(control);

                if (isValidParent)
                    cursor = LinkToParentCursor;
                else
                    cursor = Cursors.No;
            }
            else
            {
                cursor = Cursors.Default;
            }

            DesignerForm designerForm = null;
            if (control != null && isValidParent)
            {
                // A candidate whose first child is a DesignerTableControl is treated as a table,
                // and the table indicator is used instead of the frame.
                if (control.Controls != null && control.Controls.Count > 0 && control.Controls[0] is DesignerTableControl)
                {
                    // Get table control
                    control = control.Controls[0];

                    // Make sure designer & painter will hide indicator before showing table control indicator
                    parentIndicator.Hide();

                    // Show indicators for table control
                    if (tableControlDesignerDrag == null || tableControlDesignerDragTable != control)
                    {
                        // Switching tables stops the old helper's indicator before the new helper
                        // replaces it.
                        if (tableControlDesignerDrag != null)
                            tableControlDesignerDrag.OnDragStop();
                        tableControlDesignerDrag = new TableConrolDesignerDrag(control as DesignerTableControl);
                        tableControlDesignerDragTable = control;
                    }

                    // The mouse location is raised to screen coordinates through an ancestor of
                    // the form: three levels up when the form sits in a DesignerContainerControl,
                    // otherwise two.
                    designerForm = ((IDesignerContainer)host.RootComponent).CurrentEditableForm;

                    Point mouseClient = new Point(0, 0);
                    if (designerForm.Parent is DesignerContainerControl)
                        mouseClient = designerForm.Parent.Parent.Parent.PointToScreen(mouseLoc);
                    else
                        mouseClient = designerForm.Parent.Parent.PointToScreen(mouseLoc);

                    Point cordInTable = control.PointToClient(mouseClient);
                    // The indicator is created once per table and reused; the point passed in is in table
                    // client coordinates.
                    tableControlDesignerDrag.OnDragOver(selectedComponents, cordInTable, false);
                }
                else
                {
                    // Make sure we will not left table transparent indicator
                    if (tableControlDesignerDrag != null)
                        tableControlDesignerDrag.OnDragStop();

                    // Show and update indicator
                    Rectangle parentRect = control.Bounds;
                    // Each side grows by 3 pixels, so a control at (10,10) sized 100x20 gets a
                    // frame at (7,7) sized 106x26.
                    parentRect.Inflate(3, 3); // Indicator might be too close to items, so we will increate it size a little
                    parentIndicator.Rectangle = parentRect;
                    // Bounds are in the parent's coordinates, which is why the indicator is shown
                    // on control.Parent.
                    parentIndicator.Show(control.Parent);
                }
            }
            else
            {
                // Reached when the pointer is off the form, over no control, or over a control
                // CanLink rejects.
                HideIndicators();
            }
            // Always reports the move as handled.
            return true;
        }

        #endregion OnMouseMove

        #region OnMouseDown

        public override bool OnMouseDown(System.Windows.Forms.Design.Behavior.Glyph g, MouseButtons button, Point mouseLoc)
        {
            bool isPointOnFormDesigner;
            var control = GetControlAtPoint(mouseLoc, out isPointOnFormDesigner);

            // A non-null control already means the point is on the form, because GetControlAtPoint
            // returns null off the form.
            if (control != null)
            {
                if (OnCanLink(control))
                {
                    DesignerForm designerForm = ((IDesignerContainer)host.RootComponent).CurrentEditableForm;

                    Point mouseClient = new Point(0, 0);
                    if (designerForm.Parent is DesignerContainerControl)
                        mouseClient = designerForm.Parent.Parent.Parent.PointToScreen(mouseLoc);
                    else
                        mouseClient = designerForm.Parent.Parent.PointToScreen(mouseLoc);

                    // Subscribers get the parent and the click point in screen coordinates,
                    // converted the same way as in OnMouseMove.
                    OnLink(control, mouseClient);
                }
            }

            base.OnMouseDown(g, button, mouseLoc);

            return true;
        }

        #endregion OnMouseDown

        #region OnLoseCapture

        // OnLoseCapture and OnMouseMove called after OnMouseDown, this will reset the behavior to OnMouseEnter stage
        public override void OnLoseCapture(Glyph g, EventArgs e)
        { }

        #endregion OnLoseCapture




        #region GetControlAtPoint

        /// <summary>
        /// Both the mouse point and the form's rectangle are brought into screen coordinates so the
        /// form's area can be hit-tested. Only a point inside the form is converted to form client
        /// coordinates and searched for a control. Outside the form the result is null and
        /// isPointOnFormDesigner is false.
        /// </summary>
        Control GetControlAtPoint(Point mouseLoc, out bool isPointOnFormDesigner)
        {
            DesignerForm designerForm = ((IDesignerContainer)host.RootComponent).CurrentEditableForm;

            Point formPoint = new Point(0, 0);
            Rectangle cordInAdornerWindow = Rectangle.Empty;
            BehaviorService behaviorService = host.GetService(typeof(BehaviorService)) as BehaviorService;
            formPoint = behaviorService.AdornerWindowPointToScreen(new Point(mouseLoc.X, mouseLoc.Y));
            cordInAdornerWindow = behaviorService.ControlRectInAdornerWindow(designerForm);
            // ControlRectInAdornerWindow gives adorner coordinates; only the location is moved to
            // screen, and the size stays the same.
            cordInAdornerWindow.Location = behaviorService.AdornerWindowPointToScreen(new Point(cordInAdornerWindow.X, cordInAdornerWindow.Y));

            Control desiredControl = null;
            isPointOnFormDesigner = false;
            if (cordInAdornerWindow.Contains(formPoint))
            {
                isPointOnFormDesigner = true;

                Point formClient = designerForm.PointToClient(formPoint);
                desiredControl = FormDesignerUtils.FindControlAtPoint(designerForm, formClient);
            }

            // In case the selected control is Tab Page, the tab control became the parent
            if (desiredControl is TabPage)
            {
                // A TabPage is swapped for its TabControl, so the tab control is what CanLink is
                // asked about and what Link receives.
                desiredControl = desiredControl.Parent;
            }
			
            return desiredControl;
        }

        #endregion GetControlAtPoint

        #region Hide indicators

        void HideIndicators()
        {
            parentIndicator.Hide();
            if (tableControlDesignerDrag != null)
                tableControlDesignerDrag.OnDragStop();
        }

        #endregion Hide indicators

        #region Exit

        /// <summary>
        /// Hides both indicators before leaving the behavior.
        /// </summary>
        public override void Exit()
        {
            HideIndicators();

            base.Exit();
        }

        #endregion Exit

        #region CanLink

        public event CanLinkParentDelegate CanLink;

        /// <summary>
        /// With no subscriber the answer is false, so no control is linkable. With several
        /// subscribers, the multicast delegate returns only the last one's result.
        /// </summary>
        bool OnCanLink(Control parent)
        {
            bool canLink = false;
            if (CanLink != null)
                canLink = CanLink(parent);
            return canLink;
        }

        #endregion CanLink

        #region Link

        public event LinkParentDelegate Link;

        /// <summary>
        /// With no subscriber a click links nothing.
        /// </summary>
        void OnLink(Control parent, Point location)
        {
            if (Link != null)
                Link(parent, location);
        }

        #endregion Link
    }
}
