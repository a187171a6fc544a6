/*
 * Shows sort entries in a grid whose columns come from attributes. A private column builder binds
 * only the SegOrder column, locking it while the row's IsSegOrderReadOnly is true.
 */
using TorriMex.Common.Controls;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Forms;
using System.Windows.Controls;
using System.Windows.Data;

namespace TorriMex.Studio.Program.Sort
{
    class SortPresenter : MultipleElementsManagerPresenterBase
    {
        public SortPresenter()
            : base(new SortColumnBuilder())
        {
        }

        private class SortColumnBuilder : AttributeAwareColumnBuilder
        {

            protected override void CustomizeColumn(DataGridColumn column, ColumnInfo columnInfo)
            {
                base.CustomizeColumn(column, columnInfo);

                Binding readOnlyBinding = null;
                switch (columnInfo.RelatedPropertyInfo.Name)
                {
                    case "SegOrder":
                        readOnlyBinding = new Binding("Data.IsSegOrderReadOnly");
                        break;
                    default:
                        break;
                }
                // Columns other than SegOrder keep the read-only state the base builder gave them.
                if (readOnlyBinding != null)
                    BindingOperations.SetBinding(column, DataGridColumn.IsReadOnlyProperty, readOnlyBinding);
            }
        }
    }
}
