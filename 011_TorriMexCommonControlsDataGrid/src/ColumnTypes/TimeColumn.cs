/*
 * Text column whose editing cell holds a TimeTextBox set to TimeFormat and whose display cell
 * shows the bound value formatted with the matching entry of TimeTextBox.TimeFormats. Automatic
 * display binding is turned off, so the formatted binding set in OnApplyRegularBinding is the only
 * one on the display element.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.Common.Controls.Input;
using TorriMex.Common.Utils;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class TimeColumn : BaseTextColumn
    {
        /// <summary>
        /// Defaults to the enum's zero value.
        /// </summary>
        public static readonly DependencyProperty TimeFormatProperty =
            DependencyProperty.Register("TimeFormat", typeof(TimeTextBoxForamt), typeof(TimeColumn), new UIPropertyMetadata(default(TimeTextBoxForamt)));

        public TimeTextBoxForamt TimeFormat
        {
            get { return (TimeTextBoxForamt)GetValue(TimeFormatProperty); }
            set { SetValue(TimeFormatProperty, value); }
        }

        protected internal override bool BindRegularAutomatically
        {
            get
            {
                return false;
            }
        }

        protected internal override string CellEditingTemplateName
        {
            get
            {
                return "TimeTextEditingCellTemplate";
            }
        }

        /// <summary>
        /// Builds the editing element with the base, then copies TimeFormat onto the inner child
        /// found through GetTrueChild rather than onto the outer element.
        /// </summary>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            var fe = base.GenerateEditingElement(cell, dataItem);
            var child = GetTrueChild(fe, false);
            TransferValue(TimeFormatProperty, TimeTextBox.TimeFormatProperty, child);
            return fe;
        }

        protected internal override void OnApplyRegularBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            base.OnApplyRegularBinding(templateRoot, dataItem, cell);

            // Binding is cloned before StringFormat is set, so the column's own Binding stays
            // unchanged for every other row; the clone is bound to TextBlock.Text on the template
            // root.
            var cloneBinding = BindingUtils.CloneBinding(Binding);
            cloneBinding.StringFormat = TimeTextBox.TimeFormats[TimeFormat].TimeFormat;
            BindingOperations.SetBinding(templateRoot, TextBlock.TextProperty, cloneBinding);
        }

        public TimeColumn()
        {
        }
    }
}
