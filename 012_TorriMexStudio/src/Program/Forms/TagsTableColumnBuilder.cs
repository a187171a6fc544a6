/*
 * Makes each column of the tags table enabled or disabled per line. The builder binds every
 * column's IsEnabled to TagsTableEnableConverter through a MultiBinding of the line's display
 * name, name expression, variable, variable expression and format. The column's property name is
 * passed as the parameter. The converter applies one rule per column; for example, a line with a
 * name expression disables its DisplayName cell.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Utils;
using TorriMex.Common.Controls;

namespace TorriMex.Studio.Program.Forms
{
    /// <summary>
    /// A column builder which handles attributes, by invoking corresponding attribute editors.
    /// </summary>
    internal class TagsTableColumnBuilder : AttributeAwareColumnBuilder
    {
        protected override void CustomizeColumn(DataGridColumn column, ColumnInfo columnInfo)
        {
            base.CustomizeColumn(column, columnInfo);

            // Binding order matters: the converter reads the values by index 0 to 3. Format, the
            // fifth input, is not read but still re-triggers conversion when it changes.
            var multiBinding = new MultiBinding();
            multiBinding.Converter = new TagsTableEnableConverter();
            // The parameter is the column's property name, which the converter's switch matches.
            multiBinding.ConverterParameter = columnInfo.RelatedPropertyInfo.Name;

            // bind the inputs of the converter
            multiBinding.Bindings.Add(new Binding("Data.DisplayName"));
            multiBinding.Bindings.Add(new Binding("Data.NameExpression"));
            multiBinding.Bindings.Add(new Binding("Data.Variable"));
            multiBinding.Bindings.Add(new Binding("Data.VariableExpression"));
            multiBinding.Bindings.Add(new Binding("Format"));

            BindingOperations.SetBinding(column, TorriMex.Common.Controls.DataGrid.DataGridTemplateBaseColumn.IsEnabledProperty, multiBinding);
        }
    }

    /// <summary>
    /// A converter that determines whether a tags table column is enabled,
    /// according to the display name, name expression, variable and variable expression of the line.
    /// </summary>
    internal class TagsTableEnableConverter : IMultiValueConverter
    {
        #region Implementation of IMultiValueConverter

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // When the display-name binding cannot resolve, WPF passes
            // DependencyProperty.UnsetValue and the column is disabled.
            if (values[0] == DependencyProperty.UnsetValue)
                return false;

            string displayName = values[0] as string;
            DataElementReference nameExpression = values[1] as DataElementReference;
            MgVar variable = values[2] as MgVar;
            DataElementReference variableExpression = values[3] as DataElementReference;

            // An expression or variable expression counts as set only when its reference has a
            // referenced element.
            bool displayIsEmpty = string.IsNullOrEmpty(displayName);
            bool exprIsNotEmpty = nameExpression.HasReferencedElement;
            bool ctableIsNotNull = variableExpression.HasReferencedElement;

            // Example: display name "Tag1", no name expression, empty variable key and a variable
            // expression set gives DisplayName true, NameExpression false, Variable false,
            // VariableExpression true and Format true.
            switch ((string)parameter)
            {
                case "DisplayName":
                    return !exprIsNotEmpty;
                case "NameExpression":
                    return displayIsEmpty || exprIsNotEmpty;
                case "Variable":
                    return (!displayIsEmpty || exprIsNotEmpty) && !ctableIsNotNull;
                case "VariableExpression":
                    return (!displayIsEmpty || exprIsNotEmpty) && variable.IsKeyEmpty;
                // Format and FormatExpression share one rule: the line needs a name, and either a
                // variable or a variable expression.
                case "Format":
                case "FormatExpression":
                    return (!displayIsEmpty || exprIsNotEmpty) && (!variable.IsKeyEmpty || ctableIsNotNull);
                // Columns not listed above are always enabled.
                default:
                    return true;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
