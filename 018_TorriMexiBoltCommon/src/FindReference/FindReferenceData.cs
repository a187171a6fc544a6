/*
 * Carries the inputs of a find-reference search on top of SearchData: the identifier and its tag,
 * the reference kind, an object name, and the flow and BP ids.
 */
using System;
using TorriMex.iBolt.Search;

namespace Torrimex.iBolt.Common.FindReference
{
    public class FindReferenceData : SearchData
    {

        public FindReferenceData()
        {
        }

        /// <summary>
        /// Copy constructor that copies only the six properties declared here; nothing inherited
        /// from SearchData is taken from cloned.
        /// </summary>
        public FindReferenceData(FindReferenceData cloned)
        {
            this.Identifier = cloned.Identifier;
            this.IdentifierTag = cloned.IdentifierTag;
            this.Type = cloned.Type;
            this.ObjectName = cloned.ObjectName;
            this.FlowId = cloned.FlowId;
            this.BpId = cloned.BpId;
        }

        public string Identifier { get; set; }
        public string IdentifierTag { get; set; }
        public FindReferenceTypeEnum Type { get; set; }
        public string ObjectName { get; set; }
        public int FlowId { get; set; }
        public int BpId { get; set; }
    }
}
