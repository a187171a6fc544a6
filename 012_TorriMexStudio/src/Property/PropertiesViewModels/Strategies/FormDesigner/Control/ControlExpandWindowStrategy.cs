/*
 * Locks this property on models. On other controls it is locked when DataVee() is
 * DATAVEE_NUMBER_NONE_VAL, when the control is multiline, or when its storage attribute is neither
 * ALPHA nor UNICODE.
 */
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	public class ControlExpandWindowStrategy : ControlStrategyBase, IPropertyReadOnly
    {
		public ControlExpandWindowStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
        }
        #region IPropertyReadOnly

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
			if (!viewModel.IsModel)
			{
				if (list.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL)
				{
					isReadOnly = true;
				}
				// Both checks only set the flag, so either one alone is enough to lock the
				// property; defaultReadOnly is never consulted.
				if ((list.Multiline) || (list.Attribute != com.torrimex.util.StorageAttributeType.ALPHA &&
					list.Attribute != com.torrimex.util.StorageAttributeType.UNICODE))
				{
					isReadOnly = true;
				}
			}
			else
				isReadOnly = true;
            return isReadOnly;
        }

        #endregion IPropertyReadOnly
    }
}
