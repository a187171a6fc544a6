/*
 * Supplies the Layer property's display converter, making a new LayerDisplayConverter on each
 * request; no other rules are added.
 */
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlLayerStrategy : ControlStrategyBase, IPropertyDisplay
    {
        public ControlLayerStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
        }

        public TypeConverter GetConverter()
        {
            return new LayerDisplayConverter();
        }
    }

}
