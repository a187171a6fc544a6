using System;

namespace TorriMex.Studio.Designer
{
    /// <summary>
    /// Raised when a designer behavior (show order, tab order, blocking) is left.
    /// </summary>
    public delegate void ExitBehavior(object sender, EventArgs e);
}
