/*
 * Builds the rich-text description shown beside a function in a pick list: the function's syntax
 * in bold, a blank line, then a localized note on where the function runs for the current kind of
 * task. The note comes from the function's Mask flags. Browser, rich-client and web-client tasks
 * each read their own set of flags, and the main program reads the set chosen by the handling-info
 * setting passed in. Update is called with the selected item and stores the result in Description.
 */
using System.Globalization;

using com.torrimex.util;

using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Project.InternalFunctions;

namespace TorriMex.Studio.Program.Expressions
{
    internal class FunctionDescriptionViewModel : DescriptionViewModel
    {
        private Task task;
        /// <summary>
        /// Only consulted when the task is the main program, to pick which client kind's flags the
        /// note describes.
        /// </summary>
        private StudioEnvironment.HandlingInfo showHandlingInfo;

        public FunctionDescriptionViewModel(Task task, StudioEnvironment.HandlingInfo showHandlingInfo)
        {
            this.task = task;
            this.showHandlingInfo = showHandlingInfo;
        }

        /// <summary>
        /// Computed once for the type from the culture current at that moment; \fs17 sets an
        /// 8.5-point font because RTF sizes are in half-points, and Update appends the closing
        /// brace.
        /// </summary>
        private static readonly string rtfHeader = @"{\rtf1" + string.Format(@"\ansicpg{0}", CultureInfo.CurrentCulture.TextInfo.ANSICodePage) + @"\deff0\viewkind4\uc1\pard\f0\fs17";

        public override void Update(object item)
        {
            // No selection clears the description instead of building RTF.
            if (item == null)
            {
                Description = string.Empty;
                return;
            }

            Function function = (Function)item;

            // For double-byte languages both text parts pass through EscapeDoubleByteCharacters
            // before being embedded, while the RTF control words are added unchanged.
            if (Common.Utils.CommonEnvironment.IsDBCSLanguage)
            {
                Description = rtfHeader + @" \b " + EscapeDoubleByteCharacters(function.Syntax) + @" \b0 \par\par " + EscapeDoubleByteCharacters(ExecutionInfoString(function)) + @"}";
            }
            else
            {
                Description = rtfHeader + @" \b " + function.Syntax + @" \b0 \par\par " + ExecutionInfoString(function) + @"}";
            }
        }

        private string ExecutionInfoString(Function function)
        {
            string retVal = "";

            // The first matching task kind wins, and within each block the first matching flag
            // wins: a rich-client task whose mask has both SCRC and CMRC shows Client_s. A main
            // program whose setting matches none of the three kinds returns an empty string.
            if (task.IsTaskBrowser ||
                (task.IsMainProgram && showHandlingInfo == StudioEnvironment.HandlingInfo.ShowBC))
            {
                if (function.Mask.HasFlag(ItemMasks.NB))
                {
                    retVal = Resources.NotSupported_s;
                }
                else if (function.Mask.HasFlag(ItemMasks.SC))
                {
                    retVal = Resources.Client_s;
                }
                else if (function.Mask.HasFlag(ItemMasks.SS))
                {
                    retVal = Resources.Server_s;
                }
                else
                {
                    // No flag from this set yields the ClientAndServer_s text.
                    retVal = Resources.ClientAndServer_s;
                }
            }
            else if (task.IsTaskRichClient ||
                (task.IsMainProgram && showHandlingInfo == StudioEnvironment.HandlingInfo.ShowRC))
            {
                if (function.Mask.HasFlag(ItemMasks.NRC))
                {
                    retVal = Resources.NotSupported_s;
                }
                else if (function.Mask.HasFlag(ItemMasks.SCRC))
                {
                    retVal = Resources.Client_s;
                }
                else if (function.Mask.HasFlag(ItemMasks.SSRC))
                {
                    retVal = Resources.Server_s;
                }
                else if (function.Mask.HasFlag(ItemMasks.CMRC))
                {
                    retVal = Resources.Mix_s;
                }
                else if (function.Mask.HasFlag(ItemMasks.URC))
                {
                    retVal = Resources.Unknown_s;
                }
                else
                {
                    retVal = Resources.ClientAndServer_s;
                }
            }
            else if (task.IsTaskWebClient ||
                (task.IsMainProgram && showHandlingInfo == StudioEnvironment.HandlingInfo.ShowWebC))
            {
                if (function.Mask.HasFlag(ItemMasks.NWC))
                {
                    retVal = Resources.NotSupported_s;
                }
                else if (function.Mask.HasFlag(ItemMasks.SCWC))
                {
                    retVal = Resources.Client_s;
                }
                else if (function.Mask.HasFlag(ItemMasks.SSWC))
                {
                    retVal = Resources.Server_s;
                }
                else if (function.Mask.HasFlag(ItemMasks.CMWC))
                {
                    retVal = Resources.Mix_s;
                }
                else if (function.Mask.HasFlag(ItemMasks.UWC))
                {
                    retVal = Resources.Unknown_s;
                }
                else
                {
                    retVal = Resources.ClientAndServer_s;
                }
            }

            return retVal;
        }
    }
}
