/*
 * Finds flow variable references written as getVarName(1,'guid',bp,flow) anywhere in an
 * expression, ignoring case. The kind digit must be 1, so tags for other variable kinds are not
 * matched. It returns one SeekResult per distinct guid, holding the parsed BP and flow numbers.
 * SeekResultComparer compares guids only, so Distinct keeps the ids of the first occurrence of
 * each guid.
 */
namespace Torrimex.iBolt.Common.ExpressionVariablesSeekers
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Torrimex.iBolt.Common.Interfaces;
    using Torrimex.iBolt.Common.Logger;

    #endregion

    #region Public Methods and Operators

    public class FlowVariablesSeeker : IVariableSeeker
    {
        #region Constants

        /// <summary>
        ///   The pattern.
        /// </summary>
        private const string Pattern = @"getVarName\(1,\'(?<guid>[\{]?(\'?)[^\'][^,]+(\'?)|[\d\w-]+)[\}]?\',(?<bp>\d+),(?<flow>\d+)+\)";

        #endregion Constants

        #region Fields

        /// <summary>
        ///   the following variables hold the regular expression object we will use in the parse method
        /// </summary>
        private static readonly Regex Reg = new Regex(Pattern, RegexOptions.IgnoreCase);

        #endregion Fields

        #region Public Methods and Operators

        public List<SeekResult> FindVariables(string expression)
        {
            var results = new List<SeekResult>();

            // Null or empty input returns the empty list before the regex runs.
            if (string.IsNullOrEmpty(expression))
            {
                return results;
            }

            var variablesExpressionsFound = Reg.Matches(expression);

            foreach (Match variableMatch in variablesExpressionsFound)
            {
                var guidMatch = variableMatch.Groups["guid"];
                var bpMatch = variableMatch.Groups["bp"];
                var flowMatch = variableMatch.Groups["flow"];


                if (guidMatch != null && bpMatch != null && flowMatch != null)
                {
                    // Example: "getVarName(1,'ab12',0,0)" gives guid "ab12" with bp 0 and flow 0.
                    // SeekResult.Update can later fill those zero ids. A number beyond int range
                    // makes int.Parse throw.
                    results.Add(new SeekResult(int.Parse(bpMatch.Value), int.Parse(flowMatch.Value), guidMatch.Value));
                }
            }

            return results.Distinct(new SeekResultComparer()).ToList();
        }

        #endregion
    }

    #endregion Public Methods and Operators
}
