/*
 * Glyph covering the whole edited form on the adorner window. It claims every hit inside the form
 * for its behavior and paints nothing itself; subclasses override Paint to draw.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design.Behavior;
using Studio.VSIntegration.Designer.ToolboxItems;

namespace TorriMex.Studio.Designer
{
    public class FormDesignerGlyph : Glyph
    {
        protected Form Form;
        protected BehaviorService BehaviourService;
        Behavior behaviour;

        public FormDesignerGlyph(BehaviorService behaviourService, Behavior behaviour, Form form) : base(behaviour)
        {
            this.BehaviourService = behaviourService;
            this.Form = form;
            this.behaviour = behaviour;
        }

        public override Rectangle Bounds
        {
            get
            {
                // Recomputed on each access from the form's current adorner-window position and
                // size, so the glyph follows form moves and resizes.
                Point formPoint = BehaviourService.ControlToAdornerWindow(Form);
                Size formSize = Form.Size;
                return new Rectangle(formPoint, formSize);


            }
        }

        public override Cursor GetHitTest(Point p)
        {
            if (Bounds.Contains(p))
            {
                // Returning the behavior's cursor claims the hit; null outside the form leaves the
                // point to other glyphs.
                return Behavior.Cursor;
            }
            return null;
        }

        public override void Paint(PaintEventArgs pe)
        {
        }
    }
}
