/*
 * Shared base for the control colour properties. Each subclass names its colour through the
 * propType passed in and exposes the current value as SelectedColorIndex, and this class turns
 * those into a grid editor and an Int64 display converter.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.IOForms.PickList;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;
using System.ComponentModel;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	public abstract class ControlColorStrategyBase : ControlStrategyBase, IPropertyUIEditor, IPropertyDisplay
	{
		private IPropertyListContainer container;
		public abstract long SelectedColorIndex { get; }

		private PropType propType;

		public ControlColorStrategyBase(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list, PropType propType):base(pvm, list)
		{
			this.container = container;
			this.propType = propType;
		}


		/// <summary>
		/// Text controls get the print-attribute picker instead of the colour picker. Both editors
		/// receive the container, the property type and the current colour index, which is read
		/// from the subclass at call time.
		/// </summary>
		public UITypeEditor GetEditor()
		{
			if (list.ModelType.IsTextCtrl())
			{
				return new PrintAttributeSelectionUIEditor(container, propType, SelectedColorIndex);
			}

			return new ColorSelectionUIEditor(container, propType, SelectedColorIndex);
		}

		public TypeConverter GetConverter()
		{
			return new TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Int64Converter();
		}
	}
}
