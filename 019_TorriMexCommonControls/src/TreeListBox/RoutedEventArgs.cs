using System.Windows;

namespace TorriMex.Common.Controls
{
    /// <summary>
    /// Routed event arguments that carry the arguments of the event they were raised for.
    /// </summary>
    public class RoutedEventArgs<T> : RoutedEventArgs
    {
        public RoutedEventArgs(RoutedEvent routedEvent, object source, T value)
            : base(routedEvent, source)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }

    public delegate void RoutedEventHandler<T>(object sender, RoutedEventArgs<T> e);
}
