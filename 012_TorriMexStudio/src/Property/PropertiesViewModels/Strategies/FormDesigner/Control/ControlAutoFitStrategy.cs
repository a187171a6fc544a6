/*
 * Supplies the type converter for an AutoFit property and narrows the offered choices when the
 * edited control is a frame. GetConverter builds a fresh ControlAutoFitDisplayConverter on each
 * call.
 */
using System.Collections.Generic;
using System.ComponentModel;
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlAutoFitStrategy : ControlStrategyBase, IPropertyDisplay
    {
        public ControlAutoFitStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
        }

        public TypeConverter GetConverter()
        {
            // Null means nothing is excluded. Only frames get a list, which drops TemplateOnly and
            // SingleLine from the values the converter offers.
            List<AutoFit> excludedAutoFits = null;
            if (list.ModelType.IsFrame())
            {
                excludedAutoFits = new List<AutoFit>();
                excludedAutoFits.Add(AutoFit.TemplateOnly);
                excludedAutoFits.Add(AutoFit.SingleLine);
            }
            return new ControlAutoFitDisplayConverter(list, typeof(AutoFit), excludedAutoFits);
        }
    }
}
