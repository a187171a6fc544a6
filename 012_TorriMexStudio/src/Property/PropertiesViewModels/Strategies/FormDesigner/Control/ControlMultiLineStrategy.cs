/*
 * Manages a control's Multiline property. SetData clears any expandable window, then sets the
 * scroll, carriage return and word wrap settings to match the new value. IsReadOnly gathers the
 * cases where multiline cannot change, and IsVisible hides it for group and rich text controls.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlMultiLineStrategy : ControlStrategyBase, ISetPropertyData, IPropertyReadOnly, IPropertyVisible
    {
        public ControlMultiLineStrategy(MagicPropListBase list, ControlPropertiesViewModel pvm) : base(pvm, list)
        {
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // newValue is cast straight to bool, so callers must pass a boolean.
            bool multiLine = (bool)newValue;
            // Any expand window setting is cleared on each change, whether multiline is turned on
            // or off.
            if(list.IsPropertyExistsInModel(PropType.ExpandWindow) && list.ExpandWindow != ExpandableWindowType.NONE)
            {
                list.ExpandWindow = ExpandableWindowType.NONE;
            }
            // Turning it on enables vertical scroll and carriage returns with word wrap. Turning
            // it off clears both scrolls and clips text, and edit controls also lose
            // ScrollBarTemp.
            if (multiLine)
            {
                list.MultilineVerticalScroll = true;
                list.MultilineAllowCr = true;
                list.MultilineWordwrapScroll = MultilineHorizontalScrollBar.MULTILINE_SCROLLBAR_WORD_WRAP;
            }
            else
            {
                list.MultilineHorizontalScroll = false;
                list.MultilineVerticalScroll = false;
                list.MultilineWordwrapScroll = MultilineHorizontalScrollBar.MULTILINE_SCROLLBAR_CLIP;
                if(list.ModelType.IsEdit())
                    list.ScrollBarTemp = false;
                list.MultilineAllowCr = false;
            }
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool bReturn = false;
            // These first conditions match the ones under which ControlDataStrategy.SetData clears
            // Multiline.
            if (list.IsStaticGroup() || list.IsPropertyExistsInModel(PropType.Password) && list.Password ||
                list.ModelType.IsEdit() && list.Attribute != StorageAttributeType.ALPHA && list.Attribute != StorageAttributeType.UNICODE ||
                list.IsRtfText())
            {
                bReturn = true;
            }
            else if (list.ModelType.IsTextCtrl() && list.IsTextStaticLines())
            {
                bReturn = true;
            }
            else if (!viewModel.IsModel && list.ModelType.IsEdit() && list.ModelType.IsBrowserCtrl())
            {
                list.CopyPropertyFromParent(PropType.Multiline);
                bReturn = true;
            }
            // The later checks can only set bReturn to true. Tab controls lock unless they are
            // SysTabControl32 with a tab width that is not FIXED.
            if (list.ModelType.IsTab())
            {
                if (!list.IsTabSysTabControl32())
                    bReturn = true;
                else if (list.TabControlTabsWidth == TabControlTabsWidth.FIXED)
                    bReturn = true;
            }
            if (list.ModelType.IsRadio() && list.IsPropertyExistsInModel(PropType.Style3d) && list.Style3d.Raised3D())
            {
                bReturn = true;
            }
            if (list.ModelType.IsCheckBox())
            {
                if (list.IsPropertyExistsInModel(PropType.Style3d) && list.Style3d.Raised3D())
                    bReturn = true;
                if (list.IsPropertyExistsInModel(PropType.CheckboxMainStyle) && list.CheckboxMainStyle == CheckboxMainStyle.Switch)
                {
                    bReturn = true;
                }
            }
            // A shown zoom button locks Multiline for any control type.
            if (list.IsPropertyExistsInModel(PropType.ShowZoomButton) && list.ShowZoomButton)
                bReturn = true;

            return bReturn;

        }

        public bool IsVisible(bool defaultVisibility)
        {
            if (list.IsGui0GroupControl() || list.IsStaticGroup() || list.IsRichText())
            {
                return false;
            }
            return defaultVisibility;
        }
    }
}
