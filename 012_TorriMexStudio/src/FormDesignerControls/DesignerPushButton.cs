using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using com.torrimex.util;
using Microsoft.Win32;
using com.torrimex.controls;
using com.torrimex.win32;
using System.ComponentModel.Design;
using System.Resources;
using System.Reflection;
using log4net;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Utils;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;


namespace TorriMex.Studio.FormDesignerControls
{
	/// <summary>
	/// Design-time push button. Its properties, events and editors all come from a
	/// DesignerButtonPeer.
	/// </summary>
	public class DesignerPushButton : MgPushButton, IDesignerComponent, ICustomTypeDescriptor
	{
		private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Set once in the constructor. Every descriptor member dereferences it.
		/// </summary>
		DesignerControlsPeers.DesignerControlPeer controlPeer;

		/// <summary>
		/// DesignerComponentPeer property
		/// </summary>
		public DesignerControlsPeers.DesignerComponentPeer DesignerComponentPeer
		{
			get { return controlPeer; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public DesignerPushButton()
		{
			controlPeer = new DesignerButtonPeer(this);
			// by default the designer button is set to not auto size. 
			// if its default behavior will be to auto size - it will be necessary to think about how it should be changed according to style
			AutoSize = false;
		}

		#region IDesignerComponent Members
		/// <summary>
		/// returns a collection of custom attributes of this instance
		/// </summary>
		/// <returns>AttributeCollection</returns>
		public AttributeCollection GetAttributes()
		{
			// Forwards to the peer, so the property grid shows what the peer supplies and not what
			// reflection over this class would find.
			return controlPeer.GetControlAttributes();
		}
		
		/// <summary>
		/// returns the class name of this instance
		/// </summary>
		/// <returns>string</returns>
		public string GetClassName()
		{
			return controlPeer.GetControlClassName();
		}
	
		/// <summary>
		/// returns the name of this instance or null if there is no instance
		/// </summary>
		/// <returns>string</returns>
		public string GetComponentName()
		{
			return controlPeer.GetControlComponentName();
		}

		/// <summary>
		/// returns a type converter for this instance
		/// </summary>
		/// <returns>TypeConverter</returns>
		public TypeConverter GetConverter()
		{
			return controlPeer.GetControlConverter();
		}
		
		/// <summary>
		/// returns the default event for this instance
		/// </summary>
		/// <returns>EventDescription</returns>
		public EventDescriptor GetDefaultEvent()
		{
			return controlPeer.GetControlDefaultEvent();
		}
		
		/// <summary>
		/// returns the default property for this instance
		/// </summary>
		/// <returns>PropertyDescription</returns>
		public PropertyDescriptor GetDefaultProperty()
		{
			return controlPeer.GetControlDefaultProperty();
		}
		
		/// <summary>
		/// returns an editor of the type specified for this instance
		/// </summary>
		/// <param name="editorBaseType">Type</param>
		/// <returns>object</returns>
		public object GetEditor(Type editorBaseType)
		{
			// The peer decides which editor, if any, serves the requested base type.
			return controlPeer.GetControlEditor(editorBaseType);
		}
		
		/// <summary>
		///   Called to get the event set for this instance using a specified attribute array as a filter
		/// </summary>
		/// <param name="attributes">an array of Attributes that is used as a filter</param>
		/// <returns>returns the event set</returns>
		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return controlPeer.GetControlEvents(attributes);
		}
		
		/// <summary>
		/// returns the events collection for this instance
		/// </summary>
		public EventDescriptorCollection GetEvents()
		{
			// Without a filter the peer returns its full event set.
			return controlPeer.GetControlEvents();
		}

		/// <summary>
		/// Called to get the properties for this instance using a specified attribute array as a filter
		/// </summary>
		/// <param name="attributes">an array of Attributes that is used as a filter</param>
		/// <returns>returns the properties collection</returns>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return controlPeer.GetControlProperties(attributes);
		}
		
		/// <summary>
		/// returns the properties collection for this instance
		/// </summary>
		public PropertyDescriptorCollection GetProperties()
		{
			// A null filter returns every property the peer exposes.
			return GetProperties(null);
		}

		/// <summary>
		/// returns the object that owns the given property
		/// </summary>
		/// <returns>object</returns>
		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// Any descriptor is treated as owned by the button itself, so grid edits are applied
			// to this control.
			return this;
		}
		#endregion
	}// end of class DesignerPushButton : MgPushButton
}// end of namespace TorriMex.Studio.FormDesignerControls
