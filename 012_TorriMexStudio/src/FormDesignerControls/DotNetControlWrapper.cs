using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using com.torrimex.util;
using com.torrimex.controls;
using System.Resources;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Utils;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.FormDesignerControls
{
	[Designer(typeof(System.Windows.Forms.Design.ControlDesigner))]
	[ToolboxBitmap(typeof(ResourceFinderforDotNetWrapper), "TorriMex.Studio.Resources.dotnet_control_toolbox_icon.png")]
	public class DotNetControlWrapper : UserControl, IDesignerComponent, ICustomTypeDescriptor
	{
		/// <summary>
		/// Designer Peer of this component
		/// </summary>
		DesignerControlsPeers.DesignerComponentPeer controlPeer;

		/// <summary>
		/// These fields are static, so the type name and assembly id are shared by every wrapper.
		/// They must be set before CreateDotNetcontrol runs, and they apply to whichever wrapper
		/// calls it next.
		/// </summary>
		public static string ObjectTypeToCreate;
		public static ulong AssemblyIdToCreate;
		/// <summary>
		/// Recorded before the instance is created, so it holds the requested type even when
		/// creation fails.
		/// </summary>
		public string RequestedControlType { get;  private set; }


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
		public DotNetControlWrapper()
		{
			// The centered background image on light gray is what the designer shows until an
			// inner control is added.
			controlPeer = new DesignerControlsPeers.DotNetControlPeer(this);
			BorderStyle = BorderStyle.None;
			BackgroundImage = Properties.Resources.DotNet_Control;
			BackgroundImageLayout = ImageLayout.Center;
			BackColor = Color.LightGray;
		}

		/// <summary>
		/// creating dotnet control instance and add it to the parent control
		/// we set the dock to fill, because we not sure that we set the bounds or the dock property
		/// </summary>
		public void CreateDotNetcontrol()
		{
			// Nothing is created unless an assembly id is set and the control's object properties
			// exist in the model with at least one entry.
			if (AssemblyIdToCreate != 0 && controlPeer.ControlData.PropList != null &&
				controlPeer.ControlData.PropList.IsPropertyExistsInModel(Property.PropType.ObjectProperties) &&
				controlPeer.ControlData.PropList.ObjectProperties != null &&
				controlPeer.ControlData.PropList.ObjectProperties.ModelProps.Count() > 0)
			{
					// The id is narrowed to int for the repository lookup.
					string assemblyName = ProjectManager.Instance.MainComponent.ComponentsRepository.GetDotnetDllAssemblyName((int)AssemblyIdToCreate);
				if (IsDotNetTypeControl(ObjectTypeToCreate))
				{
					RequestedControlType = ObjectTypeToCreate;

					try
					{
						// Only assemblies already loaded into the current AppDomain are searched,
						// matched by simple name. No assembly is loaded here.
						Assembly assemblyInstance = AppDomain.CurrentDomain.GetAssemblies().
																FirstOrDefault(a => string.Equals(a.GetName().Name, assemblyName));
						// Controls from CefSharp.WinForms are never instantiated here, so the
						// wrapper keeps its placeholder.
						if (assemblyName != "CefSharp.WinForms")
						{
							// Any failure here, including an assembly that is not loaded, ends in
							// the catch below and leaves the placeholder in place.
							Control control = (Control)Activator.CreateInstance(assemblyInstance.FullName, ObjectTypeToCreate).Unwrap();
							control.Dock = DockStyle.Fill;
							Controls.Add(control);
						}
					}
					catch { }
				}
			}
		}

		/// <summary>
		/// if not empty get the Inner control type
		/// </summary>
		public string GetInnerControlType()
		{
			// Only the first child is reported. The result is its full type name, or null when no
			// inner control was created.
			if(this.Controls.Count > 0)
				return Controls[0].GetType().ToString();
			
			return null;
		}

		/// <summary>
		/// Checks if the given type is a .NET control type.
		/// </summary>
		/// <param name="typeString">the type name</param>
		public static bool IsDotNetTypeControl(string typeString)
		{
			// The ANSI copy lives in unmanaged memory and is released right after the native call,
			// so the pointer is valid only during that call.
			IntPtr typeStringPtr = MarshalObject.MarshalStringAnsi(typeString);

			bool result = StudioDllWrapper.Instance.IsDotNetTypeControl(typeStringPtr);

			MarshalObject.UnMarshalStringAnsi(typeStringPtr);

			return result;
		}

		#region IDesignerComponent
		/// <summary>
		/// returns a collection of custom attributes of this instance
		/// </summary>
		/// <returns>AttributeCollection</returns>
		public AttributeCollection GetAttributes()
		{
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
		public System.ComponentModel.TypeConverter GetConverter()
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
			return GetProperties(null);
		}

		/// <summary>
		/// returns the object that owns the given property
		/// </summary>
		/// <returns>object</returns>
		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// Every descriptor is owned by the wrapper itself, not by the inner .NET control.
			return this;
		}

		#endregion IDesignerComponent
	}// end of class DotNetControlWrapper : UserControl
}// end of namespace TorriMex.Studio.FormDesignerControls
