/*
 * Draws a numbered label on top of each visible designer control of the current editable form,
 * while a blocking behavior holds mouse capture in the form designer until the user exits the
 * mode. The constructor installs the behavior through BehaviorService. Init then registers this
 * control as an overlay and event handler through interfaces loaded by reflection from
 * System.Design, and Dispose undoes both. On the first paint the control list is collected once
 * and a clip region is built from the label rectangles, so the opaque overlay covers only the
 * labels; later paints reuse both. Subclasses supply the number through GetOrder and may recolor
 * each label's background.
 */
using System;
using System.Collections;
using  System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using TorriMex.Common.Utils;
using System.Reflection;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Designer;

namespace ShowOrderHelper
{
    /// <summary>
    /// Subclasses decide which number each control shows; a control whose GetOrder returns 0 gets
    /// no label.
    /// </summary>
    public abstract class ShowOrderBase : Control
    {
        private DefaultBlockingBehavior defaultBlockingBehavior;
        /// <summary>
        /// Reused buffer for each label's text, cleared before every control so one StringBuilder
        /// serves the whole paint.
        /// </summary>
        protected StringBuilder drawString;
        protected Pen highlightPen;
        /// <summary>
        /// Background brush for the current label; SetHighlightTextBrushColor may replace it per
        /// control, and the choice carries over to the following control unless it is changed
        /// again.
        /// </summary>
        protected Brush highlightTextBrush;
        protected IDesignerHost host;
        /// <summary>
        /// Union of all label rectangles clipped to the root component; null until the first paint
        /// and kept afterwards, so the region pass runs only once.
        /// </summary>
        protected Region region;
        /// <summary>
        /// Controls to label, filled lazily on the first OnPaint and never rebuilt afterwards.
        /// </summary>
        protected ArrayList controls;
        protected Font font;
        protected Adorner showOrderDesignerAdorner;
        public ShowOrderBase(IDesignerHost host)
        {
            this.host = host;
            this.font = defaultFont;
            drawString = new StringBuilder(12);
            highlightTextBrush = SystemBrushes.Highlight;
            highlightPen = HighlightPen;
            // Opaque skips the background erase, so only the labels drawn in OnPaint appear inside
            // the clip region.
            SetStyle(ControlStyles.Opaque, true);
            // Runs here, so host must already be assigned above; the behavior setup reads
            // BehaviorService and the root component from it.
            InsertShowOrderBehaviour();
        }

        /// <summary>
        /// Raised when the blocking behavior reports that the user left the mode; nothing is raised
        /// if no handler is attached.
        /// </summary>
        public event ExitBehavior ExitShowOrder;

        /// <summary>
        /// Call after construction: registering with the overlay service puts this control over the
        /// design surface, and pushing it as event handler routes designer events to it. Dispose
        /// removes and pops it again in the same pairing.
        /// </summary>
        public void Init()
        {
            // These service interfaces are not public, so their types are fetched by name from the
            // loaded assembly and their methods are invoked through reflection.
            Assembly assem = Assembly.Load("System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");

            Type overlayType = assem.GetType("System.Windows.Forms.Design.IOverlayService");
            object overlayService = host.GetService(overlayType);
            // A missing service is skipped without error; the same check guards the event handler
            // push below.
            if (overlayService != null)
                overlayType
                    .GetMethod("PushOverlay")
                    .Invoke(overlayService, new object[] { this });

            Type eventHandlerType = assem.GetType("System.Windows.Forms.Design.IEventHandlerService");
            object eventService = host.GetService(eventHandlerType);
            if (eventService != null)
                eventHandlerType
                    .GetMethod("PushHandler")
                    .Invoke(eventService, new object[] { this });
        }

        /// <summary>
        /// Releases the region, withdraws this control from the overlay and event handler services,
        /// removes the behavior, and clears host so a second call skips this block.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.region != null)
                {
                    this.region.Dispose();
                    this.region = null;
                }
                if (this.host != null)
                {
                    Assembly assem = Assembly.Load("System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");

                    Type overlayType = assem.GetType("System.Windows.Forms.Design.IOverlayService");
                    object overlayService = this.host.GetService(overlayType);
                    if (overlayService != null)
                        overlayType
                            .GetMethod("RemoveOverlay")
                            .Invoke(overlayService, new object[] { this });

                    Type eventHandlerType = assem.GetType("System.Windows.Forms.Design.IEventHandlerService");
                    object eventService = this.host.GetService(eventHandlerType);
                    if (eventService != null)
                        eventHandlerType
                            .GetMethod("PopHandler")
                            .Invoke(eventService, new object[] { this });

                    RemoveShowOrderBehaviour();
                    this.host = null;
                }
            }

            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The list is built from the form that is current at the first paint; controls added
            // or shown later are not picked up by this instance.
            if (controls == null)
            {
                controls = new ArrayList();

                DesignerForm form = ((IDesignerContainer)host.RootComponent).CurrentEditableForm;

                InitList(form, controls);
            }
            // The first pass only computes the clip region and sets it on the control; the second
            // pass, run on every paint, draws the labels.
            if (this.region == null)
            {
                Draw(controls, e.Graphics, fRegion: true);
            }
            Draw(controls, e.Graphics, fRegion: false);
        }

        /// <summary>
        /// A control qualifies only if it and every ancestor are visible, its site belongs to this
        /// designer host, and it implements IDesignerComponent.
        /// </summary>
        private bool IsHostedControlVisible(Control control)
        {
            for (Control current = control; current != null; current = current.Parent)
            {
                if (!current.Visible)
                    return false;
            }

            ISite site = control.Site;
            if (site == null || site.Container != host)
                return false;
            if (!(control is IDesignerComponent))
                return false;
            return true;
        }

        /// <summary>
        /// Walks children from the last index down to zero and recurses into each child whether or
        /// not that child was added, so nested controls of an unlisted container can still get
        /// labels.
        /// </summary>
        private void InitList(Control ctl, IList controls)
        {
            int countDowned = (ctl.Controls.Count - 1);
            for (int i = countDowned; i >= 0; i--)
            {
                Control child = ctl.Controls[i];
                if (GetSitedParent(child) != null && IsHostedControlVisible(child))
                {
                    controls.Add(child);
                }
                if (child.Controls.Count > 0)
                {
                    InitList(child, controls);
                }
            }
        }

        /// <summary>
        /// A NestedContainer is replaced by the container of its owner's site, one level only; any
        /// other container, including null, is returned unchanged.
        /// </summary>
        public static IContainer CheckForNestedContainer(IContainer container)
        {
            NestedContainer nc = container as NestedContainer;
            if (nc != null)
            {
                return nc.Owner.Site.Container;
            }
            return container;
        }

        /// <summary>
        /// With fRegion true nothing is painted and each label rectangle is unioned into region;
        /// with fRegion false each label is filled, outlined and written.
        /// </summary>
        protected void Draw(IList controls, Graphics gr, bool fRegion)
        {
            IEnumerator enm = controls.GetEnumerator();
            Rectangle rect = Rectangle.Empty;
            Size sz = Size.Empty;
            if (fRegion)
            {
                this.region = new Region(new Rectangle(0, 0, 0, 0));
            }
            while (enm.MoveNext())
            {
                Control ctl = (Control)enm.Current;
                if (ShouldShowControlOrder(ctl))
                {
                    rect = GetConvertedBounds(ctl);

                    // An order of 3, for example, yields the text " 3"; the leading space pads the
                    // number away from the left border.
                    drawString.Length = 0;
                    Control parent = GetSitedParent(ctl);
                    string taborder = GetOrder(ctl).ToString();
                    drawString.Insert(0, ' ');
                    drawString.Append(taborder);

                    string controlOrder = drawString.ToString();
                    sz = Size.Ceiling(gr.MeasureString(controlOrder, font));
                    // Only the top-left corner comes from the control's bounds; the size is the
                    // measured text plus one pixel on each side, matching the outline drawn one
                    // pixel smaller and the text offset by one.
                    rect.Width = sz.Width + 2;
                    rect.Height = sz.Height + 2;
                    if (fRegion)
                    {
                        this.region.Union(rect);
                        continue;
                    }
                    Pen pen = SystemPens.HighlightText;
                    Color color = SystemColors.HighlightText;
                    SetHighlightTextBrushColor(ctl);
                    gr.FillRectangle(this.highlightTextBrush, rect);
                    gr.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                    Brush brush = new SolidBrush(color);
                    gr.DrawString(controlOrder, this.font, brush, rect.X + 1, rect.Y + 1);
                    brush.Dispose();
                }
            }
            // Labels outside the root component's bounds are cut away before the region becomes
            // this control's clip region.
            if (fRegion)
            {
                Control ctl2 = (Control)host.RootComponent;
                rect = GetConvertedBounds(ctl2);
                this.region.Intersect(rect);
                this.Region = this.region;
            }
        }

        /// <summary>
        /// Maps a control's bounds from its parent's client coordinates to this overlay's client
        /// coordinates by way of screen coordinates; the control must have a parent.
        /// </summary>
        protected Rectangle GetConvertedBounds(Control ctl)
        {
            Control parent = ctl.Parent;
            Rectangle bounds = ctl.Bounds;
            bounds = parent.RectangleToScreen(bounds);
            return this.RectangleToClient(bounds);
        }

        /// <summary>
        /// Returns the nearest ancestor sited in this host, resolving nested containers to their
        /// owner's container, or null when no ancestor qualifies; InitList uses null to skip a
        /// control.
        /// </summary>
        protected Control GetSitedParent(Control child)
        {
            Control parent = child.Parent;
            while (parent != null)
            {
                // Walk up checking to see if our host is contained
                //
                ISite parentSite = parent.Site;
                IContainer parentContainer = null;
                if (parentSite != null)
                {
                    parentContainer = parentSite.Container;
                }

                // Check to see if this is a nested container, and if so, grab it's owner and
                // use THAT as the official container.
                //
                parentContainer = CheckForNestedContainer(parentContainer);

                if (parentSite != null && parentContainer == host)
                {
                    break;
                }
                parent = parent.Parent;
            }
            return parent;
        }

        /// <summary>
        /// Creates the blocking behavior, attaches a glyph for the current editable form on a new
        /// adorner, and pushes the behavior as capture behavior, so designer mouse input goes to it
        /// until RemoveShowOrderBehaviour pops it.
        /// </summary>
        protected void InsertShowOrderBehaviour()
        {
            BehaviorService behaviorService = host.GetService(typeof(BehaviorService)) as BehaviorService;
            this.defaultBlockingBehavior = new DefaultBlockingBehavior();
            // lets the user exit the show order mode.
            defaultBlockingBehavior.ExitBehavior += this.DefaultBlockingBehavior_ExitBehavior;

            DesignerForm form = ((IDesignerContainer)host.RootComponent).CurrentEditableForm;

            FormDesignerGlyph showOrderGlyph = new FormDesignerGlyph(behaviorService, defaultBlockingBehavior, form);
            this.showOrderDesignerAdorner = new Adorner();
            behaviorService.Adorners.Add(this.showOrderDesignerAdorner);
            this.showOrderDesignerAdorner.Glyphs.Add(showOrderGlyph);
            behaviorService.PushCaptureBehavior(this.defaultBlockingBehavior);
        }

        private void DefaultBlockingBehavior_ExitBehavior(object sender, EventArgs e)
        {
            OnExitShowOrder();
        }

        private void OnExitShowOrder()
        {
            if (this.ExitShowOrder != null)
            {
                ExitShowOrder(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Removes from the behavior service the adorner, glyph and behavior inserted for the show order mode
        /// </summary>
        protected void RemoveShowOrderBehaviour()
        {
            BehaviorService behaviorService = host.GetService(typeof(BehaviorService)) as BehaviorService;
            behaviorService.Adorners.Remove(showOrderDesignerAdorner);
            // Pops the behavior of the adorner's first glyph, which is the single glyph added in
            // InsertShowOrderBehaviour.
            behaviorService.PopBehavior(this.showOrderDesignerAdorner.Glyphs[0].Behavior);
            // Unhooks the exit handler so the behavior no longer raises ExitShowOrder on this
            // control.
            this.defaultBlockingBehavior.ExitBehavior -= this.DefaultBlockingBehavior_ExitBehavior;
        }

        private bool ShouldShowControlOrder(Control control)
        {
            return GetOrder(control) != 0;
        }
        /// <summary>
        /// Returns the number shown on the control's label; 0 hides the label.
        /// </summary>
        protected abstract long GetOrder(Control control);

        /// <summary>
        /// Core font for the order numbers 
        /// </summary>
        private static Font defaultFont = new Font(CommonEnvironment.GetDefaultFontName(true), Control.DefaultFont.Size, FontStyle.Bold);

        private static Pen HighlightPen = new Pen(SystemColors.Highlight);

        /// <summary>
        /// Sets the color of the order number background
        /// There is no default action always paints with highlight color
        /// </summary>
        /// <param name="control"></param>
        protected virtual void SetHighlightTextBrushColor(Control control)
        {
        }
    }
}
