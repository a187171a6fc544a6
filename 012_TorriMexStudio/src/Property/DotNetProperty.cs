/*
 * Represents one property read from the native dll: its id, expression, map details and value.
 * ConvertFromDllElement fills it from a GENERIC_PROPERTY, and ConvertToDllElement writes it back
 * to a PROPERTY_ITEM. Both hand value marshaling to the owning PropListBase passed as
 * DataElementManager.
 */
using System;
using System.Collections.Generic;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Bridge;
using System.Runtime.InteropServices;

namespace TorriMex.Studio.Property
{
    [Serializable]
    class DotNetProperty : Property
    {
        internal MapDetails MapDetails
        {
            get;
            private set;
        }

        public int PropId
        {
            get;
            set;
        }

        public override int Key
        {
            get { return PropId; }
        }
        
        public void ConvertFromDllElement(StudioDllWrapper.GENERIC_PROPERTY dllElement, object DataElementManager)
        {
            PropListBase owningPropList = (PropListBase)DataElementManager;
            Expression = dllElement.Expression;
            PropId = dllElement.PropId;

            MapDetails = new MapDetails();
            MapDetails.ConvertFromDllElement(dllElement.MapDetails);
            MapDetails.NameKey = MarshalObject.UnmarshalAndFreeAnsi(dllElement.PropertyDetails.DisplayNameStr);
            MapDetails.DescriptionKey = MarshalObject.UnmarshalAndFreeAnsi(dllElement.PropertyDetails.HelpStr);
            // OptionValuesCount ints are read from the native block in 4-byte steps; a count of 3
            // reads offsets 0, 4 and 8. The block is then freed with FreeCoTaskMem, so it must
            // come from the COM task allocator. With a count of 0, allowedEnumValues is left unset
            // and nothing is freed.
            if(dllElement.PropertyDetails.OptionValuesCount > 0)
            {
                MapDetails.allowedEnumValues = new List<object>();
                IntPtr ptrHelpPage = dllElement.PropertyDetails.OptionValues;
                for(int i = 0; i < dllElement.PropertyDetails.OptionValuesCount; i++)
                {
                    MapDetails.allowedEnumValues.Add(Marshal.ReadInt32(ptrHelpPage));
                    ptrHelpPage += sizeof(int);
                }
                Marshal.FreeCoTaskMem(dllElement.PropertyDetails.OptionValues);
            }
            // DataType must be set before the value is unmarshalled, because
            // DotNetPropList.UnmarshalValue reads it to decide whether the value is a plain int.
            MapDetails.DataType = (DataTypes)dllElement.PropertyDetails.DataType;
            
            value = owningPropList.UnmarshalValue(this, dllElement.value);
        }


        public override void ConvertToDllElement(StudioDllWrapper.PROPERTY_ITEM dllElement, object DataElementManager)
        {
            PropListBase owningPropList = (PropListBase)DataElementManager;
            dllElement.expression = Expression;
            // PropId travels in the item's propType field.
            dllElement.propType = PropId;
            dllElement.value = owningPropList.MarshalValue(this);
        }
    }
}
