/*
 * Locks the radio button appearance property when the control is a radio button whose Style3d
 * counts as raised by EnumsExtention.Raised3D. In every other case it stays editable, and the
 * default flag is ignored.
 */
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlRadioButtonAppearanceStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        public ControlRadioButtonAppearanceStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {

        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            if (TorriMex.Studio.Utils.EnumsExtention.IsRadio(list.ModelType) && EnumsExtention.Raised3D(list.Style3d))
            {
                isReadOnly = true;
            }
            return isReadOnly;
        }
    }
}
