using TorriMex.Common.Controls.Proxies;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Common.Controls.Extensibility
{
    /// <summary>
    /// The converter lets XAML give a rule as text: "*", a number, or anything else for auto width.
    /// </summary>
    [TypeConverter(typeof(ColumnLayoutRuleConverter))]
    public abstract class ColumnLayoutRule
    {
        /// <summary>
        /// A fraction of the container width passed to UpdateColumnWidth. Auto-width rules always
        /// read 0 and ignore writes.
        /// </summary>
        public abstract double Proportion { get; set; }
        public abstract bool IsRedistributable { get; }

        public abstract void UpdateColumnWidth(DataGridColumn column, double containerWidth);

        /// <summary>
        /// "Safely" set the column's width.
        /// The desired width is capped by the maximal and minimal column width allowed.
        /// </summary>
        /// <param name="column">The column whose width to set</param>
        /// <param name="width">The desired width of the column</param>
        /// <returns>True if the column's width was changed</returns>
        public static bool TrySetColumnWidth(DataGridColumn column, double width)
        {
            // MinWidth is applied last, so it wins if it exceeds MaxWidth. Example: width 500,
            // MaxWidth 300, MinWidth 50 gives 300.
            width = Math.Max(Math.Min(width, column.MaxWidth), column.MinWidth);

            // Compared with the rendered width, so a width already shown is not set again and
            // raises no Width change.
            if (column.ActualWidth != width)
            {
                // Desired and display values are both the clamped width, which pins the column at
                // that pixel size.
                column.Width = new DataGridLength(width, DataGridLengthUnitType.Pixel, width, width);
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Leaves the column's width as it is and opts out of redistribution.
    /// </summary>
    public class AutoWidthLayoutRule : ColumnLayoutRule
    {
        public override double Proportion
        {
            get
            {
                return 0.0;
            }

            set
            {
            }
        }

        public override bool IsRedistributable
        {
            get
            {
                return false;
            }
        }

        public override void UpdateColumnWidth(DataGridColumn column, double containerWidth)
        {
        }
    }

    [DebuggerDisplay("Proportional layout rule: {Proportion}")]
    public class ProportionalColumnLayoutRule : ColumnLayoutRule
    {
        public ProportionalColumnLayoutRule(double proportion)
        {
            Proportion = proportion;
        }

        public override double Proportion
        {
            get
            {
                return proportion;
            }
            set
            {
                double newProportion = value;
                // Logs the previous value read through the getter, which is 0 when called from the
                // constructor.
                log.DebugFormat("Proportion changed from {0} to {1}", Proportion, newProportion);
                proportion = newProportion;
            }
        }

        public override bool IsRedistributable
        {
            get
            {
                return true;
            }
        }

        public override void UpdateColumnWidth(DataGridColumn column, double containerWidth)
        {
            // Example: Proportion 0.25 and containerWidth 800 ask for 200 before clamping. An
            // infinite proportion from "*" asks for MaxWidth, or for the whole container width
            // when MaxWidth is unbounded.
            double width = double.IsInfinity(Proportion) ? column.MaxWidth : Proportion * containerWidth;
            ColumnLayoutRule.TrySetColumnWidth(column, double.IsInfinity(width) ? containerWidth : width);
        }

        private double proportion;
        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }

    public class ColumnLayoutRuleConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            else
            {
                return base.CanConvertFrom(context, sourceType);
            }
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value.GetType() == typeof(string))
            {
                string stringValue = (string)value;
                // "*" maps to an infinite proportion.
                if (stringValue == "*")
                {
                    return new ProportionalColumnLayoutRule(double.PositiveInfinity);
                }
                else
                {
                    double doubleValue;
                    // Parsed with the culture argument (XAML passes en-US), so the decimal mark
                    // does not depend on the machine. Text that does not parse gives an
                    // auto-width rule instead of an error.
                    if (double.TryParse(stringValue, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, culture, out doubleValue))
                    {
                        return new ProportionalColumnLayoutRule(doubleValue);
                    }
                    else
                    {
                        return new AutoWidthLayoutRule();
                    }
                }
            }
            else
            {
                return base.ConvertFrom(context, culture, value);
            }
        }
    }
}
