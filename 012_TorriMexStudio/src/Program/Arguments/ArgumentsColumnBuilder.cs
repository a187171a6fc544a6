/*
 * Adjusts the attribute-driven grid columns for Argument. The Name column is hidden, and the
 * Variable, Expression and Skip columns get an IsEnabled multi-binding evaluated by
 * ArgumentElementEnableConverter. The converter reads its inputs by position, so the order in
 * which bindings are added here fixes their meaning.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Studio.Builders;
using DataGrid = TorriMex.Common.Controls.DataGrid.DataGrid;

namespace TorriMex.Studio.Program.Arguments
{
    /// <summary>
    /// Used by <see cref="ArgumentsPresenter"/> to adjust the appearance of columns.
    /// </summary>
    class ArgumentsColumnBuilder : AttributeAwareColumnBuilder
    {
        /// <summary>
        /// Code of the internal event whose arguments are edited
        /// </summary>
        public int InternalEventCode { get; private set; }

        public ArgumentsColumnBuilder(int eventCode)
        {
            InternalEventCode = eventCode;
        }

        protected override bool GetIsVisible(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            // Name is hidden no matter what its ColumnProperties attribute says.
            if (propInfo.Name.Equals("Name"))
            {
                return false;
            }

            return base.GetIsVisible(propInfo, attr);
        }

        protected override void CustomizeColumn(DataGridColumn column, ColumnInfo columnInfo)
        {
            base.CustomizeColumn(column, columnInfo);

            // Only Variable, Expression and Skip receive the enable binding; every other column
            // keeps only the base customization. Variable additionally shows a read-only textbox.
            switch(columnInfo.RelatedPropertyInfo.Name)
            {
                case "Variable":
                    ((ZoomableTextBoxColumn)column).ShowReadOnlyTextbox = true;
                    break;
                case "Expression":
                case "Skip":
                    break;
                default:
                    return;
            }
            // Bindings are added in converter index order: 0 Data.Variable, 1 Data.Expression, 2
            // Data.Skip, 3 InternalEventCode, 4 SelectedItem. The column's property name becomes
            // the converter parameter.
            MultiBinding isEnabledBinding = new MultiBinding();
            isEnabledBinding.Converter = new ArgumentElementEnableConverter();
            isEnabledBinding.ConverterParameter = columnInfo.RelatedPropertyInfo.Name;
            Binding dataVariableBinding = new Binding("Data.Variable");
            isEnabledBinding.Bindings.Add(dataVariableBinding);
            Binding dataExpressionBinding = new Binding("Data.Expression");
            isEnabledBinding.Bindings.Add(dataExpressionBinding);
            Binding dataSkipBinding = new Binding("Data.Skip");
            isEnabledBinding.Bindings.Add(dataSkipBinding);
            // The event code lives on this builder, not on the row, so the binding uses the
            // builder as its explicit source.
            Binding internalEventCodeBinding = new Binding("InternalEventCode")
            { 
                Source=this
            };
            isEnabledBinding.Bindings.Add(internalEventCodeBinding);
            // Locates the enclosing DataGrid and supplies its SelectedItem, which the converter
            // reads as a ValidatableItemView.
            Binding isNewBinding = new Binding
            {
                Path = new PropertyPath("SelectedItem"),
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor)
                {
                    AncestorType = typeof(DataGrid)
                }
            };
            isEnabledBinding.Bindings.Add(isNewBinding);
            BindingOperations.SetBinding(column, DataGridTemplateBaseColumn.IsEnabledProperty, isEnabledBinding);
        }
    }
}
