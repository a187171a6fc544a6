/*
 * Adds a single expression column to a grid. The column is bound to the whole row item and edits
 * the row's plain-text property through a RemoveNewLineCharactersConverter. It displays the
 * CollapsedRTF of the row's Data, with the property name taken from a lambda, so it follows the
 * Expression type's member name. After layout setup, the column is passed to the optional
 * callback.
 */
using TorriMex.Common.Controls.Extensibility;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils.Converters;
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Studio.VSIntegration.Expressions
{
    class ExpressionColumnBuilder : IColumnBuilder
    {
        private Action<ExpressionColumn> createColumnCallback;

        public ExpressionColumnBuilder(Action<ExpressionColumn> callBack)
        {
            createColumnCallback = callBack;
        }

        public void BuildColumns(DataGrid mgDataGrid, Type rowType)
        {
            ExpressionColumn exprCol = new ExpressionColumn();
            exprCol.Binding = new Binding(".");
            exprCol.EditMemberPath = ExpressionItemView.PlainText_PropertyName;
            exprCol.EditValueConverter = new RemoveNewLineCharactersConverter();
            exprCol.DisplayMemberPath = "Data." + TorriMex.Common.Utils.LambdaExpressionsUtils.GetPropertyName((Expression<Func<object, object>>)(o => ((TorriMex.Studio.Program.Expressions.Expression)o).CollapsedRTF));

            exprCol.Header = Resources.Expression_s;
            mgDataGrid.Columns.Add(exprCol);

            // A proportional layout rule of weight 1 gives this column one share of the grid's
            // width.
            ProportionalColumnDistribution.SetColumnLayoutRule(exprCol, new ProportionalColumnLayoutRule(1));

            if (createColumnCallback != null)
            {
                createColumnCallback(exprCol);
            }
        }
    }
}
