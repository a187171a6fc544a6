/*
 * ToolbarCommand members alias StudioCommand user slots, so each one takes its numeric value from
 * the matching StudioCommand member.
 */
using TorriMex.Studio.Forms;
using System.Diagnostics.CodeAnalysis;

namespace ObneLio.HybridStudio
{
    [SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32", Justification = "Not really. The real value that DTE.Execute needs is actully the ToString method output.")]
    enum ToolbarCommand
    {
        ShowStandardToolbar = StudioCommand.User1,
        ShowLayoutToolbar = StudioCommand.User2,
    }
}
