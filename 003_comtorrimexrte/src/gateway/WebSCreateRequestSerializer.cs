/*
 * Builds a web-service Create request from parsed XML. InitInnerObjects stores the Row record, and
 * CreateRequestObject then puts that record into the request object's Row member by reflection.
 */
using System;
using com.torrimex.unipaas.util;
using com.torrimex.util.Xml;


namespace com.torrimex.rte.gateway
{
    internal class WebSCreateRequestSerializer : WebSRequestSerializer
    {
		WebSRecord record;

        internal WebSCreateRequestSerializer(Type classTypeParam) : base(classTypeParam)
        {
        }

        internal override bool InitInnerObjects(XmlParser parser, string foundTagName)
        {
            // Returns false at the end of input or at the closing Create tag, and true after
            // handling any other tag.
            if (foundTagName == null || foundTagName.StartsWith("/Create"))
                return false;

            switch (foundTagName)
            {
				case "Row":
					record = new WebSRecord();
					parser.setCurrIndex2EndOfTag();
					record.InitializeRecord(parser);           
					break;
				default:
					// Unknown tags are skipped by moving just past the next '>'.
					parser.setCurrIndex(parser.getXMLdata().IndexOf(">", parser.getCurrIndex()) + 1);
					break;
			}  
            return true;
        }

        internal override object CreateRequestObject()
        {
            object requestObject = null;
            requestObject = base.CreateRequestObject();

			// Relies on a Row tag having been parsed first; with no Row, record is null here.
			object rowObject =  record.CreateRecordObject(requestObject, false);
			SetRequestObjectMember(requestObject, requestObject.GetType(), "Row", rowObject, false);

            return requestObject;
        }
    }
}
