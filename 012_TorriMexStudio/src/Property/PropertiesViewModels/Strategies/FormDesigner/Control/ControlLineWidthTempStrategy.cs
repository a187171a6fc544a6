/*
 * Another set of line width rules. The property is shown unless the control is a static text
 * control, which shows it only when IsJapanese is true. It locks for static text and uses the same
 * converter as ControlLineWidthStrategy.
 */
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Utils;
using System.ComponentModel;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlLineWidthTempStrategy: ControlStrategyBase, IPropertyVisible, IPropertyReadOnly, IPropertyDisplay
    {

        public ControlLineWidthTempStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {

        }
        public bool IsVisible(bool defaultVisibility)
        {
            // For example, a non-static text control is always visible, while a static one is
            // visible only under IsJapanese.
            if (!(list.ModelType.IsTextCtrl() && list.ModelType.IsStatic()) ||
                TorriMex.Studio.Environment.StudioEnvironment.IsJapanese)
            {
                return true;
            }
            return false;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (list.IsStaticText())
            {
                return true;
            }
            return false;
        }

        public TypeConverter GetConverter()
        {
            return new LineWidthDisplayConverter(list);
        }
    }
}
