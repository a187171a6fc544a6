/*
 * Locks the binding-level property for controls stored as DATE or TIME.
 */
using System;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlBindingLevelStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        public ControlBindingLevelStrategy(ControlPropertiesViewModel controlPropertiesViewModel, MagicPropListBase list) : base(controlPropertiesViewModel,list) { }

        // Readonly if the control is of type date or time
        public bool IsReadOnly(bool defaultReadOnly)
        {
            // The default is ignored only in this case. For any other attribute a default of true
            // still makes the property read-only.
            if (list.Attribute == com.torrimex.util.StorageAttributeType.DATE 
                || list.Attribute == com.torrimex.util.StorageAttributeType.TIME)
            {
                return true;
            }
            return defaultReadOnly;
            
        }
    }
}
