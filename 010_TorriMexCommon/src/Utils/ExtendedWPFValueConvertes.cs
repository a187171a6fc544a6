/*
 * An IFormatProvider for string.Format that picks a per-type formatter for each argument, with
 * short labels for WPF visuals inside a DataGrid row and for DataGridCellInfo values. One shared
 * instance is built in the static constructor with both formatters registered. Format walks from
 * the argument's type up its base types to the nearest registered formatter, and falls back to
 * ToString when none applies or the chosen one returns null.
 */
using log4net;
using TorriMex.Common.Controls;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TorriMex.Common.Utils
{
    public class FrameworkElementFormatter : IFormatProvider, ICustomFormatter
    {
        static private FrameworkElementFormatter instance = null;

        static FrameworkElementFormatter()
        {
            instance = new FrameworkElementFormatter();

            instance.SetTypeFormatter(typeof(Visual), new VisualCustomFormatter());
            instance.SetTypeFormatter(typeof(DataGridCellInfo), new DataGridCellInfoCustomFormatter());
        }

        static public FrameworkElementFormatter GetInstance()
        {
            return instance;
        }

        public object GetFormat(Type formatType)
        {
            if (formatType == typeof(ICustomFormatter))
            {
                return this;
            }

            return null;
        }

        public void SetTypeFormatter(Type type, ICustomFormatter formatter)
        {
            formatters[type] = formatter;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg == null)
            {
                return "{null}";
            }

            Type argumentType = arg.GetType();
            // Example: a DataGridCell is matched through its base chain at Visual, while a string
            // finds nothing and ends at null.
            while (argumentType != null && !formatters.ContainsKey(argumentType))
            {
                argumentType = argumentType.BaseType;
            }

            if (argumentType != null)
            {
                string result = formatters[argumentType].Format(format, arg, formatProvider);
                if (result != null)
                {
                    return result;
                }
            }

            return arg.ToString();
        }

        private System.Collections.Generic.Dictionary<Type, ICustomFormatter> formatters = new System.Collections.Generic.Dictionary<Type, ICustomFormatter>();
    }

    class VisualCustomFormatter : ICustomFormatter
    {
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            DataGridRow row = UIUtils.GetAncestor<DataGridRow>(arg as Visual);
            if (row != null)
            {
                // Hash codes serve as identifiers, so labels tell cells and rows apart only within
                // one run.
                return string.Format("Cell {0} of row {1}", arg.GetHashCode(), row.GetHashCode());
            }

            return null;
        }
    }

    class DataGridCellInfoCustomFormatter : ICustomFormatter
    {
        string ICustomFormatter.Format(string format, object arg, IFormatProvider formatProvider)
        {
            // The cast holds because the lookup reaches this formatter only for DataGridCellInfo,
            // a struct with no subtypes; doubled braces put literal braces around the text.
            DataGridCellInfo cellInfo = (DataGridCellInfo)arg;
            return string.Format("{{Cell: {0} of line {1}}}", cellInfo.Column, cellInfo.Item);
        }
    }
}
