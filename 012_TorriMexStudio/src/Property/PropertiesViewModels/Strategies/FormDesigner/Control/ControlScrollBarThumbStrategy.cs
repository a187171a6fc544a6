/*
 * The scroll-bar thumb is always read-only when the control has no scroll bar. With a scroll bar,
 * it returns the default read-only state passed in.
 */
using com.torrimex.util;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	class ControlScrollBarThumbStrategy : ControlStrategyBase, IPropertyReadOnly
	{
		public ControlScrollBarThumbStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{ }

		public bool IsReadOnly(bool defaultReadOnly)
		{
			if (list.ScrollBar)
			{
				return defaultReadOnly;
			}
			return true;
		}
	}
}
