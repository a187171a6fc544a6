/*
 * Adorner that draws a solid black bar two pixels high across its full width.
 */
using TorriMex.Common.Controls.Proxies;
using TorriMex.Common.Forms;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media;

using log4net;

namespace TorriMex.Common.Controls.Extensibility
{
    internal class LineAdorner : Adorner
    {
        public LineAdorner(UIElement adornedElement)
            : base(adornedElement) { }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // The rectangle starts at y = ActualHeight, so it lies just below the adorner's own
            // area rather than inside it.
            drawingContext.DrawRectangle(Brushes.Black, null, new Rect(0, this.ActualHeight, this.ActualWidth, 2));

            AllowDrop = true;
        }
    }
}
