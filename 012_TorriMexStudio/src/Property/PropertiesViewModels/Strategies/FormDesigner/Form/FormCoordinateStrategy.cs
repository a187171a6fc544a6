using System.ComponentModel;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	/// <summary>
	/// This is a parent class of all the C, L, W & H property strategies. Because all of them need the same display converter, 
	/// we put all of them under this single parent class.
	/// </summary>
	public class FormCoordinateStrategy : FormStrategyBase, IPropertyDisplay
	{
		/// <summary>
		/// Shared base for the coordinate strategies. Each subclass supplies only its axis, and all
		/// of them get the same display converter bound to that axis and property list.
		/// </summary>
		protected com.torrimex.util.Axis axis;

		public FormCoordinateStrategy(com.torrimex.util.Axis axis, FormPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
			this.axis = axis;
		}

		public FormCoordinateStrategy(com.torrimex.util.Axis axis, FormPropertiesViewModel pvm, MagicPropListBase list, PropType propType)
			: base(pvm, list, propType)
		{
			this.axis = axis;
		}

		/// <summary>
		/// Virtual so a coordinate strategy can swap in another converter. A new converter is built
		/// on every call.
		/// </summary>
		public virtual TypeConverter GetConverter()
		{
			return new FormCoordinateDisplayConverter(axis, list);
		}
	}
}
