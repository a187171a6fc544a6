/*
 * Text column for decimal input. Editing cells load the DecimalTextEditingCellTemplate resource,
 * and the column passes its AllowNegativeValues setting to the NumericTextBox created there.
 * Editing cells may bind through EditModeBinding instead of the display Binding.
 */
using TorriMex.Common.Controls.Input;
using TorriMex.Common.Utils;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;


namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class DecimalTextColumn : BaseTextColumn
    {
        /// <summary>
        /// Registered as "AllowNegativeValues", the name the CLR property uses; the default of true
        /// permits negative input.
        /// </summary>
        public static readonly DependencyProperty AllowNegativeProperty = DependencyProperty.Register("AllowNegativeValues", typeof(bool), typeof(DecimalTextColumn), new PropertyMetadata(true));
        protected internal override string CellEditingTemplateName { get { return "DecimalTextEditingCellTemplate"; } }

        protected override void ApplyExtendedProperties(System.Windows.Controls.TextBox txt)
        {
            base.ApplyExtendedProperties(txt);
            (txt as NumericTextBox).AllowNegativeValues = this.AllowNegativeValues;
        }

        public bool AllowNegativeValues
        {
            get { return (bool)GetValue(AllowNegativeProperty); }
            set { SetValue(AllowNegativeProperty, value); }
        }

        /// <summary>
        /// When set, this binding is used only for editing cells, so the edited value can differ
        /// from the displayed one; null means the column's Binding.
        /// </summary>
        public BindingBase EditModeBinding { get; set; }

        protected internal override bool BindEditingAutomatically
        {
            // False keeps the base class from binding editing cells itself; OnApplyEditingBinding
            // does it with the chosen binding.
            get { return false; }
        }

        protected internal override void OnApplyEditingBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            BindingBase b = EditModeBinding ?? this.Binding;

            ApplyBinding(b, templateRoot, EditingTargetBindingDP, EditUpdateSourceTrigger, false);

            base.OnApplyEditingBinding(templateRoot, dataItem, cell);
        }
    }
}
