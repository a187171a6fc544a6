/*
 * Converts form coordinate values for display by scaling them with a horizontal or vertical factor
 * taken from a property list. Each conversion looks up the factor again and passes it to the base
 * converter's overload that takes an explicit factor. Plain framesets and merge forms use the
 * factors of the shared default lists for their form type, not the factors of their own list.
 */
using TorriMex.Studio.Utils;
using System;
using System.ComponentModel;
using System.Globalization;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form
{
    internal class FormCoordinateDisplayConverter: CoordinateDisplayConverter
    {
        MagicPropListBase list;

        public FormCoordinateDisplayConverter(com.torrimex.util.Axis axis, MagicPropListBase list) : base(list, axis)
        {
            this.list = list;
        }

        private double GetFormFactor(com.torrimex.util.Axis axis)
        {
            var propertyList = list;

            // Rich client and GUI framesets are excluded here, so they fall through and keep their
            // own list's factors, like every non-frameset, non-merge model.
            if (list.ModelType.IsFrameSet() && !list.ModelType.IsRichClientFrameSet() && !list.ModelType.IsGUIFrameSet())
            {
                propertyList = StudioSystem.DefaultPropLists[ModelType.FormFrameset];
            }
            else if (list.ModelType.IsMerge())
            {
                propertyList = StudioSystem.DefaultPropLists[ModelType.FormMerge];
            }

            return (axis == com.torrimex.util.Axis.X ? propertyList.HorizontalFactor : propertyList.VerticalFactor);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // The factor is read on every call, so a change to the list's factors applies to the
            // next conversion.
            double factor = GetFormFactor(axis);
            return ConvertFrom(context, culture, value, factor);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            double factor = GetFormFactor(axis);
            return ConvertTo(context, culture, value, destinationType, factor);
        }
    }
}
