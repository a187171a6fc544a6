/*
 * Adorner that outlines the element it decorates; FocusVisualizer attaches it to the
 * keyboard-focused element.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace TorriMex.Studio.Utils
{
    internal class FocusAdorner : Adorner
    {
        public FocusAdorner(FrameworkElement element)
            : base(element)
        {
        }

        private FrameworkElement Element
        {
            get
            {
                return (FrameworkElement)AdornedElement;
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // The rectangle is sized from the element's actual width and height at render time,
            // with a 2-pixel pink pen and corner radius 3.
            drawingContext.DrawRoundedRectangle(Brushes.Transparent, new Pen(Brushes.Pink, 2), new Rect(0, 0, Element.ActualWidth, Element.ActualHeight), 3, 3);
        }
    }
}
