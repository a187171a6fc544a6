/*
 * Type converter that maps between a task element reference's key and the integer display index
 * that users see and type. Each conversion builds a fresh TaskElementReference over the collection
 * and task given at construction. ConvertTo sets the key and reads the index back as text.
 * ConvertFrom either sets the index or builds a reference from a given IO device or form, then
 * returns the resulting key.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.IODevices;
using TorriMex.Studio.Program.IOForms;
using TorriMex.Studio.Program.UserEvents;
using TorriMex.Studio.Property;
using TorriMex.Studio.Properties;
using System;
using System.ComponentModel;
using System.Globalization;

namespace TorriMex.Studio.Utils.Converters
{
    public class TaskElementReferenceDisplayConverter : TypeConverter
    {
        private Task task;
        private CollectionDelegate collection;

        /// <summary>
        /// The collection and task are kept for the converter's lifetime and passed into every
        /// reference it creates.
        /// </summary>
        public TaskElementReferenceDisplayConverter(CollectionDelegate collection, Task task)
        {
            this.task = task;
            this.collection = collection;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Strings come from typed input, and the three element types are accepted as direct
            // sources; any other source type defers to the base class.
            if (sourceType == typeof(string) ||
                sourceType == typeof(IODevice) ||
                sourceType == typeof(IOForm) ||
                sourceType == typeof(UserEvent))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(ReferencedKey))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
            object value, Type destinationType)
        {
            var newReference = new TaskElementReference(this.collection, this.task);
            // Only ReferencedKey inputs are handled here, and anything else goes to the base
            // TypeConverter behaviour.
            if (value is ReferencedKey)
            {
                newReference.ReferencedElementKey = (ReferencedKey)value;
                return newReference.DisplayIndex.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }


        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var newReference = new TaskElementReference(this.collection, this.task);
            int index = 0;
            if (value is String)
            {
                // Blank or whitespace text skips parsing and leaves the index at 0. Text such as
                // "abc" raises a validation error that names the integer type, while "3" sets the
                // index to 3.
                if (!String.IsNullOrWhiteSpace((string)value) && 
                    !Int32.TryParse((string)value, out index))
                {
                    throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ErrorInvalidtype, 
                        new object[] { Resources.Integer_s });
                }
                newReference.DisplayIndex = index;
                // The parsed index is checked against the range from 0 to the reference's
                // MaxDisplayIndex.
                ErrorUtils.PropertyCheckRangeValidation(index, 0, 
                    newReference.MaxDisplayIndex, "");
            }
            else if (value is ITableElement)
            {
                int pos = 0;
                // pos receives the position of the element's owning task relative to this task,
                // and that position is passed into the reference created below.
                this.task.GetRelativeParentIndex(((ITaskElement)value).Task, ref pos);
                if (value is IODevice)
                {
                    newReference = this.task.CreateIODeviceReference(((ITableElement)value).Isn, pos);
                }
                else if (value is IOForm)
                {
                    newReference = this.task.CreateIOFormReference(((ITableElement)value).Isn, pos);
                }
            }
            // For table elements that are neither an IO device nor an IO form, this returns the
            // key of the reference created at the start of the method.
            return newReference.ReferencedElementKey;
        }

    }
}
