/*
 * Dialog window exposing screen fields keyed by int.
 */
using System.Collections.Generic;

namespace TorriMex.Studio.Navigation
{
    public interface INavigationDialogWindow
    {
        Dictionary<int, string> ScreenFields { get; }
    }
}
