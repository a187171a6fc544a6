/*
 * Always shows the value changed event name for .NET controls and uses the default visibility for
 * others. It locks outside the model, or while the value property name is empty.
 */
using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlValueChangedEventnameStrategy: ControlStrategyBase, IPropertyVisible, IPropertyReadOnly
    {
        public ControlValueChangedEventnameStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
        }

        public bool IsVisible(bool defaultVisibility)
        {
            if (list.ModelType.IsCtrlDOTNet())
            {
                return true;
            }

            return defaultVisibility;
        }


        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (string.IsNullOrEmpty(list.DnControlValueProperty) || !viewModel.IsModel)
            {
                return true;
            }
            return defaultReadOnly;
        }

    }
}
