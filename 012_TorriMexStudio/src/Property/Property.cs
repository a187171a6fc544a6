/*
 * Keeps a property's value as a plain object. It moves that value to and from the native
 * PROPERTY_ITEM through a MagicPropList, which marshals the value while the base class copies the
 * other fields.
 */
using System;
using TorriMex.Studio.Bridge;
using log4net;

namespace TorriMex.Studio.Property
{
    [Serializable]
    public class Property:PropertyBase
    {
        protected object value;
        public Property()
        {
        }
        public Property(PropType propType) : base(propType)
        {
        }

        public override T GetTypedValue<T>()
        {
            if (value == null)
            {
                return default(T);
            }
            // This is an unboxing cast, so T must match the stored type. For example, a boxed int
            // read as long throws InvalidCastException.
            return (T)value;
        }

        public override void SetValue<T>(T value)
        {
            this.value = value;
        }

        public override void ConvertFromDllElement(StudioDllWrapper.PROPERTY_ITEM dllElement, object DataElementManager)
        {
            base.ConvertFromDllElement(dllElement, DataElementManager);
            // The manager must be a MagicPropList; any other object makes this cast throw.
            MagicPropList propList = (MagicPropList)DataElementManager;
            value = propList.UnmarshalValue(this, dllElement.value);
        }

        public override void ConvertToDllElement(StudioDllWrapper.PROPERTY_ITEM dllElement, object DataElementManager)
        {
            base.ConvertToDllElement(dllElement,DataElementManager);
            MagicPropList propList = (MagicPropList)DataElementManager;
            dllElement.value = propList.MarshalValue(this);
        }
    }
}
