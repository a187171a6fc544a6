/*
 * Handles the border colour property. The editor and converter come from ControlColorStrategyBase,
 * and this class supplies the current colour and decides when the property is locked or hidden.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlBorderColorStrategy : ControlColorStrategyBase, IPropertyReadOnly, IPropertyVisible
    {
        /// <summary>
        /// The base class reads this when it builds the editor, so the editor opens on the
        /// control's current border colour.
        /// </summary>
        public override long SelectedColorIndex
        {
            get { return list.BorderColor; }
        }

        public ControlBorderColorStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(container, pvm, list, PropType.BorderColor)
        {

        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Locked only when the model defines BorderColor and the control is a rich-client or
            // web-client button with Flat style. defaultReadOnly is ignored, so every other case
            // is editable.
            bool isReadOnly = false;
            if (list.IsPropertyExistsInModel(PropType.BorderColor))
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

        public bool IsVisible(bool defaultVisibility)
        {
            // Static text and RTF text shown as static hide the property, and other controls keep
            // the caller's default.
            if (list.IsRtfTextAsStatic() || list.IsStaticText())
            {
                return false;
            }
            return defaultVisibility;
        }
    }
}
