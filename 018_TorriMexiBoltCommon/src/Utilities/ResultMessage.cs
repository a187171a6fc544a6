/*
 * Pairs a message text with a MessageCode; both are settable and neither is checked.
 */
using System.Diagnostics.CodeAnalysis;
using Torrimex.iBolt.Common;

namespace Torrimex.iBolt.Common.Utilities
{
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public class ResultMessage
    {
        public string MessageText { get; set; }
        public MessageCode Code { get; set; }
    }
}
