/*
 * Designer behavior that checks toolbox drops and moves of existing components against the form
 * model. While a toolbox item of the project's own type is selected, mouse and drag events ask the
 * form data under the glyph whether that model type may be dropped there. A refused click starts a
 * drag with no effect and clears the selection. An accepted drop creates the tool through
 * ParentControlDesigner's non-public CreateToolCore, reached by reflection. When no such item is
 * selected, drag-over and drop check each dragged designer component with the form's CanMove rule
 * and otherwise defer to the base Behavior.
 */
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using Studio.VSIntegration.Designer.ToolboxItems;
using TorriMex.Studio.FormDesignerControls;
using Behavior = System.Windows.Forms.Design.Behavior.Behavior;


namespace TorriMex.Studio.Designer
{
    public class DragDropBehavior : Behavior
    {
        readonly IToolboxService toolboxService;
        readonly IDesignerHost host;

        /// <summary>
        /// The true flag passes events this behavior does not handle on to the behavior beneath it
        /// on the BehaviorService stack.
        /// </summary>
        public DragDropBehavior(IDesignerHost host): base(true, (BehaviorService) host.GetService(typeof(BehaviorService)))
        {
            toolboxService = (IToolboxService)host.GetService(typeof(IToolboxService));
            this.host = host;
        }

        /// <summary>
        /// Null when nothing is selected or the selection is not a FormDesignerToolboxItem; callers
        /// read null as no toolbox drop in progress.
        /// </summary>
        FormDesignerToolboxItem SelectedToolBoxItem
        {
            get {return toolboxService.GetSelectedToolboxItem() as FormDesignerToolboxItem;}
        }

        /// <summary>
        /// Expects a ControlBodyGlyph whose related component implements IDesignerComponent. With
        /// no toolbox item selected the answer is true, so only toolbox drops are refused here.
        /// </summary>
        bool CanDropToolBoxItem(Glyph g)
        {
            var currentDesigner = g as ControlBodyGlyph;
            var designerComponent = currentDesigner.RelatedComponent as IDesignerComponent;
            if (SelectedToolBoxItem != null)
            {
                var overControlData = designerComponent.DesignerComponentPeer.ControlData;
                return designerComponent.DesignerComponentPeer.ParentForm.CanDrop(SelectedToolBoxItem.ModelType, overControlData);
            } 
            return true;
        }

        /// <summary>
        /// Finds the dragged components by reflection: a data object whose type is named
        /// BehaviorDataObject has its DragComponents list read. Any other data object passes.
        /// Entries that are not IDesignerComponent are skipped, and the first refused move makes
        /// the result false.
        /// </summary>
        bool CanMoveItems(Glyph g, DragEventArgs e)
        {
            var currentDesigner = g as ControlBodyGlyph;
            var designerComponent = currentDesigner.RelatedComponent as IDesignerComponent;
            var dataType = e.Data.GetType();

            if (dataType.Name == "BehaviorDataObject")
            {
                var properties = dataType.GetProperty("DragComponents");
                var dragComponents = properties.GetValue(e.Data, null) as System.Collections.ArrayList;

                foreach (var dragComponent in dragComponents)
                {
                    var dragDesignerComponent = dragComponent as IDesignerComponent;
                    if (dragDesignerComponent != null)
                    {
                        var fromControlData =  dragDesignerComponent.DesignerComponentPeer.ControlData;
                        var overControlData = designerComponent.DesignerComponentPeer.ControlData;
                        if (!designerComponent.DesignerComponentPeer.ParentForm.CanMove(fromControlData, overControlData))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        void DropToolBoxItem(ToolboxItem toolBoxItem, ParentControlDesigner parentControlDesigner, Point location)
        {
            int x = location.X;
            int y = location.Y;

            // Arguments are item, x, y, width 0, height 0, hasLocation true and hasSize false, so
            // the tool is placed at the drop point at its default size.
            MethodInfo currentDesignerCreateToolCore = typeof(ParentControlDesigner).GetMethod("CreateToolCore", BindingFlags.Instance | BindingFlags.NonPublic);
            currentDesignerCreateToolCore.Invoke(parentControlDesigner, new object[] { toolBoxItem, x, y, 0, 0, true, false });
        }

        public override bool OnMouseDown(Glyph g, MouseButtons button, Point mouseLoc)
        {
            if (SelectedToolBoxItem != null)
            {
                // On a refused target a drag with no allowed effect is started, and returning true
                // marks the click as handled so the base behavior does not act on it.
                if (!CanDropToolBoxItem(g))
                {
                    var form = host.RootComponent as IDesignerContainer;
                    var designerForm = (Control)form.CurrentEditableForm;
                    var dataObject = toolboxService.SerializeToolboxItem(SelectedToolBoxItem) as DataObject;
                    designerForm.DoDragDrop(dataObject, DragDropEffects.None);
                    return true;
                }
            }
            return base.OnMouseDown(g, button, mouseLoc);
        }

        public override bool OnMouseUp(Glyph g, MouseButtons button)
        {
            if (SelectedToolBoxItem != null)
            {
                if (!CanDropToolBoxItem(g))
                {
                    // A refused click ends the toolbox placement instead of leaving it pending.
                    var selectionService = (ISelectionService)host.GetService(typeof (ISelectionService));
                    // Clears the selection and marks the toolbox item used, so a
                    // refused click does not leave the item selected.
                    selectionService.SetSelectedComponents(null, SelectionTypes.Replace);
                    toolboxService.SelectedToolboxItemUsed();
                    return true;
                }
            }
            return base.OnMouseUp(g, button);
        }

        public override void OnDragEnter(Glyph g, DragEventArgs e)
        {
            // Every entering drag is offered as a copy; OnDragOver narrows the effect to None
            // where the drop is refused.
            e.Effect = DragDropEffects.Copy;
        }

        public override void OnDragDrop(Glyph g, DragEventArgs e)
        {
            if (SelectedToolBoxItem != null)
            {
                if (!CanDropToolBoxItem(g))
                {
                    // Setting None and returning refuses the drop without reaching the base
                    // behavior.
                    e.Effect = DragDropEffects.None;
                    return;
                }

                ControlBodyGlyph currentDesigner = g as ControlBodyGlyph;
                var parentControlDesigner = host.GetDesigner(currentDesigner.RelatedComponent) as ParentControlDesigner;
                // The toolbox drop is handled completely here and never reaches base.OnDragDrop.
                DropToolBoxItem(SelectedToolBoxItem, parentControlDesigner, new Point(e.X, e.Y));
                return;
            }
            // Only moves of existing components get here; a refused move is cancelled the same
            // way.
            if (!CanMoveItems(g, e))
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            base.OnDragDrop(g, e);
        }

        public override void OnDragOver(Glyph g, DragEventArgs e)
        {
            // Refused when a selected toolbox item may not be dropped here, or when any dragged
            // component may not move here.
            if ((SelectedToolBoxItem != null && !CanDropToolBoxItem(g)) || !CanMoveItems(g, e))
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            base.OnDragOver(g, e);
        }
    }
}
