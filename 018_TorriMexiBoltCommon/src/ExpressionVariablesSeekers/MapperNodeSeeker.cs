/*
 * Extracts node paths from getNodeName(...) calls set between two copies of a fixed marker. The \1
 * backreference requires the closing marker to be the same text as the opening one. The lazy .*?
 * ends at the first ")" that is followed by the marker. Because "." does not match a newline, a
 * path cannot span lines. Example: "<#!%@$>getNodeName(a/b)<#!%@$>" gives "a/b".
 */
namespace Torrimex.iBolt.Common.ExpressionVariablesSeekers
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Torrimex.iBolt.Common.Interfaces;

    #endregion

    #region Public Methods and Operators

    public class MapperNodeSeeker : IMapperNodeSeeker
    {
        #region Constants

        /// <summary>
        ///   The pattern.
        /// </summary>
        private const string Pattern = @"(<#!%@\$>)getNodeName\((?<NodePath>.*?)\)\1";

        #endregion Constants

        #region Fields

        /// <summary>
        ///   the following variables hold the regular expression object we will use in the parse method
        /// </summary>
        private static readonly Regex Reg = new Regex(Pattern, RegexOptions.IgnoreCase);

        #endregion Fields

        #region Public Methods and Operators

        public List<SeekResult> FindMapperNodes(string expression)
        {
            var results = new List<SeekResult>();

            if (string.IsNullOrEmpty(expression))
            {
                return results;
            }

            var pathExpressionsFound = Reg.Matches(expression);

            foreach (Match nodePathMatch in pathExpressionsFound)
            {
                var pathMatch = nodePathMatch.Groups["NodePath"];
                if (pathMatch != null)
                {
                    results.Add(new SeekResult(pathMatch.Value));
                }
            }

            // These results have a null VariableGUID and are hashed by NodePath. A repeated path
            // gets the same hash, the comparer then counts it as equal, and it is dropped.
            return results.Distinct(new SeekResultComparer()).ToList();
        }

        #endregion
    }
}

#endregion Public Methods and Operators
