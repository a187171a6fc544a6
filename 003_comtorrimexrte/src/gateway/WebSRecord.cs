/*
 * Holds the columns of one Row or Where element as name-value pairs. It turns them into an
 * instance of the matching member type of a request object, setting one property per column.
 */
using System.Collections.Generic;
using System.Reflection.Emit;
using com.torrimex.util.Xml;
using System;
using com.torrimex.unipaas.util;


namespace com.torrimex.rte.gateway
{
  internal class WebSRecord
  {
    private List<WebSColumn> columnList;

    /// <summary>
    /// Expects the parser just past the opening Row or Where tag. Opening tags become columns and
    /// other closing tags are skipped; /Row or /Where ends the record with the parser moved past
    /// it. For example, &lt;Name&gt;A&lt;/Name&gt;&lt;Qty&gt;3&lt;/Qty&gt;&lt;/Row&gt; gives
    /// columns Name=A and Qty=3.
    /// </summary>
    internal void InitializeRecord(XmlParser parser)
    {
      columnList = new List<WebSColumn>();

      int columnIndex = -1;

      while (parser.getNextTag() != null)
      {
        String columnName = parser.getNextTag();
        if (columnName == "/Row" || columnName == "/Where")
        {
          parser.setCurrIndex2EndOfTag();
          return;
        }
        else if (!columnName.StartsWith("/"))
        {
          columnList.Add(new WebSColumn());
          columnIndex++;
          columnList[columnIndex].ColumnName = columnName;
          columnList[columnIndex].Value = parser.GetCurrentElementValue();
        }
        else
        {
          parser.setCurrIndex2EndOfTag();
        }
      }
    }    

    /// <summary>
    /// The object's type is that of the request's Where member when isWhere is set, else of its
    /// Record member. Columns without a matching property are ignored.
    /// </summary>
    internal object CreateRecordObject(object requestObject, bool isWhere)
    {
      Type recordType = null;
      object recordObject = null;

      recordType = ReflectionServices.GetType(ReflectionServices.GetMemeberInfo(requestObject.GetType(), (isWhere ? "Where" : "Record"), false));

      recordObject = ReflectionServices.CreateInstance(recordType, null, null);

      foreach (WebSColumn columnObject in columnList)
      {
        WebSRequestSerializer.SetRequestObjectMember(recordObject, recordType, columnObject.ColumnName, columnObject.Value, true);
      }
      return recordObject;
    }

    class WebSColumn
    {
      internal string ColumnName { get; set; }
      internal string Value { get; set; }
    }
  }
}
