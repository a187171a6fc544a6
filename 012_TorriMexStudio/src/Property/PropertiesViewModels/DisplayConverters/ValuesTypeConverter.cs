using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
    /// <summary>
    /// A long property whose drop-down offers a fixed list of usual values; any other number may
    /// still be typed.
    /// </summary>
    class ValuesTypeConverter : Int64Converter
    {
        private readonly long[] values;

        public ValuesTypeConverter(params long[] values)
        {
            this.values = values;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(values);
        }
    }
}
