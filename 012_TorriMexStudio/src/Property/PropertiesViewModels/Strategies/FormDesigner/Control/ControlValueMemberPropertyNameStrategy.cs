using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlValueMemberPropertyNameStrategy: ControlStrategyBase, IPropertyReadOnly, IPropertyVisible
    {

        public ControlValueMemberPropertyNameStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
        }

        //in case of DotNet control, as value property name is dropdown (not mid tier as the value property name, can be any string we write)
        //value member property name needs to be greyed out 
        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (list.ModelType.IsCtrlDOTNet() && string.IsNullOrEmpty(list.DnControlDataSourceProperty))
            {
                return true;
            }
            return defaultReadOnly;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            // For .NET controls the property shows only in models.
            if (list.ModelType.IsCtrlDOTNet() && !viewModel.IsModel)
                return false;
            return defaultVisibility;
        }

    }
}
