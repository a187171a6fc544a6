using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using com.torrimex.util;
using  com.torrimex.controls;
using  com.torrimex.win32;
using System.ComponentModel.Design;
using System.Resources;
using System.Reflection;
using log4net;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Utils;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.FormDesignerControls
{
	/// <summary>
	/// EditableTextDesigner handles the label at design time. The toolbox entry is named
	/// "DesignerLabel" and reuses the standard Label bitmap.
	/// </summary>
	[Designer(typeof(EditableTextDesigner))]
	[ToolboxBitmap(typeof(Label))]
	[ToolboxItem("DesignerLabel")]
	public class DesignerLabel : MgLabel, IDesignerComponent, ICustomTypeDescriptor
	{
		private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// DrawForeground and BackColor dereference this, so painting needs a peer with ControlData
		/// and a PropList.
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
		public DesignerLabel()
		{
			controlPeer = new DesignerLabelPeer(this);
			// AutoSize is off so the label keeps the bounds the designer gives it.
			AutoSize = false;
		}

		/// <summary>
		/// override the forground drawing in both for the 3d and for the 2d.
		/// </summary>
		/// <param name="graphics">target graphics</param>
		/// <param name="rect">drawing rectangle</param>
		protected override void DrawForeground(System.Drawing.Graphics graphics, System.Drawing.Rectangle rect)
		{
			// Checks static box only. 
			System.Drawing.Rectangle editRect = rect;
			// Only flat-3D static labels without FIXED_IN3D get a narrower text area, which leaves
			// room for the border.
			if (controlPeer.ControlData.PropList.ModelType == TorriMex.Studio.Property.ModelType.CtrlGui1Static
				&& Style == ControlStyle.FLAT3D && BorderType != BorderType.FIXED_IN3D)
			{
				// The numeric BorderType value is the inset in pixels on each side. For example, a
				// value of 2 turns a 100x20 rectangle at (0,0) into 96x16 at (2,2).
				editRect.Inflate(-(int)BorderType, -(int)BorderType);
			}
			// All other labels draw into the unchanged rectangle.
			base.DrawForeground(graphics, editRect);
		}

		#region IDesignerComponent Members
		/// <summary>
		/// returns a collection of custom attributes of this instance
		/// </summary>
		/// <returns>AttributeCollection</returns>
		public AttributeCollection GetAttributes()
		{
			// Attributes, events and properties all come from the label peer, not from reflection
			// over MgLabel.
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
			// A null filter returns every property the peer exposes.
			return GetProperties(null);
		}

		/// <summary>
		/// returns the object that owns the given property
		/// </summary>
		/// <returns>object</returns>
		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// Returned for any descriptor, so grid edits are applied to this label.
			return this;
		}

		#endregion
		
		/// <summary>
		/// Returns the button face color for 3D static controls.
		/// </summary>
		public override Color BackColor
		{
			// Static 3D labels always report ButtonFace, whatever color was assigned. The stored
			// color is returned only in other cases.
			get { return (controlPeer.ControlData.PropList.ModelType == TorriMex.Studio.Property.ModelType.CtrlGui1Static && controlPeer.ControlData.PropList.Style3d.Is3D() ? System.Drawing.SystemColors.ButtonFace : base.BackColor); }
			// The assigned color is still stored, so it shows again once the label is no longer a
			// static 3D label.
			set { base.BackColor = value; }
		}
	}// end of class DesignerLabel : MgLabel
}// end of namespace TorriMex.Studio.FormDesignerControls
