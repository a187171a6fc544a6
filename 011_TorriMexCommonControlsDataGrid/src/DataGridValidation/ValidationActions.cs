using System;
using System.Diagnostics.CodeAnalysis;

namespace TorriMex.Common.Controls.DataGrid.DataGridValidation
{
    /// <summary>
    /// This enum represents different action that are done according to validation result.
    /// </summary>
    [Flags]
    public enum ValidationActions
    {
        /// <summary>
        /// Flags: ShowIndication | Block gives 3, which shows the indication and also blocks; None
        /// (0) does neither.
        /// </summary>
        None = 0, ShowIndication = 1, Block = 2,

        /// <summary>
        /// The value may be committed anyway.
        /// </summary>
        Commit = 4,

        /// <summary>
        /// The value may be reverted to the one before the edit.
        /// </summary>
        Revert = 8,

        /// <summary>
        /// The change is refused.
        /// </summary>
        RejectChange = 16
    }
}
