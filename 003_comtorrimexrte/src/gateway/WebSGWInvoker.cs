/*
 * Calls a web service operation through a WCF client proxy built by reflection and returns the
 * response as an XML string. ExecuteRequest takes a proxy from the per-instance cache, or builds
 * one from the loaded assembly. It then reads the operation's request and response types from its
 * signature and hands the call to WebSRequest. Failures, empty results and results starting with
 * "Error:" come back as a Response/Error XML document rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

using com.torrimex.unipaas;
using com.torrimex.unipaas.util;
using Manager = com.torrimex.unipaas.Manager;

namespace com.torrimex.rte.gateway
{
  internal class WebSGWInvoker
  {
    /// <summary>
    /// Proxies are keyed by class name alone and stay cached until one is found faulted.
    /// </summary>
    private Dictionary<string, object> _wcfClientProxyCollection = new Dictionary<string, object>();
    
    internal string ExecuteRequest(
      int assemblyHashCode,
      string wcfClientProxyClassName,
      string methodName,
      string wcfEndpointElementName,
      string request,
      string createMember,
      string updateMember,
      string deleteMember)
    {
      string responseString = null;
      try
      {
        object wcfClientProxy = CreateOrGetWcfClientProxy(assemblyHashCode, wcfClientProxyClassName, wcfEndpointElementName);
        responseString = ExecuteWebsMethod(assemblyHashCode, wcfClientProxy, methodName, request, createMember, updateMember, deleteMember);
        // A null result, which WebSRequest returns when the service itself returns null, becomes
        // an "Invalid response" error document.
        if (responseString == null || responseString.Length == 0)
          responseString = CreateResponseXMLWithError("Invalid response");
        else if (responseString.StartsWith("Error:"))
          responseString = CreateResponseXMLWithError(responseString);
      }
      catch (Exception ex)
      {
        RTEmanager.CoreExecutor.WriteExceptionToLog(Manager.GetCurrentContextID(), ex.Message);
        responseString = CreateResponseXMLWithError(ex.Message);
      }
      return responseString;
    }
    
    /// <summary>
    /// Builds
    /// &lt;Response&gt;&lt;Error&gt;&lt;errorCode&gt;55&lt;/errorCode&gt;&lt;description&gt;message&lt;/description&gt;&lt;/Error&gt;&lt;/Response&gt;
    /// and serializes the node through XmlSerializer. The error code is the same fixed value for
    /// every error.
    /// </summary>
    private string CreateResponseXMLWithError(string errorMessage)
    {
      XmlSerializer serializer = new XmlSerializer(typeof(XmlNode));
      XmlDocument doc = new XmlDocument();
      XmlNode responseElement = doc.CreateElement("Response");
      XmlNode errorElement = doc.CreateElement("Error");
      XmlNode errorCode = doc.CreateElement("errorCode");
      errorCode.InnerText = "55";
      XmlNode description = doc.CreateElement("description");
      description.InnerText = errorMessage;
      errorElement.AppendChild(errorCode);
      errorElement.AppendChild(description);
      responseElement.AppendChild(errorElement);
      using (TextWriter tw = new StringWriter())
      {
        serializer.Serialize(tw, responseElement);
        return tw.ToString();
      }
    }
    
    /// <summary>
    /// Returns the cached proxy unless its State reads Faulted. A faulted WCF channel cannot carry
    /// further calls, so that proxy is dropped and rebuilt. A non-empty endpoint element name
    /// selects the constructor taking that name; otherwise the parameterless one is used. Because
    /// the key is the class name only, assemblyHashCode matters only when a proxy is first built.
    /// </summary>
    private object CreateOrGetWcfClientProxy(int assemblyHashCode, string className, string wcfConfigurationElementName)
    {
      object wcfClientProxy = _wcfClientProxyCollection.ContainsKey(className) ? _wcfClientProxyCollection[className] : null;
      if (wcfClientProxy != null && IsFaulted(wcfClientProxy))
      {
        _wcfClientProxyCollection.Remove(className);
        wcfClientProxy = null;
      }
      if (wcfClientProxy == null)
      {
        Type proxyType = ReflectionServices.GetType(assemblyHashCode, className);
        if (proxyType == null)
          throw new Exception("Type <" + className + "> not found. Please check if assembly for wcf service is loaded.");

        ConstructorInfo constructor = null;
        if (wcfConfigurationElementName != null && wcfConfigurationElementName.Length > 0)
        {
          constructor = ReflectionServices.GetMethodInfo(proxyType, ".ctor", new Type[] { typeof(string) }, true) as ConstructorInfo;
          wcfClientProxy = ReflectionServices.CreateInstance(proxyType, constructor, new object[] { wcfConfigurationElementName });
        }
        else
        {
          constructor = ReflectionServices.GetMethodInfo(proxyType, ".ctor", Type.EmptyTypes, true) as ConstructorInfo;
          wcfClientProxy = ReflectionServices.CreateInstance(proxyType, constructor, Type.EmptyTypes);
        }
        _wcfClientProxyCollection.Add(className, wcfClientProxy);
      }
      return wcfClientProxy;
    }
    
    /// <summary>
    /// State is read by reflection so any proxy type works. A type without a State property, or a
    /// null state, counts as not faulted.
    /// </summary>
    private static bool IsFaulted(object wcfClientProxy)
    {
      PropertyInfo stateProperty = wcfClientProxy.GetType().GetProperty("State");
      object state = stateProperty != null ? stateProperty.GetValue(wcfClientProxy, null) : null;
      return state != null && state.ToString() == "Faulted";
    }

    private static object Deserialize(string xml, Type type)
    {
      if (string.IsNullOrEmpty(xml))
        return null;

      XmlSerializer ser = new XmlSerializer(type);
      XmlReaderSettings settings = new XmlReaderSettings();

      using (TextReader textReader = new StringReader(xml))
      using (XmlReader xmlReader = XmlReader.Create(textReader, settings))
      {
      return ser.Deserialize(xmlReader);
      }
    }
    
    private string ExecuteWebsMethod(int assemblyHashCode, object wcfClientProxy, string methodName,
      string request, string createMember, string updateMember, string deleteMember)
    {
      Type requestType = null;
      Type responseType = null;

      GetRequestMethodDetails(wcfClientProxy, methodName, out requestType, out responseType);
      WebSRequest webRequest = new WebSRequest(requestType, responseType);
      return webRequest.Execute(wcfClientProxy, methodName, request, createMember, updateMember, deleteMember);
    }
    
    /// <summary>
    /// The operation's first parameter type becomes the request type and its return type the
    /// response type, so the method needs at least one parameter. If methodName is not a method,
    /// both stay null and WebSRequest takes its non-string path.
    /// </summary>
    private void GetRequestMethodDetails(object wcfClientProxy, string methodName, out Type requestType, out Type responseType)
    {
      requestType = null;
      responseType = null;
      MemberInfo wcfServiceMethod = ReflectionServices.GetMemeberInfo(wcfClientProxy.GetType(), methodName, false);
      if (wcfServiceMethod is MethodInfo)
      {
        MethodInfo methodInfo = (MethodInfo)wcfServiceMethod;
        ParameterInfo[] parameters = ReflectionServices.GetParameters(methodInfo);
        if (parameters != null)
        {
          requestType = parameters[0].ParameterType;
          responseType = methodInfo.ReturnType;
        }
      }
    }    
  }
}
