/*
 * Finds BP variable references written as getVarName(4,'guid',bp,flow) anywhere in an expression,
 * ignoring case and needing no surrounding tag. It returns one SeekResult per distinct guid, with
 * the parsed BP and flow numbers. SeekResultComparer compares guids only, so Distinct keeps the
 * ids of the first occurrence of each guid.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Torrimex.iBolt.Common.Interfaces;

namespace Torrimex.iBolt.Common.ExpressionVariablesSeekers
{
    #region Public Methods and Operators

    public class BpVariablesSeeker : IVariableSeeker
    {
        #region Constants

        /// <summary>
        ///   The pattern.
        /// </summary>
        private const string Pattern = @"getVarName\(4,\'(?<guid>[\{]?(\'?)[^\'][^,]+(\'?)|[\d\w-]+)[\}]?\',(?<bp>\d+),(?<flow>\d+)+\)";

        #endregion Constants

        #region Fields

        /// <summary>
        ///   the following variables hold the regular expression object we will use in the parse method
        /// </summary>
        private static readonly Regex Reg = new Regex(Pattern, RegexOptions.IgnoreCase);

        #endregion Fields

        #region Public Methods and Operators

        /// <summary>
        /// A null expression makes Regex.Matches throw ArgumentNullException, and an empty
        /// expression gives an empty list.
        /// </summary>
        public List<SeekResult> FindVariables(string expression)
        {
            var results = new List<SeekResult>();


            var variablesExpressionsFound = Reg.Matches(expression);

            foreach (Match variableMatch in variablesExpressionsFound)
            {
                var guidMatch = variableMatch.Groups["guid"];
                var bpMatch = variableMatch.Groups["bp"];
                var flowMatch = variableMatch.Groups["flow"];
                
                if (guidMatch != null && bpMatch != null && flowMatch != null)
                {
                    // Example: "getVarName(4,'ab12',3,9)" gives bp 3, flow 9 and guid "ab12",
                    // without the quotes. A bp or flow number beyond int range makes int.Parse
                    // throw.
                    results.Add(new SeekResult(int.Parse(bpMatch.Value), int.Parse(flowMatch.Value),
                                               guidMatch.Value));
                }
            }

            return results.Distinct(new SeekResultComparer()).ToList();
        }

        #endregion
    }

    #endregion Public Methods and Operators
}
