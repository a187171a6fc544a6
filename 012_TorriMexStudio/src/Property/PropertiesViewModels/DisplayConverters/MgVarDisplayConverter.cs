using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using System;
using System.ComponentModel;
using System.Globalization;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
    /// <summary>
    /// Converts between the literal of a variable typed in the grid ('A', 'AB') and the key of
    /// that variable as seen from the given task.
    /// </summary>
    public class MgVarDisplayConverter : TypeConverter
    {
        protected Task task;

        public MgVarDisplayConverter(Task task)
        {
            this.task = task;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string) || sourceType == typeof(Vee) || sourceType == typeof(ReferencedKey))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string) || destinationType == typeof(ReferencedKey))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Blank text clears the variable; text that names no variable of the task is rejected.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                ReferencedKey key = MgVar.Literal2ReferencedKey(task, (string)value);
                if (key.Isn == 0 && !String.IsNullOrWhiteSpace((string)value))
                {
                    throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ErrorInvalidtype, Resources.Literal_s);
                }
                return key;
            }
            if (value is Vee)
            {
                // The key counts the levels from this task up to the task that defines the variable.
                var vee = (Vee)value;
                int parent = 0;
                task.GetRelativeParentIndex(vee.Task, ref parent);
                return task.CreateVariableReference(vee.Isn, parent).ReferencedElementKey;
            }
            if (value is ReferencedKey)
            {
                return value;
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var mgVar = value as MgVar;
            ReferencedKey key = mgVar != null ? mgVar.ReferencedElementKey : value as ReferencedKey;
            if (key != null)
            {
                if (destinationType == typeof(string))
                {
                    return MgVar.ReferencedKey2Literal(task, key);
                }
                if (destinationType == typeof(ReferencedKey))
                {
                    return key;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
