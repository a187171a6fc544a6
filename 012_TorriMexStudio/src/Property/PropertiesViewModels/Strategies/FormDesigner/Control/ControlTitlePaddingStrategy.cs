/*
 * Handles the title padding property. It is shown through the studio's UInt16Converter, not the
 * System.ComponentModel type of the same name, and a new instance is created on every GetConverter
 * call.
 */
using com.torrimex.util;
using com.torrimex.win32;
using TorriMex.Common.Utils;
using TorriMex.Studio.Forms;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlTitlePaddingStrategy : ControlStrategyBase, IPropertyDisplay
    {

        public ControlTitlePaddingStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {

        }

        public TypeConverter GetConverter()
        {
            return new TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.UInt16Converter();
        }
    }
}
