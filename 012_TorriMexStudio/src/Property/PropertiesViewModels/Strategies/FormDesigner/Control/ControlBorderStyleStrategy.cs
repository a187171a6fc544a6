/*
 * Decides how a control's border style behaves in the property grid: whether it can be edited,
 * which converter shows its values, and whether it is shown at all. Each answer is computed when
 * asked, from the control's model type and its Style3d value in the shared property list. Changing
 * those properties therefore changes the next answer.
 */
using System.ComponentModel;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	public class ControlBorderStyleStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyDisplay, IPropertyVisible
	{
		#region ctor

		public ControlBorderStyleStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
		}

		#endregion ctor

		#region IPropertyReadOnly

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool readOnly = false;
			// Early exit: a table with a Windows 3D or Windows style that is a Gui0 control stays
			// editable when the environment is not Hebrew, and all later checks are skipped.
			if (list.ModelType.IsTable())
			{
				if (list.Style3d.Windows3d() || list.Style3d.WindowsStyle())
				{
					if (list.ModelType.IsGui0Ctrl() && !StudioEnvironment.IsHebrew)
					{
						readOnly = false;
						return readOnly;
					}
				}
			}

			if (list.ModelType.IsTree())
			{
				if (list.Style3d.Is3D())
				{
					readOnly = true;
				}
			}
			else if (list.ModelType.IsTextCtrl() || list.IsStaticGroup() ||
					 list.IsStaticRectangle() || list.IsRichText() ||
				(list.Style3d.Is3D() && !list.ModelType.IsCheckBox() && !list.ModelType.IsChoice() && !list.IsSubForm()))
			{
				readOnly = true;
			}
			else if (list.ModelType.IsChoice())
			{
				// Because && binds tighter than ||, this reads as: a tab, or a combo or list box
				// raised in 3D, or a combo box sunken in 3D.
				if (list.ModelType.IsTab() || ((list.ModelType.IsComboBox() || list.ModelType.IsListBox()) &&
					list.Style3d.Raised3D() || list.ModelType.IsComboBox() && list.Style3d.Sunken3D()))
				{
					readOnly = true;
				}
			}
			return readOnly;
		}

		public TypeConverter GetConverter()
		{
			if(list.ModelType.IsCheckBox() || list.ModelType.IsGui1Ctrl())
				return null;
			return new ControlBorderStyleDisplayConverter(typeof(com.torrimex.util.BorderType));
		}
		#endregion IPropertyReadOnly

		#region IPropertyVisible

		public bool IsVisible(bool defaultVisibility)
		{
			// Precedence again: the property is hidden for any static group, or for a Gui1 control
			// whose RTF text is shown as static.
			if (list.IsStaticGroup() || list.ModelType.IsGui1Ctrl() && list.IsRtfTextAsStatic())
				return false;

			return defaultVisibility;
		}

		#endregion IPropertyVisible
	}
}
