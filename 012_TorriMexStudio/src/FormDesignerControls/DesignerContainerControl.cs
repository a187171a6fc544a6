using com.torrimex.controls.designers;
using TorriMex.Studio.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace TorriMex.Studio.FormDesignerControls
{
    /// <summary>
    /// Container which can embed forms which can be designed using the Studio design surface.
    /// </summary>
    [Designer(typeof(ContainerControlDesigner), typeof(System.ComponentModel.Design.IRootDesigner))]
    public class DesignerContainerControl : UserControl, IDesignerContainer
    {
        /// <summary>
        /// Holds the components created by InitializeComponent and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Gets or sets the child control which is currently editable on the design surface.
        /// </summary>
        public DesignerForm CurrentEditableForm { get; set; }

        /// <summary>
        /// Gets or sets the parent form of the control.
        /// </summary>
        public DesignerForm AncestorForm { get; set; }

        /// <summary>
        /// Gets or sets the form currently zoomed.
        /// </summary>
        public DesignerForm ZoomedForm { get; set; }

        /// <summary>
        /// Gets or sets the grid size of the design surface.
        /// </summary>
        public Size GridSize { get; set; }


        /// <summary>
        /// Gets the forms added to the control.
        /// </summary>
        public List<DesignerForm> FormsList { get; private set; }

        /// <summary>
        /// Initialization for DesignerContainerControl class.
        /// </summary>
        public DesignerContainerControl()
        {
            InitializeComponent();
            // Scrolling keeps forms placed beyond the visible area reachable.
            AutoScroll = true;
            BackColor = System.Drawing.Color.Transparent;
            Dock = DockStyle.Fill;
            // Kept in step with Controls only through AddForm and RemoveForm. A form added to
            // Controls directly does not appear here.
            FormsList = new List<DesignerForm>();
        }

        /// <summary>
        /// Determines whether the dragged control can be parented by this container.
        /// </summary>
        /// <param name="allowDragDropArgs"> The CanParentArgs argument. </param>
        /// <returns> Indicates if it is possible to parent the component. </returns>
        public bool CanParent(com.torrimex.controls.designers.CanParentArgs allowDragDropArgs)
        {
            // Only Form children are accepted. Any other control is refused, whatever the drag
            // operation type.
            if (allowDragDropArgs.ChildControl is Form)
            {
                return true;
            }
            else
                return false;
           
        }

        /// <summary>
        /// Event fired when determining if it is possible to parent another component in this component
        /// </summary>
        public event CanParentDelegate CanParentEvent;

        /// <summary>
        /// Called when the CanParent event is fired
        /// </summary>
        public void OnCanParent()
        {
            if (CanParentEvent != null)
            {
                // Raised with null arguments, so handlers must not read the second parameter.
                CanParentEvent(this, null);
            }
        }
        
        /// <summary>
        /// Event raised when a component is dropped on the container.
        /// </summary>
        public event ComponentDroppedDelegate ComponentDropped;

        /// <summary>
        /// Called when the ComponentDropped event is fired.
        /// </summary>
        /// <param name="e"> The ComponentDroppedEventArgs which contains the dropped component as well as empty panels. </param>
        public void OnComponentDropped(ComponentDroppedArgs e)
        {
            // External handlers run before the positioning loop, so they still see the dropped
            // controls at their previous locations.
            if (ComponentDropped != null)
            {
                ComponentDropped(this, e);
            }
            
            // Components and Locations are paired by index. Each location is a screen point
            // converted to this container's client coordinates, and each component is cast to
            // Control.
            for (int i = 0; i < e.Components.Count; i++)
            {
                IDesignerComponent designerControl = e.Components[i] as IDesignerComponent;
                Point location = PointToClient(e.Locations[i]);
                ((Control)designerControl).Location = location;
            }
            
        }

        /// <summary>
        /// Raised when the the container control is resized.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            // Realigns the selection glyphs with the controls after the container changes size.
            BehaviorService behaviorService = this.Site.GetService(typeof(BehaviorService)) as BehaviorService;
            if (behaviorService != null)
            {
                behaviorService.SyncSelection();
            }
        }

        /// <summary>
        /// Add form to the container.
        /// </summary>
        /// <param name="form"> The form that is to be added to the container. </param>
        /// 
        public void AddForm(DesignerForm form)
        {
            // The form is parented first and listed second. RemoveForm undoes the two steps in the
            // reverse order.
            Controls.Add(form);
            FormsList.Add(form);
        }

        /// <summary>
        /// Remove form from the container.
        /// </summary>
        /// <param name="form"> The form that is to be removed from the container. </param>
        public void RemoveForm(DesignerForm form)
        {
            FormsList.Remove(form);
            Controls.Remove(form);
            
        }
        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false the call comes from a finalizer, and managed members must
            // not be touched.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
