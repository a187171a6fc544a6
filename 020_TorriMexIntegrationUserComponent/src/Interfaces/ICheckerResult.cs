using System.Collections.Generic;

namespace TorriMex.Integration.UserComponents.Interfaces
{
    /// <summary>
    /// Contains a list of chacker messages.
    /// </summary>
    public interface ICheckerResult
    {
        /// <summary>
        /// Gets a list of chacker messages as a result of the chacker operation.
        /// </summary>
        List<CheckerMessage> checkerMessages { get; }
    }
}
