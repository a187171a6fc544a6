/*
 * Describes how references to one element type are keyed and shown. The constructor finds, through
 * attributes on the type, the key property, the display-id property and an optional
 * path-translation method. When the type has no such method, the default translator below is used.
 */
using TorriMex.Common.Utils;
using System;
using System.Linq.Expressions;

namespace TorriMex.Studio.DataElement
{
    public class ElementReferenceTypeDescriptor
	{
		public string KeyPropertyName { get; private set; }

		public string DisplayIdPropertyName { get; private set; }
		
		public TranslatePathDelegate TranslatePathDelegate { get; set; }

		public void SetDisplayIdPropertyName(Expression<Func<object, object>> expression)
		{
			DisplayIdPropertyName = LambdaExpressionsUtils.GetPropertyName(expression);
		}

		public void SetKeyPropertyName(Expression<Func<object, object>> expression)
		{
			KeyPropertyName = LambdaExpressionsUtils.GetPropertyName(expression);		
		}

		/// <summary>
		/// When the changed property is the display id, each occurrence of its name in the path
		/// becomes the key name. For example, "Ref.Code" with display id Code and key Id gives
		/// "Ref.Id". Any other path is returned as it is.
		/// </summary>
		private string DefaultTranslateDelegate(string path, string invokedProperty, object newValue)
		{
			if (invokedProperty == DisplayIdPropertyName)
			{
				path = path.Replace(DisplayIdPropertyName, KeyPropertyName);
			}
			return path;
		}
		
		public ElementReferenceTypeDescriptor(Type type)
		{
			DisplayIdPropertyName = ReflectionUtils.GetPropetyByAttribute(type, typeof(DisplayIdAttribute));
			KeyPropertyName = ReflectionUtils.GetPropetyByAttribute(type, typeof(KeyAttribute));
			var translatePathDelegate = ReflectionUtils.GetMethodByAttribute(type, typeof (TranslatePathAttribute));
			TranslatePathDelegate = translatePathDelegate == null ? new TranslatePathDelegate(DefaultTranslateDelegate) :(TranslatePathDelegate) translatePathDelegate;
		}
	}
}
