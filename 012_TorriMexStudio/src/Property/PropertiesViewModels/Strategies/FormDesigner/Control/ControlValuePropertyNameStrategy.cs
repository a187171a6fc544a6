/*
 * Locks the value property name outside the model or while the object type is empty; otherwise the
 * default read-only state applies.
 */
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{

    class ControlValuePropertyNameStrategy: ControlStrategyBase, IPropertyReadOnly
    {
        public ControlValuePropertyNameStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (string.IsNullOrEmpty(list.ObjectType) || !viewModel.IsModel)
            {
                return true;
            }
            return defaultReadOnly;
        }
    }
}
