using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace TorriMex.Studio.Forms.SplitPanel
{
    /// <summary>
    /// Dim Adorner renders a semi-transparent overlay over the control
    /// it is applied to.
    /// </summary>
    internal class DimAdorner : Adorner
    {
        /// <summary>
        /// Constructs a new instance of the Dim Adorner class.
        /// </summary>
        /// <param name="adornedElement">Framework element that will be decorated with this adorner.</param>
        public DimAdorner(FrameworkElement adornedElement)
            : base(adornedElement)
        {
            // Lets clicks pass through to the pane, whose mouse-down handling moves focus and so
            // removes the dimming.
            IsHitTestVisible = false;
        }

        /// <summary>
        /// Override of the Render function, draws a semi transparent
        /// rectangle over the adorned element.
        /// </summary>
        /// <param name="drawingContext">Context in which the drawing should be rendered.</param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            SolidColorBrush customBrush = new SolidColorBrush(Colors.Gray);
            // Gray at ten percent opacity, so the pane stays readable under the tint.
            customBrush.Opacity = 0.1;

            FrameworkElement frameworkElement = this.AdornedElement as FrameworkElement;
            // A default Pen has no brush, so only the fill is drawn; the rectangle covers the
            // element's full actual size.
            drawingContext.DrawRectangle(
                customBrush,
                new Pen(),
                new Rect(0.0, 0.0, frameworkElement.ActualWidth, frameworkElement.ActualHeight));
        }
    }
}
