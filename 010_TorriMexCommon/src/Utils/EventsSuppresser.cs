namespace TorriMex.Common.Utils
{
    using System;

    /// <summary>
    /// Suppresses all events of a certain source by marking it "disabled" within the given scope
    /// </summary>
    public class EventsSuppresser : IDisposable
    {
        private IDisableEvents eventsNotifier;

        public EventsSuppresser(IDisableEvents eventsNotifier)
        {
            this.eventsNotifier = eventsNotifier;
            // Events are disabled in the constructor, so use this in a using block. Dispose
            // re-enables them unconditionally and does not restore any earlier disabled state.
            eventsNotifier.DisableEvents();
        }

        public void Dispose()
        {
            eventsNotifier.EnableEvents();
        }
    }
}
