/*
 * Decides when this property is shown and when it is locked. It is hidden in a Japanese
 * environment, on non-rich-client edit and RTF edit controls, and on RTF text shown as static. It
 * is locked on rich-client radio buttons drawn with button appearance.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlHebrewStrategy : ControlStrategyBase, IPropertyVisible, IPropertyReadOnly
    {
        public ControlHebrewStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
        
        }

        public bool IsVisible(bool defaultVisibility)
        {

            // Each check can only clear defaultVisibility and never sets it back, so any hiding
            // condition wins regardless of order.
            if (StudioEnvironment.IsJapanese)
            {
                defaultVisibility = false;
            }
            if (!list.ModelType.IsRichClientCtrl())
            {
                if (list.ModelType.IsEdit() || list.ModelType.IsRtfEdit())
                {
                    defaultVisibility = false;
                }
            }
            if (list.IsRtfTextAsStatic())
            {
                defaultVisibility = false;
            }
            return defaultVisibility;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            // Both the radio type and the rich-client type are required. In every other case the
            // result is false and defaultReadOnly is ignored.
            if (list.ModelType.IsRadio() && list.ModelType.IsRichClientCtrl())
            {
                if (list.RadioButtonAppearance == RbAppearance.Button)
                {
                    isReadOnly = true;
                }
            }
            return isReadOnly;
        }
    }
}
