using System;
using System.ComponentModel;
using System.Globalization;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
    /// <summary>
    /// A name typed in the grid is stored without leading and trailing blanks.
    /// </summary>
    public class TrimDisplayConverter : StringConverter
    {
        protected MagicPropListBase list;

        public TrimDisplayConverter(MagicPropListBase list)
        {
            this.list = list;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
                return ((string)value).Trim();
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// Shows the variable name of a control's data in the owning task; no name shows as empty
    /// text, and typed text is stored trimmed.
    /// </summary>
    public class VariableNameDisplayConverter : TrimDisplayConverter
    {
        private Program.Task task;

        public VariableNameDisplayConverter(MagicPropListBase list, Program.Task task)
            : base(list)
        {
            this.task = task;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value == null)
                return String.Empty;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
