/*
 * Declares numeric identifiers: a set of internal error message ids and the MgAction action codes.
 * Each action code has an explicit value, and some codes carry a MappedStudioCommand attribute
 * that pairs them with a StudioCommand; codes without the attribute have no such pairing here.
 */
using TorriMex.Studio.Program;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Validation;

using System.Windows.Controls;
using System.Windows;
using TorriMex.Common;
using TorriMex.Common.Forms;

namespace ObneLio.HybridStudio.Bridge
{
    internal enum HybridErrorMsgId
    {
        None,
        CanotParkRow
    }

    public enum MgAction
    {
        /// <summary>
        /// Zero is the default value, so an uninitialized MgAction reads as Unknown.
        /// </summary>
        Unknown = 0x0,
        ACT_EXIT = 14,
        [MappedStudioCommand(StudioCommand.ShowTaskProperties)]
        ACT_FE_EXPS = 108,
        [MappedStudioCommand(StudioCommand.ContinueTask)]
        ACT_FE_CHECK = 115,
        [MappedStudioCommand(StudioCommand.PreviewTable)]
        ACT_TBL_NXT_ERR = 405,
        [MappedStudioCommand(StudioCommand.RunTask)]
        ACT_FE_EXEC = 116,
        [MappedStudioCommand(StudioCommand.ChangeAutoPatternsActive)]
        ACT_TOGGLE_TOOLKIT = 25,
        /// <summary>
        /// User action values follow 218 + n; for example, ACT_USER_ACT_18 is 218 + 18 = 236.
        /// </summary>
        ACT_USER_ACT_1 = 219,
        ACT_USER_ACT_18=236,
        ACT_USER_ACT_19=237,
        ACT_USER_ACT_20=238,
        ACT_USER_ACT_22=240,
        [MappedStudioCommand(StudioCommand.ViewModel)]
        ACT_FEO_MODELS=299,
        [MappedStudioCommand(StudioCommand.ViewFiles)]
        ACT_FEO_FILES=88,
        [MappedStudioCommand(StudioCommand.ViewPrograms)]
        ACT_FEO_PROGS = 89,
        [MappedStudioCommand(StudioCommand.ViewHelp)]
        ACT_FEO_HELP = 90,
        [MappedStudioCommand(StudioCommand.ViewFEOEntry)]
        ACT_FEO_RIGHTS = 161,
        [MappedStudioCommand(StudioCommand.ViewMenu)]
        ACT_FEO_MENU = 86,
        [MappedStudioCommand(StudioCommand.ViewFEOComponents)]
        ACT_FEO_COMPONENTS = 297,
        ACT_GOTO_BRKTAB = 322,
    }
}
