/*
 * Handles the data source property name. It is hidden for .NET controls outside model editing and
 * locked until an object type is set.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlDataSourcePropertyNameStrategy : ControlStrategyBase, IPropertyVisible, IPropertyReadOnly
    {
        public ControlDataSourcePropertyNameStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
        }

        public bool IsVisible(bool defaultVisibility)
        {
            // The || is evaluated before ?:. A non-.NET control or a model keeps
            // defaultVisibility, and anything else is hidden.
            return !list.ModelType.IsCtrlDOTNet() || viewModel.IsModel ? defaultVisibility : false;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // A null or empty ObjectType makes the property read-only.
            return string.IsNullOrEmpty(list.ObjectType);
        }
    }
}
