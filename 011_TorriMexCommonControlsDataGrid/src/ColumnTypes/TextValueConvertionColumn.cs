/*
 * Shows a cell value through a conversion-aware text block and edits it through a conversion-aware
 * text box, both bound on their Value property and found under the name "txt" in the named cell
 * templates. Only after the base has applied each binding are the column's transformer,
 * description, zoom and converter settings pushed onto the template root, so each cell picks them
 * up at that point. Edits reach the source on every change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.Common.Controls.DataGrid.Extensibility;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class TextValueConvertionColumn : DataGridTemplateBaseColumn
    {
        public bool IsDescriptionVisible
        {
            get { return (bool)GetValue(IsDescriptionVisibleProperty); }
            set { SetValue(IsDescriptionVisibleProperty, value); }
        }

        public object Transformer
        {
            get { return GetValue(TransformerProperty); }
            set { SetValue(TransformerProperty, value); }
        }

        public Visibility ZoomButtonVisibility
        {
            get { return (Visibility)GetValue(ZoomButtonVisibilityProperty); }
            set { SetValue(ZoomButtonVisibilityProperty, value); }
        }

        public object ZoomButtonContent
        {
            get { return GetValue(ZoomButtonContentProperty); }
            set { SetValue(ZoomButtonContentProperty, value); }
        }

        public object ZoomType
        {
            get { return GetValue(ZoomTypeProperty); }
            set { SetValue(ZoomTypeProperty, value); }
        }

        /// <summary>
        /// Plain CLR property, so it cannot be the target of a binding; it is handed as Converter
        /// to the text block or text box of each cell.
        /// </summary>
        public IValueConvertionDescriptor ValueConverter { get; set; }

        /// <summary>
        /// Runs after the base binding. The five TransferValue calls name the text block's
        /// properties as targets on the template root, and the converter is assigned only when the
        /// root itself is a ValueConversionAwareTextblock.
        /// </summary>
        protected internal override void OnApplyRegularBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            base.OnApplyRegularBinding(templateRoot, dataItem, cell);

            TransferValue(TransformerProperty, ValueConversionAwareTextblock.TransformerProperty, templateRoot);
            TransferValue(IsDescriptionVisibleProperty, ValueConversionAwareTextblock.IsDescriptionVisibleProperty, templateRoot);
            TransferValue(ZoomTypeProperty, ValueConversionAwareTextblock.ZoomTypeProperty, templateRoot);
            TransferValue(ZoomButtonVisibilityProperty, ValueConversionAwareTextblock.ZoomButtonVisibilityProperty, templateRoot);
            TransferValue(ZoomButtonContentProperty, ValueConversionAwareTextblock.ZoomButtonContentProperty, templateRoot);

            var aw = templateRoot as ValueConversionAwareTextblock;
            if (aw != null)
            {
                aw.Converter = ValueConverter;
                // Marks the display element as not being used for a combo box.
                aw.IsComboBox = false;
            }
        }

        /// <summary>
        /// Mirrors the display path for the text box of the editing template; here only the
        /// converter is assigned, with no IsComboBox setting.
        /// </summary>
        protected internal override void OnApplyEditingBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            base.OnApplyEditingBinding(templateRoot, dataItem, cell);

            TransferValue(TransformerProperty, ValueConversionAwareTextbox.TransformerProperty, templateRoot);
            TransferValue(IsDescriptionVisibleProperty, ValueConversionAwareTextbox.IsDescriptionVisibleProperty, templateRoot);
            TransferValue(ZoomTypeProperty, ValueConversionAwareTextbox.ZoomTypeProperty, templateRoot);
            TransferValue(ZoomButtonVisibilityProperty, ValueConversionAwareTextbox.ZoomButtonVisibilityProperty, templateRoot);
            TransferValue(ZoomButtonContentProperty, ValueConversionAwareTextbox.ZoomButtonContentProperty, templateRoot);

            var aw = templateRoot as ValueConversionAwareTextbox;
            if (aw != null)
            {
                aw.Converter = ValueConverter;
            }

        }

        /// <summary>
        /// PropertyChanged makes the source update on every change of the text box value instead of
        /// waiting for focus to leave.
        /// </summary>
        protected internal override UpdateSourceTrigger EditUpdateSourceTrigger
        {
            get { return UpdateSourceTrigger.PropertyChanged; }
        }

        /// <summary>
        /// The display template name lacks the Text prefix that the editing template name has.
        /// </summary>
        protected internal override string CellTemplateName
        {
            get { return "ValueConvertionColumnRegularTemplate"; }
        }

        protected internal override string CellEditingTemplateName
        {
            get { return "TextValueConvertionColumnEditingTemplate"; }
        }

        /// <summary>
        /// Bindings target the Value property of the conversion-aware controls rather than a Text
        /// property.
        /// </summary>
        protected internal override DependencyProperty RegularTargetBindingDP
        {
            get { return ValueConversionAwareTextblock.ValueProperty; }
        }
        protected internal override DependencyProperty EditingTargetBindingDP
        {
            get { return ValueConversionAwareTextbox.ValueProperty; }
        }

        protected internal override string BindingTargetName
        {
            get
            {
                return "txt";
            }
        }

        protected internal override string BindingTargetNameForEditing
        {
            get
            {
                return "txt";
            }
        }

        /// <summary>
        /// Defaults: zoom button visible, description hidden, transformer and zoom type null, zoom
        /// button content taken from the shared Zoomable property.
        /// </summary>
        public static readonly DependencyProperty ZoomButtonVisibilityProperty =
            DependencyProperty.Register("ZoomButtonVisibility", typeof(Visibility), typeof(TextValueConvertionColumn), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty ZoomButtonContentProperty =
            Zoomable.ZoomButtonContentProperty.AddOwner(typeof(TextValueConvertionColumn));

        public static readonly DependencyProperty ZoomTypeProperty =
            DependencyProperty.Register("ZoomType", typeof(object), typeof(TextValueConvertionColumn), new PropertyMetadata(null));

        public static readonly DependencyProperty IsDescriptionVisibleProperty =
            DependencyProperty.Register("IsDescriptionVisible", typeof(bool), typeof(TextValueConvertionColumn), new UIPropertyMetadata(false));

        public static readonly DependencyProperty TransformerProperty =
            DependencyProperty.Register("Transformer", typeof(object), typeof(TextValueConvertionColumn), new UIPropertyMetadata(null));
    }
}
