/*
 * Shows a task's ranges in a grid. RangePresenter uses RangeColumnBuilder, which locks the Mode
 * column while the row's IsModeReadOnly is true. It also loads the range styles and binds to a
 * view model over task.RangeCollection. Zoom dialogs receive the current row's task, and the
 * Variable column's choices are filtered by RangeCollection.IsValidVariable. The two template
 * providers return fixed resource keys for the variable and expression edit templates, whatever
 * the row.
 */
using TorriMex.Common.Controls;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils.ColumnFactories;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace TorriMex.Studio.Program.Ranges
{
    internal class RangeTableColumnElementProvider : ITemplateResourceNameProvider
    {
        public object GetTemplateResourceKey(object dataItem)
        {
            return "RangeTableVarColumnEdit";
        }
    }

    internal class RangeTableExpColumnElementProvider : ITemplateResourceNameProvider
    {
        public object GetTemplateResourceKey(object dataItem)
        {
            return "RangeTableExpColumnEdit";
        }
    }

    internal class RangeColumnBuilder : AttributeAwareColumnBuilder
    {
        protected override void CustomizeColumn(DataGridColumn column, ColumnInfo columnInfo)
        {
            base.CustomizeColumn(column, columnInfo);
            // The path goes through Data, like the other row bindings in these files, to reach
            // Range.IsModeReadOnly.
            Binding readOnlyBinding = new Binding("Data.IsModeReadOnly");
            if (readOnlyBinding != null)
            {
                // Only the Mode column gets this binding; other columns keep what the base builder
                // set.
                switch (columnInfo.RelatedPropertyInfo.Name)
                {
                    case "Mode":
                        BindingOperations.SetBinding(column, DataGridColumn.IsReadOnlyProperty, readOnlyBinding);
                        break;
                    default:
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Presenter for Range
    /// </summary>
    public class RangePresenter : MultipleElementsManagerPresenterBase
    {
        public RangePresenter(Task task) : base(new AttributeAwareColumnBuilder())
        {
            // RangeColumnBuilder, which adds the Mode read-only binding, is set after base
            // construction.
            ColumnBuilder = new RangeColumnBuilder();
            UIUtils.AddDictionary(this, "pack://application:,,,/Torrimex.Studio;component/Themes/RangeStyle.xaml");
            this.DataContext = new RangeElementViewModel(task.RangeCollection);
        }

        protected override object GetZoomExtraData(ZoomType zoomType)
        {
            // The current row is cast to Range, and its task is handed to zoom dialogs such as
            // expression selection.
            return ((Range)MultipleElementManagerViewModel.CurrentTableElement).Task;
        }

        protected override System.Predicate<object> GetFilter(string propertyName)
        {
            switch (propertyName)
            {
                case "Variable":
                    // The Variable column offers only items that IsValidVariable accepts; other
                    // properties fall back to the base filter.
                    return ((RangeCollection)MultipleElementManager).IsValidVariable;
            }
            return base.GetFilter(propertyName);
        }
    }

}
