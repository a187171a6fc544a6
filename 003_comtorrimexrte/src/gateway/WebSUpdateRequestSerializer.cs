/*
 * Parses an update request's Row and Where records and sets them on the request object built by
 * the base class, which already holds Database and Datasource.
 */
using com.torrimex.util.Xml;
using System;
using com.torrimex.unipaas.util;


namespace com.torrimex.rte.gateway
{
  internal class WebSUpdateRequestSerializer : WebSRequestSerializer
  {

    WebSRecord record;
    WebSRecord whereRecord;

    internal WebSUpdateRequestSerializer(Type classTypeParam)
      : base(classTypeParam)
    {
      
    }

    /// <summary>
    /// Returns false at /Update or at end of input, which ends the base Deserialize loop. Row and
    /// Where are each read into a new record, replacing any earlier one.
    /// </summary>
    internal override bool InitInnerObjects(XmlParser parser, String foundTagName)
    {
      if (foundTagName == null || foundTagName.StartsWith("/Update"))
        return false;

      switch (foundTagName)
      {
        case "Row":
          record = new WebSRecord();
          parser.setCurrIndex2EndOfTag();
          record.InitializeRecord(parser);
          break;
        case "Where":
          whereRecord = new WebSRecord();
          parser.setCurrIndex2EndOfTag();
          whereRecord.InitializeRecord(parser);
          break;
        default:
          parser.setCurrIndex(parser.getXMLdata().IndexOf(XMLConstants.CLOSING_ANGLE_BRACKET, 
                                                           parser.getCurrIndex()) + 1);
          break;
      }
      return true;
    }

    /// <summary>
    /// Both Row and Where must have appeared, since both records are used here. The Row record's
    /// type comes from the request's Record member but is stored into its Row field.
    /// </summary>
    internal override object CreateRequestObject()
    {
      object requestObject = null;
      
      // Create the request object.
      requestObject = base.CreateRequestObject();

      object recordObject = record.CreateRecordObject(requestObject, false);
      WebSRequestSerializer.SetRequestObjectMember(requestObject, requestObject.GetType(), "Row", recordObject, false);

      recordObject = whereRecord.CreateRecordObject(requestObject, true);
      WebSRequestSerializer.SetRequestObjectMember(requestObject, requestObject.GetType(), "Where", recordObject, false);

      return requestObject;
    }
  }
}
