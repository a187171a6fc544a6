/*
 * Makes server read-ahead read-only when the model has a web style other than STANDARD.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	class ControlServerReadAheadStrategy : ControlStrategyBase, IPropertyReadOnly
	{
		public ControlServerReadAheadStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool isReadOnly = false;
			if (list.IsPropertyExistsInModel(PropType.WebStyle) && list.WebStyle != com.torrimex.util.TableWebStyle.STANDARD)
			{
				isReadOnly = true;
				// Evaluating the read-only state also writes the value, forcing ServerReadAhead
				// off each time.
				list.ServerReadAhead = false;
			}

			return isReadOnly;
		}
	}

}
