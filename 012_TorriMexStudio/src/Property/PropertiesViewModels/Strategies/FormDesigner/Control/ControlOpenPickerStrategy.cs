/*
 * Handles the open picker property. It is read-only unless the control's storage attribute is
 * UNICODE or BLOB, and defaultReadOnly is ignored.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlOpenPickerStrategy : ControlStrategyBase,IPropertyReadOnly
    {
        public ControlOpenPickerStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Starts locked, so every attribute other than UNICODE or BLOB keeps the property
            // read-only.
            bool isReadOnly = true;
            if (list.Attribute == StorageAttributeType.UNICODE || list.Attribute == StorageAttributeType.BLOB)
            {
                isReadOnly = false;
            }
            
            return isReadOnly;
        
        }
    }
}
