/*
 * Handles the web style property. When the user changes it in the grid, related scrolling settings
 * are adjusted, and a reset reinherits only the scroll bar thumb.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlWebStyleStrategy : ControlStrategyBase, ISetPropertyData,IResetProperty
    {
        public ControlWebStyleStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {   
        }
       
        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // Changes that do not come from the property grid leave the dependent settings
            // untouched.
            if (originatedFromPropertyGrid)
            {
                // WebClient turns the scroll bar thumb on and the scroll bar off. Any other style
                // turns the thumb off and clears ServerReadAhead.
                if ((TableWebStyle)newValue == TableWebStyle.WebClient)
                {
                    list.ScrollBarThumb = ScrollBarThumbType.Yes;
                    list.ScrollBar = false;
                }
                else
                {
                    list.ScrollBarThumb = ScrollBarThumbType.No;
                    list.ServerReadAhead = false;
                }
            }   
        }
        public void ResetValue()
        {
            list.ReInherit(PropType.ScrollBarThumb);
        }
    }
}
