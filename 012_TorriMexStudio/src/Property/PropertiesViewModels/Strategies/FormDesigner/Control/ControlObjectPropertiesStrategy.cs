/*
 * Drives the object properties entry for .NET controls. The entry is forced visible for them, is
 * edited through a secondary property grid, and is displayed as an empty string through a
 * read-only display converter. Editing is allowed only when the control names an object type or a
 * .NET object, and that type can be loaded by reflection from the project assembly.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Program;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	public class ControlObjectPropertiesStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyVisible, IPropertyUIEditor,
		IGetPropertyValue, IPropertyDisplay
	{
		#region ctor

		public ControlObjectPropertiesStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
		}

		#endregion ctor

		#region IPropertyVisible

		public bool IsVisible(bool defaultVisibility)
		{
			if (list.ModelType.IsCtrlDOTNet())
			return true;

			return defaultVisibility;
		}

		#endregion IPropertyVisible

		#region IPropertyReadOnly

		public bool IsReadOnly(bool defaultReadOnly)
		{
			if (string.IsNullOrEmpty(list.ObjectType) && list.DotnetObject == null)
				return true;

			// Even with an object type set, the entry stays locked if the type cannot be resolved,
			// so editing is offered only for a type that was actually found.
			Type controlType = GetDotNetControlType();
			if (controlType == null)
				return true;

			return false;
		}

		private Type GetDotNetControlType()
		{
			Type controlType = null;
			// Any exception while finding the assembly or the type is swallowed and reported as
			// null, which IsReadOnly treats as locked.
			try
			{
				string controlTypeStr = list.GetDotNetObjectType();
				Assembly assembly = ProjectManager.GetAssembly(list.GetDotNetAssemblyId());
				if (assembly != null && !string.IsNullOrEmpty(controlTypeStr))
				{
					controlType = assembly.GetType(controlTypeStr);
				}
			}
			catch
			{
			}
			return controlType;
		}

		#endregion IPropertyReadOnly

		public UITypeEditor GetEditor()
		{
			return new SecondaryPropertyGridUIEditor(viewModel.Container, PropType.ObjectProperties);
		}

		#region IGetPropertyValue

		public object GetPropertyValue(bool specialDisplay)
		{
			return string.Empty;
		}

		#endregion IGetPropertyValue

		public TypeConverter GetConverter()
		{
			return new ReadOnlyDisplayConverter();
		}
	}
}
