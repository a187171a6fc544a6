/*
 * Converts between grid text and MgVal values for the value type given at construction.
 * ConvertFrom builds a new MgVal whose slot is chosen by that type. ConvertTo reads back from the
 * slot named by the stored MgVal's own type. Numeric input problems become
 * PropertyValidationException so the grid can report range or type errors. The date and time
 * converters derive from this class and replace both conversions.
 */
using System.Globalization;
using TorriMex.Studio.DataSource;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Field
{
    /// <summary>
    /// converts the value to MgVal
    /// </summary>
    internal class MgValConverter : System.ComponentModel.TypeConverter
    {
        /// <summary>
        /// Fixed per instance; it selects which MgVal slot ConvertFrom fills.
        /// </summary>
        private ValType valType;

        public MgValConverter(ValType valType)
        {
            this.valType = valType;
        }

        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType)
        {
            // Strings are the one source type added on top of the base converter.
            if (sourceType == typeof(string))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
        {
            if (destinationType == typeof(MgVal))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context,
                                           System.Globalization.CultureInfo culture, object value)
        {
            // The new MgVal is created with the converter's type even for types that fall to the
            // base call below.
            MgVal MGValue = new MgVal(valType);
            switch (valType)
            {
                case ValType.ALPHA:
                    // Alpha input must already be a string; the cast rejects other types.
                    MGValue.StrVal = (string)value;
                    return MGValue;

                case ValType.NUMERIC:
                    {
                        try
                        {
                            // Only the integer slot is filled and flagged, so numeric text must be
                            // a whole number within int range.
                            MGValue.IntVal = int.Parse(value.ToString());
                            MGValue.IsIntVal = true;
                        }
                        catch (System.OverflowException)
                        {
                            // "99999999999" overflows int and is reported as out of range 0 to
                            // int.MaxValue.
                            throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ErrorOutOfRange, 0, int.MaxValue);
                        }
                        catch (System.FormatException)
                        {
                            // Text such as "1.5" or "abc" is reported as an invalid Integer type.
                            throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ErrorInvalidtype, Properties.Resources.Integer_s);
                        }
                        return MGValue;
                    }

                case ValType.LOGICAL:
                    // A bool is stored as is; text is parsed as a logical value.
                    MGValue.BoolVal = value is bool ? (bool)value : bool.Parse(value.ToString());
                    return MGValue;

                case ValType.UNICODE:
                    // Unicode input is passed through StringUtils.GetUnicodeString before storage.
                    MGValue.UStrVal = StringUtils.GetUnicodeString((string)value);
                    return MGValue;

                default:
                    // Any other ValType gets no MgVal; the base TypeConverter handles it.
                    return base.ConvertFrom(context, culture, value);
            }
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context,
                                          System.Globalization.CultureInfo culture, object value,
                                          System.Type destinationType)
        {
            MgVal mg;
            MgVal MGValue = new MgVal(valType);
            // Null returns at once, before the cast to MgVal.
            if (value == null)
            {
                return null;
            }

            if (MGValue != null)
            {
                mg = (MgVal)value;

                // Switches on the stored value's own type, so any MgVal prints whatever this
                // converter's valType is. Logical values come back as text when text is asked for,
                // else as a bool. Any other
                // type falls through to the base converter.
                switch (mg.ValType)
                {
                    case ValType.ALPHA:
                        return mg.StrVal;

                    case ValType.NUMERIC:
                        {
                            // Integer-flagged numbers print their int value. Others print the
                            // double slot using current-culture formatting.
                            if (mg.IsIntVal)
                                return mg.IntVal.ToString();
                            else
                                return mg.DoubleVal.ToString();
                        }
                    case ValType.LOGICAL:
                        // String output gives "True" or "False"; any other destination type gets
                        // the boxed bool.
                        if (destinationType == typeof(string))
                            return mg.BoolVal.ToString();
                        return mg.BoolVal;

                    case ValType.UNICODE:
                        return mg.UStrVal;
                }
            }
            // Reached for MgVal types with no case above.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
