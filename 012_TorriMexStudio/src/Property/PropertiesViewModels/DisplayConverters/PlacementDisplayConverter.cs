using System;
using System.ComponentModel;
using System.Globalization;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
    /// <summary>
    /// Shows a placement as its four percentages "X, Y, DX, DY"; it is changed through the
    /// placement editor, not typed.
    /// </summary>
    public class PlacementDisplayConverter : TypeConverter, IDefaultValueShown
    {
        public bool ShowsDefaultValue
        {
            get { return true; }
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var placement = value as Placement;
            if (destinationType == typeof(string) && placement != null)
                return String.Format("{0}, {1}, {2}, {3}", placement.X, placement.Y, placement.DX, placement.DY);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Shows a COM class id as its text; it is chosen through the property's editor, not typed.
    /// A missing class shows empty.
    /// </summary>
    public class ComClassDisplayConverter : TypeConverter, IDefaultValueShown
    {
        public bool ShowsDefaultValue
        {
            get { return true; }
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value == null)
                return String.Empty;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// A nested property list is opened in its own grid: the row shows the word "Properties"
    /// instead of the list's type name.
    /// </summary>
    public class PropertiesDisplayConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
                return Properties.Resources.Properties_s;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
