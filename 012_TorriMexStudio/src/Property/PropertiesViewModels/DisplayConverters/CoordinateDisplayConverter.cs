/*
 * Converts form control coordinates between the text a user types and the stored long value, and
 * rejects values out of range. The constructor picks an inner Int64Converter when the form's unit
 * of measure is Small and a DoubleConverter otherwise. Most overrides simply forward to that inner
 * converter. The protected ConvertFrom and ConvertTo overloads take a scale factor, supplied by
 * subclasses: in non-Small units, text is parsed as a decimal, multiplied by the factor and
 * rounded, and the stored value is shown divided by the factor with three decimals. VerifyValue
 * then checks the result against 0..32767, either directly or after converting it to pixels.
 */
using TorriMex.Studio.Environment;
using TorriMex.Studio.FormDesignerControls;

using System;
using System.ComponentModel;
using System.Globalization;
using com.torrimex.util;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
    internal  class CoordinateDisplayConverter : System.ComponentModel.TypeConverter
    {
        /// <summary>
        /// Upper limit, applied to stored units for text and GUI1 forms and to pixels for other
        /// models.
        /// </summary>
        protected const long MAX_VALUE = 32767;
        private BaseNumberConverter converter = null;
        /// <summary>
        /// Type that CanConvertTo reports as always convertible.
        /// </summary>
        private Type currentType;
        protected MagicPropListBase formList;
        protected Axis axis;

        /// <summary>
        /// Display format uses the environment's decimal separator, the same one the parsing path
        /// installs.
        /// </summary>
        protected NumberFormatInfo numberFormatInfo = new NumberFormatInfo() { NumberDecimalSeparator = StudioEnvironment.EnvironmentItem.DecimalSeperator.ToString() };
        /// <summary>
        /// Lower limit, enforced on the horizontal axis only; subclasses may raise it.
        /// </summary>
        protected virtual long MinValue => 0;



        public CoordinateDisplayConverter(MagicPropListBase list, Axis axis)
        {
            formList = list;
            this.axis = axis;
            // Uom is consulted only when the model has that property; otherwise the double path is
            // used.
            if (formList.IsPropertyExistsInModel(PropType.Uom) && formList.Uom == WinUom.Small)
            {
                converter = new Int64Converter();
                currentType = typeof(int);
            }
            else
            {
                converter = new DoubleConverter();
                currentType = typeof(double);
            }
        }


        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return converter.CanConvertFrom(context, sourceType);
        }


        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == currentType)
            {
                return true;
            }
            return converter.CanConvertTo(context, destinationType);
        }

        protected object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value, double factor)
        {
            if (value is string)
            {
                long longVal;

                // Decimal input is parsed with the environment separator and then scaled. With
                // factor 10, "2.34" gives 23.4 + 0.5 = 23.9, which is stored as 23, and "2.35" is
                // stored as 24.
                if (formList.Uom != WinUom.Small)
                {
                    // A fresh culture is built so that the caller's culture object is not altered.
                    var cultureChanged = new CultureInfo(culture.LCID);
                    cultureChanged.NumberFormat.NumberDecimalSeparator = StudioEnvironment.EnvironmentItem.DecimalSeperator.ToString();

                    double doubleVal = 0;
                    if (!String.IsNullOrWhiteSpace(value.ToString()))
                        doubleVal = (double)converter.ConvertFrom(context, cultureChanged, value);

                    // Adding 0.5 before truncation rounds half up for non-negative values.
                    longVal = (long)(doubleVal * factor + 0.5);
                }
                else
                {
                    // Blank integer input is treated as 0 instead of failing to parse.
                    if (String.IsNullOrWhiteSpace((string)value))
                        value = "0";

                    longVal = (long)converter.ConvertFrom(context, culture, value);
                }
                // The range check runs on the scaled, stored value and throws on failure.
                VerifyValue(context, culture, longVal);

                return longVal;
            }

            // Non-string values go to the inner converter without scaling or a range check.
            return converter.ConvertFrom(context, culture, value);
        }

        protected virtual void VerifyValue(ITypeDescriptorContext context, CultureInfo culture, long value)
        {   
            // Factor used to express the stored limits in user units inside the error message.
            double currFactor = ((axis == Axis.Horizontal) ? formList.HorizontalFactor : formList.VerticalFactor);

            // Text and GUI1 forms compare the stored value itself; the reported maximum is 32767
            // divided by the factor.
            if (formList.ModelType == ModelType.FormText || formList.ModelType == ModelType.FormGui1)
            {
                if (value < 0 || value > MAX_VALUE)
                    throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ErrorOutOfRangeFloat, 0,
                        MAX_VALUE / currFactor);
            }
            else
            {
                // Other models measure the limit in pixels, so the value is converted first.
                double val = FormDesignerUtils.WinUomToPix(formList, value, axis, formList.Uom);

                if (val < 0 || val > MAX_VALUE || (axis == Axis.Horizontal && val < MinValue))
                {
                    // Searches down from 32767 pixels for the largest pixel count that, converted
                    // to units and back, still stays within 32767 pixels, so the maximum quoted in
                    // the message is one the user can actually enter.
                    long i = MAX_VALUE;
                    double max;
                    while (true)
                    {
                        max = FormDesignerUtils.PixToUom(i, formList.Font, 1, formList.Uom, axis);
                        long maxWIN = (long)(max * currFactor);

                        if (FormDesignerUtils.WinUomToPix(formList, maxWIN, axis, formList.Uom) > MAX_VALUE)
                            --i;
                        else
                            break;
                    }

                    // Both bounds are scaled to stored units, truncated and divided back, so the
                    // message shows them with the same precision as the input.
                    throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ErrorOutOfRangeFloat,
                        (long)(GetMinimumAllowedValue() * currFactor) / currFactor,
                        (long)(max * currFactor) / currFactor);
                }
            }
        }

        /// <summary>
        /// Hook that lets subclasses report a different minimum in the error message than MinValue.
        /// </summary>
        protected virtual double GetMinimumAllowedValue()
        {
            return MinValue;
        }

        protected object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType, double factor)
        {
            // Only non-Small units are displayed as scaled decimals; a stored 235 with factor 10
            // shows as "23.500", and null shows as "0.000".
            if (formList.Uom != WinUom.Small && destinationType == typeof(string))
            {
                double val = (value == null)? 0 : (double)converter.ConvertTo(context, culture, value, currentType);
                val /= factor;
        
                return String.Format(numberFormatInfo, "{0:F3}", val);
            }
            return converter.ConvertTo(context, culture, value, destinationType);
        }


        /// <summary>
        /// No scaling happens here; subclasses that know their factor override this to call the
        /// protected overload.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return converter.ConvertFrom(context, culture, value);
        }


        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
            Type destinationType)
        {
            return converter.ConvertTo(context, culture, value, destinationType);
        }


        public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
        {
            return converter.CreateInstance(context, propertyValues);
        }

        /// <summary>
        /// Equality and hashing both delegate to the inner converter, so the two stay consistent
        /// with each other.
        /// </summary>
        public override bool Equals(object obj)
        {
            return converter.Equals(obj);
        }


        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return converter.GetCreateInstanceSupported(context);
        }

        public override int GetHashCode()
        {
            return converter.GetHashCode();
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return converter.GetProperties(context, value, attributes);
        }


        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return converter.GetPropertiesSupported(context);
        }


        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return converter.GetStandardValues(context);
        }


        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return converter.GetStandardValuesExclusive(context);
        }


        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return converter.GetStandardValuesSupported(context);
        }


        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            return converter.IsValid(context, value);
        }


        public override string ToString()
        {
            return converter.ToString();
        }
    }

}
