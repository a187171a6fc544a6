/*
 * Column that shows a bound number as a progress bar and edits it with a slider. Both are
 * RangeBase controls whose Value is bound. The template names suggest a range from zero to one
 * hundred.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class ProgressBarSliderColumn : DataGridTemplateBaseColumn
    {
        protected internal override string CellTemplateName
        {
            get { return "ProgressBarZeroToHundred"; }
        }

        protected internal override string CellEditingTemplateName
        {
            get { return "SliderZeroToHundred"; }
        }

        protected internal override DependencyProperty RegularTargetBindingDP
        {
            get { return RangeBase.ValueProperty; }
        }

        protected internal override DependencyProperty EditingTargetBindingDP
        {
            get { return RangeBase.ValueProperty; }
        }

        /// <summary>
        /// The caller's trigger is replaced by PropertyChanged, so each slider move writes to the
        /// source at once rather than waiting for focus to leave. Only the column's own Binding is
        /// applied.
        /// </summary>
        protected internal override void ApplyBinding(DependencyObject target, DependencyProperty property,
                                                      UpdateSourceTrigger? updateSourceTrigger)
        {
            updateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.ApplyBinding(this.Binding, target, property, updateSourceTrigger, false);
        }
    }
}
