/*
 * Builds a web-service Delete request from parsed XML. The Where element is read into a record,
 * which CreateRequestObject sets as the request's Where member by reflection.
 */
using System;
using com.torrimex.unipaas.util;
using com.torrimex.util.Xml;

namespace com.torrimex.rte.gateway
{
    internal class WebSDeleteRequestSerializer : WebSRequestSerializer
    {
		WebSRecord whereRecord;    
        
		internal WebSDeleteRequestSerializer(Type classTypeParam) : base(classTypeParam)
        {
        }

        internal override bool InitInnerObjects(XmlParser parser, string foundTagName)
        {
            // Returns false at the end of input or at the closing Delete tag, and true after
            // handling any other tag.
            if (foundTagName == null || foundTagName.StartsWith("/Delete"))
                return false;

            switch (foundTagName)
            {
				case "Where":
					whereRecord = new WebSRecord();
					parser.setCurrIndex2EndOfTag();
					whereRecord.InitializeRecord(parser);
					break;

				default:
					// Any tag other than Where is skipped by moving just past the next '>'.
					parser.setCurrIndex(parser.getXMLdata().IndexOf(">", parser.getCurrIndex()) + 1);
					break;
			}
            return true;
        }

      

		internal override object CreateRequestObject()
        {
            object requestObject = null;

            requestObject = base.CreateRequestObject();

			// Needs a Where tag to have been parsed first. Unlike Create's Row, the record object
			// is built with true as its flag.
			object whereObject = whereRecord.CreateRecordObject(requestObject, true);
			SetRequestObjectMember(requestObject, requestObject.GetType(), "Where", whereObject, false);
			
            return requestObject;
        }
    }
}
