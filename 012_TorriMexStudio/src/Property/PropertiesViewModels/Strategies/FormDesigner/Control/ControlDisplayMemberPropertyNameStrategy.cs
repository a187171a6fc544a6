/*
 * Handles the display member property name. It follows the same visibility rule as the data source
 * property name and stays locked for a .NET control until its data source property is filled in.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlDisplayMemberPropertyNameStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyVisible    
    {
        public ControlDisplayMemberPropertyNameStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Only .NET controls with an empty DnControlDataSourceProperty are forced read-only,
            // and everything else returns defaultReadOnly.
            if (list.ModelType.IsCtrlDOTNet() && string.IsNullOrEmpty(list.DnControlDataSourceProperty))
            {
                return true;
            }
            return defaultReadOnly;
        }
        public bool IsVisible(bool defaultVisibility)
        {
            // Shown for non-.NET controls or when editing a model, and hidden otherwise.
            return !list.ModelType.IsCtrlDOTNet() || viewModel.IsModel ? defaultVisibility : false;
        }
    }
}
