/*
 * Builds the tag strings that stand for referenced flows, variables, PSS, ODS, UDS and converters.
 * Variable tags need a numeric kind code from GetNumRepresentVariableType, and only the four
 * variable kinds have one. Flow and variable tags are wrapped in EXPRESSION_TAG on both sides,
 * while the PSS, ODS, UDS and converter tags are bare call text.
 */
namespace Torrimex.iBolt.Common.FindReference
{
    public static class FindReferenceTagBuilder
    {
        public const string EXPRESSION_TAG = "<#!%@$>";
        public const string GET_VARIABLE_NAME = "getVarName";
        public const string GET_ODS_NAME = "getODSName";
        public const string GET_UDS_NAME = "getUDSName";
        public const string GET_PSS_NAME = "getPSSName";
        public const string GET_CONVERTER_NAME = "getConverterName";
        public const string GET_FLOW_NAME = "getFlowName";

        public static string GetFlowTag(int flowId)
        {
            var strFlowId = string.Format("{0}", flowId);
            return EXPRESSION_TAG + GET_FLOW_NAME + "(" + strFlowId + ")" + EXPRESSION_TAG;
        }

        /// <summary>
        /// Returns an empty string for any kind without a code. The tag lists kind, guid, BP id,
        /// then flow id, which is the reverse of the parameter order. For example, ContextVariable
        /// with guid abc, flowId 5 and BPId 7 gives getVarName(2,'abc',7,5) between two
        /// EXPRESSION_TAG markers.
        /// </summary>
        public static string GetVariableTag(FindReferenceTypeEnum findRefType, string varGuid, int flowId = 0, int BPId=0)
        {
            var numVariableType = GetNumRepresentVariableType(findRefType);
            if (numVariableType < 0)
            {
                return string.Empty;
            }

            var strVarType = string.Format("{0}", numVariableType);
            var strFlowId = string.Format("{0}", flowId);
            var strBPId = string.Format("{0}", BPId);

            return EXPRESSION_TAG + GET_VARIABLE_NAME + "(" + strVarType + ",'" + varGuid
                + "'," + strBPId + "," + strFlowId + ")" + EXPRESSION_TAG;
        }

        /// <summary>
        /// Unlike the flow and variable tags, this builder and the next three add no EXPRESSION_TAG
        /// delimiters and no quotes around the guid.
        /// </summary>
        public static string GetPSSTag(string pssGuid)
        {
            return GET_PSS_NAME + "(" + pssGuid + ")";
        }

        public static string GetODSTag(string odsGuid)
        {
            return GET_ODS_NAME + "(" + odsGuid + ")";
        }

        public static string GetUDSTag(string udsGuid)
        {
            return GET_UDS_NAME + "(" + udsGuid + ")";
        }
        
        public static string GetDataConverterTag(string converterGuid)
        {
            return GET_CONVERTER_NAME + "(" + converterGuid + ")";
        }

        /// <summary>
        /// Codes 1 to 4 are written into variable tags; -1 marks a non-variable kind and makes
        /// GetVariableTag return an empty string.
        /// </summary>
        public static int GetNumRepresentVariableType(FindReferenceTypeEnum findRefType)
        {
            switch (findRefType)
            {
                case FindReferenceTypeEnum.FlowVariable:
                    return 1; 

                case FindReferenceTypeEnum.ContextVariable:
                    return 2;

                case FindReferenceTypeEnum.GlobalVariable:
                    return 3;

                case FindReferenceTypeEnum.BPVariables:
                    return 4;

                default:
                    return -1;
            }
        }

        /// <summary>
        /// True for exactly the four kinds that GetNumRepresentVariableType maps to a code, so the
        /// two switches must be kept in step.
        /// </summary>
        public static bool IsfindRefDataTypeVariable(FindReferenceTypeEnum findRefType)
        {
            bool res = false;
            switch (findRefType)
            {
                case FindReferenceTypeEnum.FlowVariable:
                case FindReferenceTypeEnum.ContextVariable:
                case FindReferenceTypeEnum.GlobalVariable:                    
                case FindReferenceTypeEnum.BPVariables:
                    res = true;
                    break;
            }
            return res;
        }
    }
}
