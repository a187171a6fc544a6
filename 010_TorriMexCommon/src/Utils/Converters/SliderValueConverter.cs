/*
 * Maps a zoom value onto a slider scale that reads 100 at a centre value, with separate linear
 * scales below and above the centre. Convert takes zoom, min, max and centre. It keeps the last
 * three in fields, and ConvertBack uses those fields to map a slider position back to zoom. So
 * ConvertBack is only meaningful after at least one Convert.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace TorriMex.Common.Utils.Converters
{
    class SliderValueConverter : IMultiValueConverter
    {
        /// <summary>
        /// These fields are written by Convert and read by ConvertBack, so they carry state between
        /// the two directions.
        /// </summary>
        int sliderCenterValue;
        int sliderMaxValue;
        int sliderMinValue;

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double result = 0;
            // Any unset binding source leaves the target unchanged rather than casting an unset
            // value.
            if (values[0] == DependencyProperty.UnsetValue ||
                values[1] == DependencyProperty.UnsetValue ||
                values[2] == DependencyProperty.UnsetValue ||
                values[3] == DependencyProperty.UnsetValue)
            {
                return Binding.DoNothing;
            }
            else
            {
                int scaleZoom = (int)System.Math.Round((double)values[0]);
                sliderMinValue = (int)System.Math.Round((double)values[1]);
                sliderMaxValue = (int)System.Math.Round((double)values[2]);
                sliderCenterValue = (int)System.Math.Round((double)values[3]);

                // Below the centre, min..centre maps to 0..100. Example: min 10, centre 100, zoom
                // 55 gives 45 / 0.9 = 50.
                if (scaleZoom < sliderCenterValue)
                {
                    result = System.Math.Round(((double)(scaleZoom - sliderMinValue) / ((sliderCenterValue - sliderMinValue) / 100d)));
                }
                else if (scaleZoom > sliderCenterValue)
                {

                    // Above the centre, centre..max maps to 100..200. Example: centre 100, max
                    // 400, zoom 250 gives 100 + 150/300*100 = 150.
                    result = System.Math.Round(100 + (double)(scaleZoom - sliderCenterValue) /
                        (double)(sliderMaxValue - sliderCenterValue) * 100);
                }
                else
                {
                    result = 100;
                }
                return result;
            }
        }

        /// <summary>
        /// Inverse of Convert using the stored bounds. Example: slider 150, centre 100, max 400
        /// gives 100 + 50*3 = 250.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            double fromUIValue = System.Math.Round((double)value);

            if (fromUIValue < 100)
                fromUIValue = System.Math.Round(sliderMinValue + fromUIValue * ((sliderCenterValue - sliderMinValue) / 100d));
            else if (fromUIValue > 100)
                fromUIValue = System.Math.Round(sliderCenterValue + (fromUIValue - 100) * ((sliderMaxValue - sliderCenterValue) / 100d));
            else
                fromUIValue = sliderCenterValue;

            // Returns doubles in the same order as the source values, so the stored min, max and
            // centre flow back unchanged.
            return new object[] { fromUIValue, (double)sliderMinValue, (double)sliderMaxValue, (double)sliderCenterValue };
        }
    }
}
