/*
 * Handles the mobile border width property. It is shown through the studio's UInt32Converter and
 * locked for flat rich-client buttons.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlMobileBorderWidthStrategy : ControlStrategyBase, IPropertyDisplay, IPropertyReadOnly
    {

        public ControlMobileBorderWidthStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {

        }

        public TypeConverter GetConverter()
        {
            return new TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.UInt32Converter();
        }


        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Unlike the corner radius and border colour rules, web-client buttons are not
            // checked. Read-only needs MobileBorderWidth in the model, a rich-client button and
            // Flat style, and defaultReadOnly is otherwise ignored.
            bool isReadOnly = false;
            if (list.IsPropertyExistsInModel(PropType.MobileBorderWidth))
            {
                if (list.IsRichClientButton())
                {
                    if (list.ButtonStyle == CtrlButtonTypeGui.Flat)
                    {
                        isReadOnly = true;
                    }
                }

            }
            return isReadOnly;
        }
    }
}
