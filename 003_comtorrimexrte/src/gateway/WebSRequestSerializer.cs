/*
 * Base for turning one request element into an instance of ClassType. Deserialize first reads the
 * Database and Datasource values. It then passes each peeked tag to InitInnerObjects until that
 * returns false, and finally CreateRequestObject builds the object. Subclasses override those two
 * hooks to collect and set their own members, using the static helpers to set members and create
 * typed lists by reflection.
 */
using System;
using com.torrimex.util.Xml;
using System.Collections.Generic;
using Microsoft.SqlServer.Server;
using System.Reflection;
using com.torrimex.unipaas.util;


namespace com.torrimex.rte.gateway
{
  internal class WebSRequestSerializer
  {
    internal Type ClassType { get; set; }
    internal string DatabaseName { get; set; }
    internal string DatasourceName { get; set; }

    internal WebSRequestSerializer(Type classTypeParam)
    {
      ClassType = classTypeParam;
    }

    internal virtual bool InitInnerObjects(XmlParser parser, String foundTagName)
    {
      return true;
    }

    internal virtual object CreateRequestObject()
    {
      object requestObject = ReflectionServices.CreateInstance(this.ClassType, null, null);
      
      // Set the values of the database and datasource member of the request.
      WebSRequestSerializer.SetRequestObjectMember(requestObject, this.ClassType, "Database", this.DatabaseName, false);
      WebSRequestSerializer.SetRequestObjectMember(requestObject, this.ClassType, "Datasource", this.DatasourceName, false);
      return requestObject;
    }

    /// <summary>
    /// A subclass ends the loop by returning false from InitInnerObjects.
    /// </summary>
    public virtual object Deserialize(XmlParser parser)
    {
      this.InitDatabaseAndDatasource(parser);

      while (this.InitInnerObjects(parser, parser.getNextTag()) == true);
      return CreateRequestObject();
    }

    /// <summary>
    /// Reading stops right after Datasource, so a Database tag placed after it is not read and
    /// DatabaseName stays null. Other tags are skipped past their next '&gt;'.
    /// </summary>
    internal void InitDatabaseAndDatasource(XmlParser parser)
    {
      string tagName;

      while ((tagName = parser.getNextTag()) != null)
      {
        switch (tagName)
        {   
          case "Database":
            this.DatabaseName = parser.GetCurrentElementValue();
            break;
          case "Datasource":
            this.DatasourceName = parser.GetCurrentElementValue();
            return;
          default:
            parser.setCurrIndex(parser.getXMLdata().IndexOf(XMLConstants
                                                             .CLOSING_ANGLE_BRACKET, parser.
                                                               getCurrIndex()) + 1);
            break;
        }
      }
    }

    /// <summary>
    /// With isProperty set only properties are written, otherwise only fields. A member that is
    /// missing, or of the other kind, is ignored without error.
    /// </summary>
    public static void SetRequestObjectMember(object parentObj, Type parentType, string memberName, object value, bool isProperty)
    {
      if (isProperty)
      {
        PropertyInfo requestInfo = ReflectionServices.GetMemeberInfo(parentType, memberName, false) as PropertyInfo;
        if (requestInfo != null)
          ReflectionServices.SetPropertyValue(requestInfo, parentObj, null, value);
      }
      else
      {
        MemberInfo requestInfo = ReflectionServices.GetMemeberInfo(parentType, memberName, false);
        if (requestInfo != null)
        {
          if (requestInfo is FieldInfo)
            ReflectionServices.SetFieldValue((FieldInfo)requestInfo, parentObj, value);
        }
      }
    }

    /// <summary>
    /// Works only when the member's type is List&lt;T&gt;. A List&lt;int&gt; member gives int and a
    /// new empty List&lt;int&gt;; any other type leaves both outputs null.
    /// </summary>
    public static void GetObjectListAndObjectType(Type classType, string memberName, out object listObject, out Type genericType)
    {
      listObject = null;
      genericType = null;

      Type type = ReflectionServices.GetType(ReflectionServices.GetMemeberInfo(classType, memberName, false));


      if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(List<>)))
      {
        genericType = type.GetGenericArguments()[0];
        listObject = ReflectionServices.CreateInstance(type, null, null);
      }
    }
  }
}
