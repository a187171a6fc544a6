/*
 * Text column whose editing template holds a NumericTextBox. Two dependency properties are copied
 * onto that box whenever extended properties are applied. By default negative values are allowed
 * and the minimum is int.MinValue, so entry is not limited beyond what the box itself enforces.
 */
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Controls.Input;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class NumericTextColumn : BaseTextColumn
    {
        public static readonly DependencyProperty AllowNegativeProperty = DependencyProperty.Register(
            "AllowNegativeValues", typeof (bool), typeof (NumericTextColumn), new PropertyMetadata(true));

        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            "MinValue", typeof (int), typeof (NumericTextColumn), new PropertyMetadata(int.MinValue));

        protected internal override string CellEditingTemplateName
        {
            get { return "NumericTextEditingCellTemplate"; }
        }

        protected override void ApplyExtendedProperties(TextBox txt)
        {
            // The base call runs first, so the shared text settings are in place before the
            // numeric limits are added.
            base.ApplyExtendedProperties(txt);

            (txt as NumericTextBox).AllowNegativeValues = AllowNegativeValues;
            (txt as NumericTextBox).MinValue = MinValue;
        }

        public bool AllowNegativeValues
        {
            get { return (bool) GetValue(AllowNegativeProperty); }
            set { SetValue(AllowNegativeProperty, value); }
        }

        public int MinValue
        {
            get { return (int) GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }
    }
}
