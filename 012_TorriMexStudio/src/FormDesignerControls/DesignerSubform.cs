using System;
using System.ComponentModel;
using System.Drawing;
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
	/// Uses the standard ControlDesigner, so the design surface treats the subform as a single
	/// control and not as a container that children can be dropped into.
	/// </summary>
	[Designer(typeof(System.Windows.Forms.Design.ControlDesigner))]
	[ToolboxBitmap(typeof(ResourceFinderforSubform), "TorriMex.Studio.Resources.Subform16x16.bmp")]
	public class DesignerSubForm : MgPanel, IDesignerComponent, ICustomTypeDescriptor
	{		
		private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Assigned once in the constructor and never replaced. Every ICustomTypeDescriptor member
		/// below dereferences it.
		/// </summary>
		DesignerControlsPeers.DesignerControlPeer controlPeer;

		private Label SubformInfoLabel;

		/// <summary>
		/// DesignerComponentPeer property
		/// </summary>
		public DesignerControlsPeers.DesignerComponentPeer DesignerComponentPeer
		{
			get { return controlPeer; }
		}

		/// <summary>
		/// SubformInfoText property
		/// </summary>
		public string SubformInfoText
		{
			// Reads the label directly, so the label has to exist before anything calls this
			// property.
			get { return SubformInfoLabel.Text; }
			set
			{
				if (SubformInfoLabel.Text != value)
				{
					SubformInfoLabel.Text = value;
				}
			}
		}
        /// <summary>
        /// constructor
        /// </summary>
        public DesignerSubForm()
		{					
			// The label is built first and added to Controls last, after the peer exists. Docked
			// to Fill, it covers the whole panel and keeps its text centered at any size.
			SubformInfoLabel = new System.Windows.Forms.Label();
			SubformInfoLabel.Text = string.Empty;
			SubformInfoLabel.Dock = DockStyle.Fill;
			SubformInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			SubformInfoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			System.Drawing.Font font = SubformInfoLabel.Font;
			SubformInfoLabel.Font = font;

			// This virtual call is made during construction. An override runs before any subclass
			// constructor body, so it must not depend on subclass fields.
			this.controlPeer = this.CreateDesignerControlPeer();
			this.BackColor = FormDesignerUtils.ControlBackGroundColor;
			this.Controls.Add(this.SubformInfoLabel);
		}

		/// <summary>
		/// creates the needed type of designer control peer 
		/// </summary>
		/// <returns>designer control peer</returns>
		protected virtual DesignerControlPeer CreateDesignerControlPeer()
		{
			return new DesignerSubformControlPeer(this);
		}

		#region ICustomTypeDescriptor
		/// <summary>
		/// returns a collection of custom attributes of this instance
		/// </summary>
		/// <returns>AttributeCollection</returns>
		public AttributeCollection GetAttributes()
		{
			// Every descriptor member forwards to the peer, which decides what the property grid
			// shows for this subform.
			return this.controlPeer.GetControlAttributes();
		}
	
		/// <summary>
		/// returns the class name of this instance
		/// </summary>
		/// <returns>string</returns>
		public string GetClassName()
		{
			return this.controlPeer.GetControlClassName();
		}

		/// <summary>
		/// returns the name of this instance or null if there is no instance
		/// </summary>
		/// <returns>string</returns>
		public string GetComponentName()
		{
			return this.controlPeer.GetControlComponentName();
		}

		/// <summary>
		/// returns a type converter for this instance
		/// </summary>
		/// <returns>TypeConverter</returns>
		public TypeConverter GetConverter()
		{
			return this.controlPeer.GetControlConverter();
		}

		/// <summary>
		/// returns the default event for this instance
		/// </summary>
		/// <returns>EventDescription</returns>
		public EventDescriptor GetDefaultEvent()
		{
			return this.controlPeer.GetControlDefaultEvent();
		}
		
		/// <summary>
		/// returns the default property for this instance
		/// </summary>
		/// <returns>PropertyDescription</returns>
		public PropertyDescriptor GetDefaultProperty()
		{
			return this.controlPeer.GetControlDefaultProperty();
		}
		
		/// <summary>
		/// returns an editor of the type specified for this instance
		/// </summary>
		/// <param name="editorBaseType">Type</param>
		/// <returns>object</returns>
		public object GetEditor(Type editorBaseType)
		{
			return this.controlPeer.GetControlEditor(editorBaseType);
		}

		/// <summary>
		///   Called to get the event set for this instance using a specified attribute array as a filter
		/// </summary>
		/// <param name="attributes">an array of Attributes that is used as a filter</param>
		/// <returns>returns the event set</returns>
		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return this.controlPeer.GetControlEvents(attributes);
		}
	
		/// <summary>
		/// returns the events collection for this instance
		/// </summary>
		public EventDescriptorCollection GetEvents()
		{
			return this.controlPeer.GetControlEvents();			
		}

		/// <summary>
		/// Called to get the properties for this instance using a specified attribute array as a filter
		/// </summary>
		/// <param name="attributes">an array of Attributes that is used as a filter</param>
		/// <returns>returns the properties collection</returns>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return this.controlPeer.GetControlProperties(attributes);
		}
	  
		/// <summary>
		/// returns the properties collection for this instance
		/// </summary>
		public PropertyDescriptorCollection GetProperties()
		{
			// A null filter returns every property without filtering.
			return GetProperties(null);
		}

		/// <summary>
		/// returns the object that owns the given property
		/// </summary>
		/// <returns>object</returns>
		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// Every descriptor is owned by this control, so the property grid reads and writes
			// values on the subform itself.
			return this;
		}

		#endregion ICustomTypeDescriptor
	}// end of class DesignerSubForm : MgPanel
}// end of namespace TorriMex.Studio.FormDesignerControls
