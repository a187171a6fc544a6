/*
 * A property-change notifier whose events can be switched off and back on.
 */
using System.ComponentModel;

namespace TorriMex.Common.Utils
{
    public interface IDisableEvents : INotifyPropertyChanged
    {
        void EnableEvents();
        void DisableEvents();
    }
}
