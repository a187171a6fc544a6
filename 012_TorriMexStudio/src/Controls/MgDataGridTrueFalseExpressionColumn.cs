/*
 * DataGrid column that shows a cell's value as a label and edits it with a
 * TrueFalseExpressionControl. Both elements are driven by the same Binding, and the editor is
 * given the task of the row's item.
 */
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Program;

namespace TorriMex.Studio.Controls
{
    internal class MgDataGridTrueFalseExpressionColumn : DataGridTemplateColumn
    {
        public Binding Binding { get; set; }

        protected override System.Windows.FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var control = new Label();
            BindingOperations.SetBinding(control, Label.ContentProperty, Binding);

            return control;
        }

        protected override System.Windows.FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            var control = new TrueFalseExpressionControl();
            BindingOperations.SetBinding(control, TrueFalseExpressionControl.ValueProperty, Binding);

            var hierarchyItem = dataItem as HierarchyItemView;
            // The row item must be a HierarchyItemView whose Data implements ITaskElement. Its
            // task is attached to the editor through the TaskValue attached property.
            TrueFalseExpressionControl.SetTaskValue(control, ((ITaskElement) hierarchyItem.Data).Task);

            return control;
        }
    }
}
