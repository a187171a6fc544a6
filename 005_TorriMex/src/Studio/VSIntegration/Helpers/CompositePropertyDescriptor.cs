/*
 * Merges several property descriptors into one. Metadata such as category, type, component type
 * and editor comes from the first descriptor, while reads compare all values and writes go to all.
 * When the inner values differ, GetValue returns a prepared empty value instead. That is a
 * ComplexValue whose expression type is kept only if all agree, an empty string for converters
 * that show a default value, or null. Flag queries combine the inner answers, some requiring all
 * and some any, and IsSelected and the break and as-data actions are pushed down to inner
 * IMgPropertyDescriptor instances.
 */
using TorriMex.Studio.Property.ComplexValues;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using System;
using System.ComponentModel;

namespace Studio.VSIntegration.Helpers
{
    class CompositePropertyDescriptor : PropertyDescriptor, IMgPropertyDescriptor
    {
        private PropertyDescriptor[] propertyDescriptors;
        private object emptyVal;
        private TypeConverter converter;
        private bool isSelected;

        public Action ReinitializeCallback { get; set; }

        /// <summary>
        /// The array must hold at least one descriptor, because the first one decides the converter
        /// and the empty value.
        /// </summary>
        public CompositePropertyDescriptor(string name, PropertyDescriptor[] propertyDescriptorsArray, Attribute[] attrs)
            : base(name, attrs)
        {
            propertyDescriptors = propertyDescriptorsArray;
            // If the first converter exposes sub-properties (queried with a null context), a
            // CompositeItemsConverter over all descriptors is used; otherwise the first converter
            // is reused as is.
            var innerProperties = propertyDescriptors[0].Converter.GetProperties(null, null, null);
            if (innerProperties != null && innerProperties.Count > 0)
            {
                converter = new CompositeItemsConverter(propertyDescriptors);
            }
            else
            {
                converter = propertyDescriptors[0].Converter;
            }
            // The first value is read with a null component only to detect ComplexValue
            // properties. For any other type, emptyVal stays null unless the converter reports
            // that it shows a default value.
            var o = propertyDescriptors[0].GetValue(null);
            if (o is ComplexValue)
            {
                emptyVal = new ComplexValue();
            }
            else if (converter is IDefaultValueShown && ((IDefaultValueShown)converter).ShowsDefaultValue)
            {
                emptyVal = "";
            }
        }

        public override TypeConverter Converter
        {
            get
            {
                return converter;
            }
        }

        public override string Category
        {
            get
            {
                return propertyDescriptors[0].Category;
            }
        }

        public override object GetEditor(Type editorBaseType)
        {
            // No editor is offered when any inner descriptor is read-only.
            if (!IsReadOnly)
            {
                return propertyDescriptors[0].GetEditor(editorBaseType);
            }
            else
            {
                return null;
            }
        }

        public override bool CanResetValue(object component)
        {
            // Resettable only if every inner descriptor is.
            foreach (PropertyDescriptor desc in propertyDescriptors)
            {
                if (!desc.CanResetValue(component))
                {
                    return false;
                }
            }
            return true;
        }

        public override Type ComponentType
        {
            get { return propertyDescriptors[0].ComponentType; }
        }

        /// <summary>
        /// Example: the values 5, 5, 7 differ at the third descriptor, so the empty value is
        /// returned, while null, null gives null. The comparison uses the first value's Equals, and
        /// the loop also compares the first descriptor with itself.
        /// </summary>
        public override object GetValue(object component)
        {
            var value = propertyDescriptors[0].GetValue(component);
            bool different = false;
            foreach (PropertyDescriptor desc in propertyDescriptors)
            {
                var curValue = desc.GetValue(component);
                if (value == null && curValue != null)
                {
                    different = true;
                    break;
                }
                if (value != null && !value.Equals(curValue))
                {
                    different = true;
                    break;
                }
            }
            if (different)
                return GetEmptyValue(component);
            return value;
        }

        public override bool IsReadOnly
        {
            get
            {
                // Read-only as soon as any inner descriptor is.
                foreach (PropertyDescriptor desc in propertyDescriptors)
                {
                    if (desc.IsReadOnly)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public override Type PropertyType
        {
            get { return propertyDescriptors[0].PropertyType; }
        }

        /// <summary>
        /// An IMgPropertyDescriptor is reset only when it can reset its property value; any other
        /// inner descriptor is reset as it is.
        /// </summary>
        public override void ResetValue(object component)
        {
            foreach (PropertyDescriptor desc in propertyDescriptors)
            {
                if (!(desc is IMgPropertyDescriptor) || ((IMgPropertyDescriptor)desc).CanResetPropertyValue())
                    desc.ResetValue(component);
            }
        }

        public override void SetValue(object component, object value)
        {
            // Writes the same value to every descriptor, then calls ReinitializeCallback once
            // after all the writes.
            foreach (PropertyDescriptor desc in propertyDescriptors)
            {
                desc.SetValue(component, value);
            }
            if (ReinitializeCallback != null)
            {
                ReinitializeCallback();
            }
        }

        public override bool ShouldSerializeValue(object component)
        {
            // Worth serializing if any inner descriptor says so.
            foreach (PropertyDescriptor desc in propertyDescriptors)
            {
                if (desc.ShouldSerializeValue(component))
                {
                    return true;
                }
            }
            return false;
        }

        public bool ForceReadOnly
        {
            get
            {
                // True if any inner descriptor forces read-only; plain descriptors count as not
                // forcing it.
                foreach (PropertyDescriptor desc in propertyDescriptors)
                {
                    if ((desc is IMgPropertyDescriptor) && ((IMgPropertyDescriptor)desc).ForceReadOnly)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                // The setter pushes the flag down to each inner IMgPropertyDescriptor, while the
                // getter returns only the locally stored flag.
                foreach (PropertyDescriptor desc in propertyDescriptors)
                {
                    if (desc is IMgPropertyDescriptor)
                    {
                        ((IMgPropertyDescriptor)desc).IsSelected = value;
                    }
                }
                isSelected = value;
            }
        }

        public PropertyDescriptor GetInnerPropertyDescriptor()
        {
            // The first descriptor stands for the whole group.
            return propertyDescriptors[0];
        }

        public bool IsPropertyInheritedFromData()
        {
            // Every inner descriptor must be an IMgPropertyDescriptor that reports inheritance; a
            // single plain descriptor makes the result false.
            foreach (PropertyDescriptor desc in propertyDescriptors)
            {
                if (!(desc is IMgPropertyDescriptor) ||
                    !((IMgPropertyDescriptor)desc).IsPropertyInheritedFromData())
                {
                    return false;
                }
            }
            return true;
        }

        public bool CanResetPropertyValue()
        {
            // Unlike the all-or-nothing checks above, this check and the next three return true
            // when any one inner IMgPropertyDescriptor allows the action.
            foreach (PropertyDescriptor desc in propertyDescriptors)
            {
                if (desc is IMgPropertyDescriptor &&
                    ((IMgPropertyDescriptor)desc).CanResetPropertyValue())
                {
                    return true;
                }
            }
            return false;
        }

        public bool CanSetAsData()
        {
            foreach (PropertyDescriptor desc in propertyDescriptors)
            {
                if (desc is IMgPropertyDescriptor &&
                    ((IMgPropertyDescriptor)desc).CanSetAsData())
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsAsDataCommandSupported()
        {
            foreach (PropertyDescriptor desc in propertyDescriptors)
            {
                if (desc is IMgPropertyDescriptor &&
                    ((IMgPropertyDescriptor)desc).IsAsDataCommandSupported())
                {
                    return true;
                }
            }
            return false;
        }

        public bool CanBreak()
        {
            foreach (PropertyDescriptor desc in propertyDescriptors)
            {
                if (desc is IMgPropertyDescriptor &&
                    ((IMgPropertyDescriptor)desc).CanBreak())
                {
                    return true;
                }
            }
            return false;
        }

        public void BreakProperty()
        {
            // Only inner descriptors that report CanBreak are broken; the rest are left as they
            // are.
            foreach (PropertyDescriptor desc in propertyDescriptors)
            {
                if (desc is IMgPropertyDescriptor && ((IMgPropertyDescriptor)desc).CanBreak())
                {
                    ((IMgPropertyDescriptor)desc).BreakProperty();
                }
            }
        }

        public void SetAsData(object component)
        {
            foreach (PropertyDescriptor desc in propertyDescriptors)
            {
                // As with breaking, only the inner descriptors that report CanSetAsData receive
                // the call.
                if (desc is IMgPropertyDescriptor && ((IMgPropertyDescriptor)desc).CanSetAsData())
                {
                    ((IMgPropertyDescriptor)desc).SetAsData(component);
                }
            }
        }

        /// <summary>
        /// For a ComplexValue empty value, its Expression takes the first descriptor's expression
        /// type and becomes NONE at the first mismatch, so A, A, B yields NONE. The same instance
        /// is overwritten and returned on every call, and other empty values are returned as
        /// stored.
        /// </summary>
        private object GetEmptyValue(object component)
        {
            ComplexValue val = emptyVal as ComplexValue;
            if (val != null)
            {
                val.Expression = ((ComplexValue)propertyDescriptors[0].GetValue(component)).Expression;

                foreach (PropertyDescriptor desc in propertyDescriptors)
                {
                    // Assumes every inner value is a ComplexValue; any other type throws at the
                    // cast.
                    ComplexValue iterVal = (ComplexValue)desc.GetValue(component);
                    if (val.Expression != iterVal.Expression)
                    {
                        val.Expression = COMPLEX_VALUE_EXP_TYPE.NONE;
                        break;
                    }
                }
            }
            return emptyVal;
        }

        public void ResetAll(object component)
        {
        }
    }
}
