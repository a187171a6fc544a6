using System.Windows;
using System.Windows.Data;
using TorriMex.Common.Controls.DataGrid.Converters;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    /// <summary>
    /// Text column that can show the full value as a tooltip when the text is cut off.
    /// </summary>
    public class TextColumn : BaseTextColumn
    {
        static TextColumn()
        {
            // The default is off for the whole type. It is read in the constructor, so a change
            // affects only columns created afterwards.
            DefaultShowLongTextToolTip = false;
        }

        public TextColumn()
        {
            ShowLongTextToolTip = DefaultShowLongTextToolTip;
        }

        public static bool DefaultShowLongTextToolTip
        {
            get;
            set;
        }

        public bool ShowLongTextToolTip
        {
            get;
            set;
        }

        protected internal override string CellEditingTemplateName
        {
            get
            {
                return "SimpleTextEditingCellTemplate";
            }
        }

        public override BindingExpression GetBindingExpression()
        {
            return base.GetBindingExpression();
        }

        /// <summary>
        /// When enabled, the tooltip shows the target property. It is enabled by a converter that
        /// receives the element's width, the element itself and its Text, so the target must expose
        /// Text.
        /// </summary>
        protected internal override void ApplyBinding(DependencyObject target, DependencyProperty property, UpdateSourceTrigger? updateSourceTrigger = UpdateSourceTrigger.Explicit)
        {
            if (ShowLongTextToolTip)
            {
                Binding binding1 = new Binding(property.Name)
                {
                    Source = target
                };
                BindingOperations.SetBinding(this, ToolTipProperty, binding1);

                MultiBinding multiBinding = new MultiBinding
                {
                    Converter = new Converters.LongTextToolTipVisibilityConverter()
                };
                multiBinding.Bindings.Add(new Binding("ActualWidth") { Source = target });
                multiBinding.Bindings.Add(new Binding() { Source = target });
                multiBinding.Bindings.Add(new Binding("Text") { Source = target });
                multiBinding.NotifyOnSourceUpdated = true;
                BindingOperations.SetBinding(this, ToolTipIsEnabledProperty, multiBinding);
            }


            base.ApplyBinding(target, property, updateSourceTrigger);

        }
    }
}
