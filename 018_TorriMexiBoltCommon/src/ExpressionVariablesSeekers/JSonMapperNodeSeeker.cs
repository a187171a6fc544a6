namespace Torrimex.iBolt.Common.ExpressionVariablesSeekers
{
    using Torrimex.iBolt.Common.Interfaces;

    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    #region Public Methods and Operators

    /// <summary>
    /// The json map node seeker.
    /// </summary>
    public class JSonMapperNodeSeeker : IMapperNodeSeeker
    {
        /// <summary>
        ///   The pattern.
        /// </summary>
        private const string Pattern = @"(<#!%@\$>)getJsonNodeName\((?<NodePath>.*?)\)\1";

        /// <summary>
        ///   the following variables hold the regular expression object we will use in the parse method
        /// </summary>
        private static readonly Regex Reg = new Regex(Pattern, RegexOptions.IgnoreCase); 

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

            // The comparer hashes by NodePath but compares by VariableGUID, which is null for
            // every node result here, so all node paths count as equal and only the first
            // survives.
            return results.Distinct(new SeekResultComparer()).ToList();
        }
    }
    #endregion
}
