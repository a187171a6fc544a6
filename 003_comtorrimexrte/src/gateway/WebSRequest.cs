/*
 * Turns an XML request into a call on a WCF client proxy and the result back into XML. Execute
 * passes the raw string straight through when both request and response types are string.
 * Otherwise Deserialize picks a serializer by the first Read, Create, Update or Delete tag. Invoke
 * then calls the proxy method that takes the built object, and Serialize writes the response as
 * UTF-16 XML.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using com.torrimex.util.Xml;
using com.torrimex.unipaas.util;

namespace com.torrimex.rte.gateway
{
  internal class WebSRequest
  {
    /// <summary>
    /// XmlWriter takes the encoding named in the XML declaration from this Encoding property.
    /// </summary>
    private class StringWriterWithEncoding : StringWriter
    {
      private Encoding _encoding;

      public StringWriterWithEncoding(StringBuilder builder, Encoding encoding)
        : base(builder)
      {
        this._encoding = encoding;
      }

      public override Encoding Encoding
      {
        get { return this._encoding; }
      }
    }
    
    internal Type RequestType { get; set; }
    internal Type ResponseType { get; set; }     

    internal WebSRequest() { }

    internal WebSRequest(Type requestType, Type responseType)
    {
      RequestType = requestType;
      ResponseType = responseType;
    }

    /// <summary>
    /// Only the first matching tag is deserialized, and isFirstRequest ends the loop after it.
    /// Other tags, and every tag when RequestType is null, just move the parser past the next
    /// '&gt;', so the result is null if nothing matches.
    /// </summary>
    public object Deserialize(string xmlRequest, string createMemberName, string updateMemberName, string deleteMemberName)
    {
      XmlParser parser = new XmlParser(xmlRequest);
      object request = null;
      string foundTag = null;
      bool isFirstRequest = true;
      
      while ((foundTag = parser.getNextTag()) != null && isFirstRequest)
      {
        if (foundTag.StartsWith("Read"))
        {
          if (RequestType != null)
          {
            request = new WebSReadRequestSerializer(RequestType).Deserialize(parser);
            isFirstRequest = false;
          }
        }
        else if (parser.getNextTag().StartsWith("Create"))
        {
          if (RequestType != null)
          {
            request = new WebSCreateRequestSerializer(RequestType).Deserialize(parser);
            isFirstRequest = false;
          }
        }
        else if (parser.getNextTag().StartsWith("Update"))
        {
          if (RequestType != null)
          {
            request = new WebSUpdateRequestSerializer(RequestType).Deserialize(parser);
            isFirstRequest = false;
          }
        }
        else if (parser.getNextTag().StartsWith("Delete"))
        {
          if (RequestType != null)
          {
            request = new WebSDeleteRequestSerializer(RequestType).Deserialize(parser);
            isFirstRequest = false;
          }
        }
        parser.setCurrIndex(parser.getXMLdata().IndexOf(XMLConstants.CLOSING_ANGLE_BRACKET, parser.getCurrIndex()) + 1);           
      }
      return request;
    }

    /// <summary>
    /// Looks up the overload whose single parameter is the request object's runtime type, so
    /// requestObject must not be null. A null response yields a null string.
    /// </summary>
    public string Invoke(object wcfClientProxy, string methodName, object requestObject)
    {
      Type wcfClientType = ReflectionServices.GetType(wcfClientProxy);
      MethodInfo methodInfo = ReflectionServices.GetMethodInfo(wcfClientType, methodName, new Type[] { requestObject.GetType() }, false) as MethodInfo;
      if (methodInfo == null)
        throw new Exception("Method <" + methodName + "> not found in " + wcfClientProxy.ToString());
      object response = ReflectionServices.InvokeMethod(methodInfo, wcfClientProxy, new object[] { requestObject }, false);
      return Serialize(response, ResponseType);
    }
    
    /// <summary>
    /// A failed lookup is rethrown as a not-found exception naming the proxy. The result is cast to
    /// string, so the operation must return string.
    /// </summary>
    public string InvokeXMLRequest(object wcfClientProxy, string methodName, string xmlRequest)
    {
      Type wcfClientType = ReflectionServices.GetType(wcfClientProxy);
      MethodInfo methodInfo;
      try
      {
        methodInfo = ReflectionServices.GetMethodInfo(wcfClientType, methodName, new Type[] { typeof(string) }, false) as MethodInfo;
      }
      catch
      {
        throw new Exception("Method <" + methodName + "> not found in " + wcfClientProxy.ToString());
      }
      return (string)ReflectionServices.InvokeMethod(methodInfo, wcfClientProxy, new object[] { xmlRequest }, false);
    }    
    /// <summary>
    /// A null value gives null rather than an empty document.
    /// </summary>
    private static string Serialize(object value, Type type)
    {
      if (value == null) 
        return null;
      
      XmlSerializer ser = new XmlSerializer(type);
      XmlWriterSettings settings = new XmlWriterSettings();
      settings.OmitXmlDeclaration = false; //To add xml declaration
      
      using (TextWriter textWriter = new StringWriterWithEncoding(new StringBuilder(), Encoding.GetEncoding("utf-16")))
      {
        using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, settings))
        {
          ser.Serialize(xmlWriter, value);
        }
        return textWriter.ToString();
      }
    }

    /// <summary>
    /// When both types are string, the operation takes and returns XML text itself, so no object
    /// mapping is done.
    /// </summary>
    internal string Execute(object wcfClientProxy, string methodName, string request, string createMember, string updateMember, string deleteMember)
    {
      string responseXMLString = null;
      if (RequestType == typeof(string) && ResponseType == typeof(string))
      {
        responseXMLString = InvokeXMLRequest(wcfClientProxy, methodName, request);
      }
      else
      {
        object requestObject = Deserialize(request, createMember, updateMember, deleteMember);
        responseXMLString = Invoke(wcfClientProxy, methodName, requestObject);
      }
      return responseXMLString;
    }
  }
}
