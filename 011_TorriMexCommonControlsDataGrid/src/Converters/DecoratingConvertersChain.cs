/*
 * Wraps one value or multi-value converter and pipes its result through an ordered list of extra
 * value converters, so several steps act as one binding converter. On Convert the wrapped
 * converter runs first, then each decorator in the order added. On ConvertBack the decorators run
 * in reverse order and the wrapped converter runs last. Each decorator converts toward the
 * expected type of the next one, and the last converts toward the binding's target type. The list
 * is read on every call, so adding a decorator later changes all following conversions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace TorriMex.Common.Controls.DataGrid.Converters
{
    /// <summary>
    /// The class designed to facilitate creation of value converters which decorate other converters.
    /// </summary>
    /// <remarks>
    /// This converter doesn't know how to convert
    /// value from one object to another; instead, it decorates another converter, which is passed as
    /// a constructor parameter. DecoratingConvertersChain forwards Convert and ConvertBack calls to
    /// the decorated converter and only adds decoration logic to it.
    /// Essentially DecoratingConvertersChain is itself a converters chain, however, unlike the regular chain,
    /// it is containted in a single class and uses simple logic of composing "decorated" converter with any
    /// number of "decorating" ones.
    /// </remarks>
    public class DecoratingConvertersChain : IMultiValueConverter, IValueConverter
    {
        /// <summary>
        /// Exactly one of these holds the wrapped converter, depending on the constructor used; the
        /// value one may be null, in which case the single-value path runs only the decorators.
        /// </summary>
        private IValueConverter valueConverter;
        private IMultiValueConverter multiValueConverter;
        /// <summary>
        /// First non-null expected type passed to AddDecoratingConverter; it is handed to the
        /// wrapped converter in place of the binding's target type.
        /// </summary>
        private Type initialTargetType;
        /// <summary>
        /// Kept in insertion order: forward conversion walks it front to back, backward conversion
        /// back to front.
        /// </summary>
        private List<DecoratingConverter> decoratingConverters = new List<DecoratingConverter>();

        public DecoratingConvertersChain(IValueConverter decoratedValueConverter)
        {
            valueConverter = decoratedValueConverter;
        }

        /// <summary>
        /// Rejected at once because both multi-value paths call this converter without a null
        /// check.
        /// </summary>
        public DecoratingConvertersChain(IMultiValueConverter decoratedMultiValueConverter)
        {
            if (decoratedMultiValueConverter == null)
            {
                throw new ArgumentNullException("decoratedMultiValueConverter");
            }

            multiValueConverter = decoratedMultiValueConverter;
        }

        /// <summary>
        /// A null expected type is stored as object, which becomes the type the previous decorator
        /// converts toward; the parameter is passed on each of this decorator's calls.
        /// </summary>
        public void AddDecoratingConverter(IValueConverter converter, Type expectedValueType = null, object parameter = null)
        {
            decoratingConverters.Add(new DecoratingConverter(converter) { ExpectedValueType = (expectedValueType ?? typeof(object)), Parameter = parameter });

            // The null check means an untyped decorator does not fix the value: adding A with no
            // type and then B with typeof(string) makes the wrapped converter target string.
            if (initialTargetType == null)
            {
                initialTargetType = expectedValueType;
            }
        }

        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object convertedValue = value;

            if (valueConverter != null)
            {
                // The wrapped converter gets the binding's parameter, while each decorator gets
                // only its own stored parameter.
                convertedValue = valueConverter.Convert(convertedValue, (initialTargetType ?? targetType), parameter, culture);
            }

            return DecorateConvertedValue(convertedValue, targetType, culture);
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Decorators are undone last-added first before the wrapped converter converts back to
            // the binding's source type.
            object convertedValue = UndecorateConvertedValue(value, parameter, culture);

            if (valueConverter != null)
            {
                convertedValue = valueConverter.ConvertBack(convertedValue, targetType, parameter, culture);
            }

            return convertedValue;
        }

        object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // As in the single-value path, the multi-value converter is asked for the first
            // decorator's expected type, falling back to the binding's target type.
            object convertedValue = multiValueConverter.Convert(values, (initialTargetType ?? targetType), parameter, culture);
            convertedValue = DecorateConvertedValue(convertedValue, targetType, culture);
            return convertedValue;
        }

        /// <summary>
        /// After the decorators are undone, the wrapped multi-value converter splits the value back
        /// into the source values.
        /// </summary>
        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            object convertedValue = UndecorateConvertedValue(value, parameter, culture);
            return multiValueConverter.ConvertBack(convertedValue, targetTypes, parameter, culture);
        }

        /// <summary>
        /// Runs the decorators as a sliding pair: with A(string), B(int) and target Visibility, A
        /// converts toward int and B toward Visibility; with no decorators the value passes
        /// unchanged.
        /// </summary>
        private object DecorateConvertedValue(object value, Type targetType, CultureInfo culture)
        {
            object convertedValue = value;

            if (decoratingConverters.Count > 0)
            {
                DecoratingConverter srcConverter = decoratingConverters[0];

                for (int i = 1; i < decoratingConverters.Count; ++i)
                {
                    DecoratingConverter dstConverter = decoratingConverters[i];
                    convertedValue = srcConverter.Convert(convertedValue, dstConverter.ExpectedValueType, culture);
                    srcConverter = dstConverter;
                }

                convertedValue = srcConverter.Convert(convertedValue, targetType, culture);
            }

            return convertedValue;
        }

        private object UndecorateConvertedValue(object value, object parameter, CultureInfo culture)
        {
            object convertedValue = value;

            if (decoratingConverters.Count > 0)
            {
                // Each decorator converts back toward its own expected type, which is the type it
                // received on the forward path.
                for (int i = decoratingConverters.Count - 1; i >= 0; --i)
                {
                    convertedValue = decoratingConverters[i].ConvertBack(convertedValue, culture);
                }
            }

            return convertedValue;
        }

        /// <summary>
        /// An object implementing both interfaces is treated as a single-value converter, null
        /// gives a chain with no wrapped converter, and anything else throws
        /// InvalidOperationException.
        /// </summary>
        public static DecoratingConvertersChain Create(object decoratedConverter)
        {
            if (decoratedConverter is IValueConverter || decoratedConverter == null)
            {
                return new DecoratingConvertersChain((IValueConverter)decoratedConverter);
            }
            else if (decoratedConverter is IMultiValueConverter)
            {
                return new DecoratingConvertersChain((IMultiValueConverter)decoratedConverter);
            }
            else
            {
                throw new InvalidOperationException(@"Can't create DecoratingConvertersChain for converter of type " + decoratedConverter.GetType());
            }
        }

        private class DecoratingConverter
        {
            private IValueConverter converter;

            public Type ExpectedValueType;
            public object Parameter;

            public DecoratingConverter(IValueConverter converter)
            {
                this.converter = converter;
            }

            public object Convert(object value, Type targetType, CultureInfo cultureInfo)
            {
                return converter.Convert(value, targetType, Parameter, cultureInfo);
            }

            public object ConvertBack(object value, CultureInfo cultureInfo)
            {
                return converter.ConvertBack(value, ExpectedValueType, Parameter, cultureInfo);
            }
        }
    }
}
