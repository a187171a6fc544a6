using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using com.torrimex.util;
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
	/// Internal design-time list box. It forwards every type-descriptor query to a
	/// DesignerListControlPeer.
	/// </summary>
	class DesignerListBox : MgListBox, IDesignerComponent, ICustomTypeDescriptor
	{
		private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Set once in the constructor and never replaced. All members below dereference it.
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
		public DesignerListBox()
		{
			// Created first so the peer is ready before the designer asks for properties, events
			// or editors.
			controlPeer = new DesignerListControlPeer(this);
		}
		#region IDesignerComponent Members
		/// <summary>
		/// returns a collection of custom attributes of this instance
		/// </summary>
		/// <returns>AttributeCollection</returns>
		public AttributeCollection GetAttributes()
		{
			// Attributes come from the peer, not from reflection over MgListBox.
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
			// The peer chooses which editor, if any, serves the requested base type.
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
			// Passing null applies no attribute filter.
			return GetProperties(null);
		}

		/// <summary>
		/// returns the object that owns the given property
		/// </summary>
		/// <returns>object</returns>
		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// Returned for any descriptor, so edits in the property grid target this list box.
			return this;
		}
		#endregion
	}// end of class DesignerListBox : MgListBox
}// end of namespace TorriMex.Studio.FormDesignerControls
