/*
 * A form strategy that adds nothing to its base; its constructor only forwards the view model and
 * list.
 */
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	class FormHebrewStrategy : FormStrategyBase
	{
		public FormHebrewStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }
	}
}
