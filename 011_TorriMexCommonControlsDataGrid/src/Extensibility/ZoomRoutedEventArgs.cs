using System.Windows;

namespace TorriMex.Common.Controls
{
    /// <summary>
    /// Arguments of a Zoom event that carry a parameter for the zoom, such as the text that the
    /// selection should start from.
    /// </summary>
    public class ZoomRoutedEventArgs : RoutedEventArgs
    {
        public ZoomRoutedEventArgs(RoutedEvent routedEvent, object source, object param)
            : base(routedEvent, source)
        {
            Param = param;
        }

        public object Param { get; private set; }
    }
}
