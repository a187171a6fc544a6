/*
 * Base of every property element. It keeps the property's type, its as-data flag and its
 * expression, and copies those three to and from the native PROPERTY_ITEM. Subclasses provide the
 * value storage behind GetTypedValue and SetValue. Key exposes the property type as an int for
 * dictionary lookups.
 */
using System;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Property
{
    [Serializable]
    public abstract class PropertyBase : DataElement.DataElementBase<Studio.Bridge.StudioDllWrapper.PROPERTY_ITEM>, DataElement.IDictionaryElement
    {
        public const int GENERIC_PROPERTY_BASE_ID = 10000;

        public abstract T GetTypedValue<T>();

        public abstract void SetValue<T>(T value);

        /// <summary>
        /// Set only by the typed constructor or when reading a native item. The parameterless
        /// constructor leaves it at its zero value until a read.
        /// </summary>
        public PropType propType { get; private set; }

        public bool IsAsData { get; set; }

        public virtual int Expression { get; set; }


        public PropertyBase()
        { }

        public PropertyBase(PropType propType)
        {
            this.propType = propType;
        }

        /// <summary>
        /// Every property reads and writes these fields of the native item; the property list
        /// (DataElementManager) is needed only for the value, which the subclasses move.
        /// </summary>
        public override void ConvertFromDllElement(StudioDllWrapper.PROPERTY_ITEM dllElement, Object DataElementManager)
        {
            ConvertFromDllElement(dllElement);
        }

        protected override void ConvertFromDllElement(StudioDllWrapper.PROPERTY_ITEM dllElement)
        {
            Expression = dllElement.expression;
            propType = (PropType)dllElement.propType;
            // The native flag is an integer, and any nonzero value reads as true.
            IsAsData = dllElement.isAsData != 0;
        }

        public override void ConvertToDllElement(StudioDllWrapper.PROPERTY_ITEM dllElement, Object DataElementManager)
        {
            ConvertToDllElement(dllElement);
        }

        protected override void ConvertToDllElement(StudioDllWrapper.PROPERTY_ITEM dllElement)
        {
            dllElement.expression = Expression;
            dllElement.propType = (int)propType;
            // The flag is written as 1 or 0, so a read after a write gives back the same bool.
            dllElement.isAsData = IsAsData ? 1: 0;
        }

        public virtual int Key
        {
            get { return (int)propType; }
        }
    }
}
