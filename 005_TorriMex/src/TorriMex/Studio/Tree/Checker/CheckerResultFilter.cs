using System.Collections.Generic;
using System.Linq;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Tree.Checker
{
    /// <summary>
    /// What the checker pane's filter commands let into its list: each filter, while checked, the
    /// results of one level, the level Errors details for a result's code.
    /// </summary>
    public static class CheckerResultFilter
    {
        private static readonly Dictionary<StudioCommand, CheckerErrorLevel> filterLevels = new Dictionary<StudioCommand, CheckerErrorLevel>
        {
            { StudioCommand.CheckerPaneErrorsFilter, CheckerErrorLevel.Error },
            { StudioCommand.CheckerFilterWarnings, CheckerErrorLevel.Warning },
            { StudioCommand.CheckerFilterInfos, CheckerErrorLevel.Recomendation },
            { StudioCommand.CheckerFilterSkippedCode, CheckerErrorLevel.Unused }
        };

        /// <summary>
        /// True unless an unchecked filter holds back the error's level. A code that Errors does
        /// not list (the properties' own rules raise some) counts as an error.
        /// </summary>
        public static bool IsShown(ValidationError error, IEnumerable<StudioCommand> uncheckedFilters)
        {
            CheckerErrorLevel level;
            try
            {
                level = Errors.GetErrorDetails(error.ErrorCode).level;
            }
            catch (KeyNotFoundException)
            {
                level = CheckerErrorLevel.Error;
            }
            return !uncheckedFilters.Any(f => filterLevels[f] == level);
        }
    }
}
