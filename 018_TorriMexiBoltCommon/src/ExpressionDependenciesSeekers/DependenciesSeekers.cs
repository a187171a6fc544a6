/*
 * Scans expression text for reference tags set between two copies of a fixed marker and turns each
 * recognized tag into a DependendiesSeekerResult. The FindDependencies overloads return an empty
 * list for null or empty input; otherwise they pass the caller's BP and flow ids to Parse. Parse
 * runs the shared compiled regex and maps each match's function name, plus the kind digit for
 * getVarName, to a RepositoryType. For variables it fills in zero BP and flow ids, then builds the
 * result through GetNewResult. Tags with unknown functions or failing parses are skipped, and
 * failures are logged, so one bad tag does not stop the rest. GetFlowIdentifier uses the same
 * regex but reads only the first tag.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Torrimex.iBolt.Common.ExpressionDependenciesSeekers
{
    using System;
    using Torrimex.iBolt.Common;

    using Torrimex.iBolt.Common.Interfaces;
    using Torrimex.iBolt.Common.Logger;

    /// <summary>
    ///   The dependencies seekers replacers.
    /// </summary>
    public class DependenciesReplacers
    {
    }

    /// <summary>
    ///   The dependencies seeker.
    /// </summary>
    public class DependenciesSeekers : IDependenciesSeeker
    {
        #region Constants

        /// <summary>
        ///   The ref tag pattern.
        /// </summary>
        private const string RefTagPattern = @"\<\#\!\%\@\$\>";

        /// <summary>
        ///   The pattern.
        /// </summary>
        private const string Pattern = @"\<\#\!\%\@\$\>(?<func>get[^\(]+)\((" +
                                      @"((?<repo>\d),)?" + // Repository type number (not always)
                                      @"(?<guid>(\'?)[^\'][^,]+?(\'?)|[\d\w-]+)" + // Variable guid or node path within a bridge
                                      @"(" +
                                      // B.P Variables
                                      // the following if for a Flow/B.P/Ctx/Glb variable: all this parameters are needed
                                      // and the guid for the above grouping must be a group guid which is not in quotes 
                                      @"(,(?<bp>\d+),(?<flow>\d+))?" +
                                      @"))" +
                                      @"\)" +
                                      RefTagPattern;

        #endregion Constants

        #region Fields

        /// <summary>
        ///   the following variables hold the regular expression object we will use in the parse method
        /// </summary>
        private readonly Regex referenceExpression = new Regex(Pattern,
                                                               RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture |
                                                               RegexOptions.Compiled);

        /// <summary>
        /// These are the four variable kinds. Only these read the bp and flow groups and get the id
        /// defaulting in Parse; every other kind is built from the guid alone.
        /// </summary>
        private List<RepositoryType> variableKindRepositories = new List<RepositoryType>() { RepositoryType.ContextVariable, RepositoryType.GlobalVariable, RepositoryType.BPVariable, RepositoryType.FlowVariable };

        #endregion Fields

        #region Public Methods and Operators

        /// <summary>
        /// Finds the dependencies.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <returns></returns>
        public List<DependendiesSeekerResult> FindDependencies(string expression)
        {
            // The one-argument overload passes 0 for both ids, so a variable tag written with bp
            // or flow 0 keeps 0.
            if (string.IsNullOrEmpty(expression))
            {
                return new List<DependendiesSeekerResult>();
            }

            return Parse(expression, 0, 0);
        }

        /// <summary>
        /// Finds the dependencies.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <param name="bpID">The bp id.</param>
        /// <returns></returns>
        public List<DependendiesSeekerResult> FindDependencies(string expression, int bpID)
        {
            if (string.IsNullOrEmpty(expression))
            {
                return new List<DependendiesSeekerResult>();
            }

            return Parse(expression, bpID, 0);
        }

        /// <summary>
        /// Finds the dependencies.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <param name="bpID">The bp id.</param>
        /// <param name="flowID">The flow Id.</param>
        /// <returns></returns>
        public List<DependendiesSeekerResult> FindDependencies(string expression, int bpID, int flowID)
        {
            if (string.IsNullOrEmpty(expression))
            {
                return new List<DependendiesSeekerResult>();
            }

            return Parse(expression, bpID, flowID);
        }

        /// <summary>
        /// Only the first tag in the expression is examined. If that tag is not a getFlowName call,
        /// the result is 0 even when a later tag is one.
        /// </summary>
        public int GetFlowIdentifier(string expression)
        {
            if (string.IsNullOrEmpty(expression))
            {
                return 0;
            }

            var flowIdentifierExpresionsFound = referenceExpression.Matches(expression);

            if (flowIdentifierExpresionsFound == null || flowIdentifierExpresionsFound.Count == 0)
            {
                return 0;
            }

            var flowIdentifierMatch = flowIdentifierExpresionsFound[0];

            var flowIdentifierFuncGroup = flowIdentifierMatch.Groups["func"];
            var flowIdentifierGUIDGroup = flowIdentifierMatch.Groups["guid"];

            if (flowIdentifierFuncGroup != null && flowIdentifierGUIDGroup != null)
            {
                
                // The function name is compared in lower case because the regex ignores case.
                // Example: "<#!%@$>getFlowName(12)<#!%@$>" captures guid "12" and returns 12. A
                // non-numeric guid leaves TryParse at 0, so the method returns 0.
                if (flowIdentifierFuncGroup.Value.ToLower() == "getflowname")
                {
                    int flowIdentifier = 0;
                    int.TryParse(flowIdentifierGUIDGroup.Value, out flowIdentifier);
                    return flowIdentifier;
                }
            }

            return 0;
        }



        #endregion
 
        #region Methods

        private List<DependendiesSeekerResult> Parse(string expressionString, int bpId, int flowID)
        {
            var dependenciesResultList = new List<DependendiesSeekerResult>();
            // Each match is handled on its own: continue moves straight to the next tag, and
            // nothing found earlier is lost.
            var expressionMatches = referenceExpression.Matches(expressionString);
            foreach (Match expressionTag in expressionMatches)
            {
                var repositoryTagFunctionGroup = expressionTag.Groups["func"];
                var varRepositoryKindGroup = expressionTag.Groups["repo"];
                var guidGroup = expressionTag.Groups["guid"];
                // When the optional ",bp,flow" part is absent, these groups exist with an empty
                // Value. int.Parse below then throws, and the catch logs the tag and skips it.
                var bpGroup = expressionTag.Groups["bp"];
                var flowGroup = expressionTag.Groups["flow"];

                if (repositoryTagFunctionGroup != null && guidGroup != null)
                {
                    var repositoryType = RepositoryType.None;
                    int bpID = 0, flowId = 0;
                    var guid = guidGroup != null ? guidGroup.Value : string.Empty;

                    DependendiesSeekerResult newResult = null;
                    try
                    {
                        repositoryType = GetRepositoryTypeFromRegularExpGroup(repositoryTagFunctionGroup, varRepositoryKindGroup);
                        if (repositoryType == RepositoryType.None)
                        {
                            // Functions the switch does not know, such as getFlowName, return None
                            // and are skipped here.
                            continue;
                        }

                        if (variableKindRepositories.Contains(repositoryType))
                        {
                            if (bpGroup == null || flowGroup == null)
                            {
                                continue;
                            }

                            // Only variable guids lose their surrounding quotes. For the other
                            // kinds the guid keeps any quotes it was written with.
                            guid = guid.Trim('\'');
                            bpID = int.Parse(bpGroup.Value);
                            flowId = int.Parse(flowGroup.Value);
                            // A zero id is replaced by the caller's id, but only for some kinds.
                            // Example with bpId 7 and flowID 3: "getVarName(1,'abc-1',0,0)" yields
                            // FlowVariable "abc-1" with bp 7 and flow 3. "getVarName(2,'x',0,0)"
                            // stays a ContextVariable with bp 0.
                            if (bpID == 0)
                            {
                                if (repositoryType == RepositoryType.BPVariable || repositoryType == RepositoryType.FlowVariable)
                                    bpID = bpId;
                            }
                            if (flowId == 0 && repositoryType == RepositoryType.FlowVariable)
                            {
                                flowId = flowID;
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // The tag is logged twice, once with the whole expression and once with
                        // the exception message. Only this tag is skipped.
                        iBLog.AddToLogger(ex, "DependenciesSeekers - Parsing of expression '" + expressionString + "' failed.");
                        iBLog.AddToLogger(ex, "DependenciesSeekers - Error: " + ex.Message);
                        continue;
                    }

                    newResult = GetNewResult(repositoryType, guid, bpID, flowId);

                    if (newResult != null)
                    {
                        dependenciesResultList.Add(newResult);
                    }
                }
            }

            return dependenciesResultList;
        }

        /// <summary>
        /// A missing "repo" group, which has an empty Value, or a digit outside 1 to 4 throws.
        /// Parse catches that exception, logs it and skips the tag.
        /// </summary>
        private RepositoryType GetRepositoryTypeFromRegularExpGroup(Group repositoryTagFunctionGroup, Group varRepositoryKindGroup)
        {
            if (repositoryTagFunctionGroup == null)
            {
                return RepositoryType.None;
            }

            switch (repositoryTagFunctionGroup.Value.ToLower())
            {
                case "getvarname":
                    if (varRepositoryKindGroup == null)
                    {
                        return RepositoryType.None;
                    }

                    // The digit picks the variable kind: 1 is FlowVariable, 2 ContextVariable, 3
                    // GlobalVariable and 4 BPVariable.
                    switch (varRepositoryKindGroup.Value.Trim())
                    {
                        case "1":
                            return RepositoryType.FlowVariable;
                        case "2":
                            return RepositoryType.ContextVariable;
                        case "3":
                            return RepositoryType.GlobalVariable;
                        case "4":
                            return RepositoryType.BPVariable;

                        default:
                            throw new Exception("Illegal Variable Tag - does not contain a Variable Kind.");
                    }

                case "getconvertername":
                    return RepositoryType.Converter;

                case "getodsname":
                    return RepositoryType.ODS;

                case "getpssname":
                    return RepositoryType.PSS;

                case "getudsname":
                    return RepositoryType.UDS;

                default:
                    return RepositoryType.None;
            }
        }

        /// <summary>
        /// Chooses the constructor by kind. ODS, UDS, PSS, Converter, GlobalVariable and
        /// ContextVariable keep only the guid. BPVariable adds bpID, and FlowVariable adds both
        /// ids. Any other kind, None included, yields null, which Parse does not add.
        /// </summary>
        public DependendiesSeekerResult GetNewResult(RepositoryType repositoryType, string guid, int bpID, int flowID)
        {
            DependendiesSeekerResult result = null;
            switch (repositoryType)
            {
                case RepositoryType.ODS:
                case RepositoryType.UDS:
                case RepositoryType.PSS:
                case RepositoryType.Converter:
                case RepositoryType.GlobalVariable:
                case RepositoryType.ContextVariable:
                    result = new DependendiesSeekerResult(repositoryType, guid);
                    break;
                case RepositoryType.BPVariable:
                    result = new DependendiesSeekerResult(repositoryType, guid, bpID);
                    break;
                case RepositoryType.FlowVariable:
                    result = new DependendiesSeekerResult(repositoryType, guid, bpID, flowID);
                    break;
            }

            return result;
        }

        #endregion
    }
}
