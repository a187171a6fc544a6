/*
 * Gives the border focus width property its grid converter. This is the studio's own
 * UInt32Converter, not the System.ComponentModel one, and a new instance is created on every
 * GetConverter call.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlBorderFocusWidthStrategy : ControlStrategyBase, IPropertyDisplay
    {
        public ControlBorderFocusWidthStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {

        }

        public TypeConverter GetConverter()
        {
            return new TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.UInt32Converter();
        }
    }
}
