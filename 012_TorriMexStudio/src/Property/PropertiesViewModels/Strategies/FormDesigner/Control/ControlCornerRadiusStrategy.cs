/*
 * Handles the corner radius property. It is shown through the studio's UInt32Converter and locked
 * for flat buttons.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlCornerRadiusStrategy : ControlStrategyBase, IPropertyDisplay, IPropertyReadOnly
    {

        public ControlCornerRadiusStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {

        }

        public TypeConverter GetConverter()
        {
            // A new converter instance is returned on every call.
            return new TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.UInt32Converter();
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Read-only only when the model defines CornerRadius and the control is a rich-client
            // or web-client button with Flat style. defaultReadOnly is ignored, so every other
            // control stays editable.
            bool isReadOnly = false;
            if (list.IsPropertyExistsInModel(PropType.CornerRadius))
            {
                if (list.IsRichClientButton() || list.IsWebClientButton())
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
