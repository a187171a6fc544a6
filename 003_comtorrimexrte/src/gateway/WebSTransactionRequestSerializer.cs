/*
 * Builds a transaction request holding three lists: create, update and delete requests, whose
 * member names come from the constructor. The constructor creates each empty list and learns its
 * element type. InitInnerObjects deserializes each Create, Update or Delete element with the
 * matching serializer and adds it to its list. CreateRequestObject then sets the three lists on a
 * new request object.
 */
using System;
using com.torrimex.unipaas.util;
using com.torrimex.util.Xml;
using System.Reflection;


namespace com.torrimex.rte.gateway
{
  internal class WebSTransactionRequestSerializer : WebSRequestSerializer
  {
    private string createMemberName;
    private Type createType;
    private object createListObject;

    private Type updateType;
    private string updateMemberName;
    private object updateListObject;

    private string deleteMemberName;
    private Type deleteType;
    private object deleteListObject;

    /// <summary>
    /// A member whose type is not List&lt;T&gt; leaves its type and list null, and elements of that
    /// kind are then skipped. Since the lists are made here, repeated Deserialize calls on one
    /// instance append to the same lists.
    /// </summary>
    internal WebSTransactionRequestSerializer(Type classTypeParam, string creMemberName, string updMemberName, string delMemberName)
      : base(classTypeParam)
    {
      this.createMemberName = creMemberName;
      this.updateMemberName = updMemberName;
      this.deleteMemberName = delMemberName;

      WebSRequestSerializer.GetObjectListAndObjectType(classTypeParam, this.createMemberName, out this.createListObject, out this.createType);
      WebSRequestSerializer.GetObjectListAndObjectType(classTypeParam, this.updateMemberName, out this.updateListObject, out this.updateType);
      WebSRequestSerializer.GetObjectListAndObjectType(classTypeParam, this.deleteMemberName, out this.deleteListObject, out this.deleteType);
    }

    /// <summary>
    /// Unlike the base, Database and Datasource are not read, and InitInnerObjects runs once
    /// because it loops over all elements itself.
    /// </summary>
    public override object Deserialize(XmlParser parser)
    {
      InitInnerObjects(parser, parser.getNextTag());
      return CreateRequestObject();
    }

    internal override object CreateRequestObject()
    {
      object requestObject = ReflectionServices.CreateInstance(ClassType, null, null);

      WebSRequestSerializer.SetRequestObjectMember(requestObject, this.ClassType, this.createMemberName, this.createListObject, false);
      WebSRequestSerializer.SetRequestObjectMember(requestObject, this.ClassType, this.updateMemberName, this.updateListObject, false);
      WebSRequestSerializer.SetRequestObjectMember(requestObject, this.ClassType, this.deleteMemberName, this.deleteListObject, false);

      return requestObject;
    }

    /// <summary>
    /// After each element the parser moves past the next '&gt;'. The scan ends at /Manipulate or
    /// when no tag is left. Add is found by reflection because the list type is known only at run
    /// time.
    /// </summary>
    internal override bool InitInnerObjects(XmlParser parser, String foundTagName)
    {
      while (parser.getNextTag() != null)
      {
        if (parser.getNextTag().StartsWith("Create"))
        {
          if (this.createType != null)
          {
            object createObject = new WebSCreateRequestSerializer(this.createType).Deserialize(parser);
            this.createListObject.GetType().GetMethod("Add").Invoke(createListObject, new[] { createObject }); 
          }
        }
        else if (parser.getNextTag().StartsWith("Update"))
        {
          if (this.updateType != null)
          {
            object updateObject = new WebSUpdateRequestSerializer(this.updateType).Deserialize(parser);
            this.updateListObject.GetType().GetMethod("Add").Invoke(updateListObject, new[] { updateObject }); 
          }
        }
        else if (parser.getNextTag().StartsWith("Delete"))
        {
          if (this.deleteType != null)
          {
            object deleteObject = new WebSDeleteRequestSerializer(this.deleteType).Deserialize(parser);
            this.deleteListObject.GetType().GetMethod("Add").Invoke(deleteListObject, new[] { deleteObject });
          }
        }
        else if (parser.getNextTag().StartsWith("/Manipulate"))
          break;
        parser.setCurrIndex(parser.getXMLdata().IndexOf(XMLConstants.CLOSING_ANGLE_BRACKET, parser.getCurrIndex()) + 1);
      }
      return true;
    }
  }
}
