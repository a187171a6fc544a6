/*
 * A text box grid column wrapped in a Zoomable, with extra control over read-only text and over
 * the zoom button's style. Two switches choose the templates: ShowReadOnlyTextbox selects a
 * disabled text block for display, and IsTextReadOnly selects a read-only editing template.
 * GetContainerForTemplate wraps the loaded template, forwards the zoom, read-only, enabled and
 * optional style settings, and names the editing element as the zoom target.
 * ApplyExtendedProperties combines IsTextReadOnly with the column's IsReadOnly onto the TextBox,
 * and SetContainerBinding gives each row its own zoom button content.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using TorriMex.Common.Controls.DataGrid.Converters;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class ZoomableTextBoxColumn : TextColumn
    {
        public static readonly DependencyProperty IsTextReadOnlyProperty =
    DependencyProperty.Register("IsTextReadOnly", typeof(bool), typeof(ZoomableTextBoxColumn), new UIPropertyMetadata(false));

        public static readonly DependencyProperty IsZoomEnabledProperty = Zoomable.IsZoomEnabledProperty.AddOwner(typeof(ZoomableTextBoxColumn));

        /// <summary>
        /// Reuses Zoomable's ZoomButtonContent property for this column, registering new metadata
        /// that has no change callback.
        /// </summary>
        public static readonly DependencyProperty ZoomButtonContentProperty =
            Zoomable.ZoomButtonContentProperty.AddOwner(typeof(ZoomableTextBoxColumn),
                new UIPropertyMetadata((PropertyChangedCallback)null));

        public static readonly DependencyProperty ZoomButtonVisibilityProperty =
            DependencyProperty.Register("ZoomButtonVisibility", typeof(Visibility), typeof(ZoomableTextBoxColumn),
                new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty ZoomButtonStyleProperty = Zoomable.ZoomButtonStyleProperty.AddOwner(typeof(ZoomableTextBoxColumn));

        public static readonly DependencyProperty ZoomTypeProperty =
            DependencyProperty.Register("ZoomType", typeof(object), typeof(ZoomableTextBoxColumn),
                new PropertyMetadata(null));

        /// <summary>
        /// A plain CLR property, so it cannot be the target of a binding; it is read only when
        /// CellTemplateName is requested.
        /// </summary>
        public bool ShowReadOnlyTextbox { get; set; }

        public ZoomableTextBoxColumn()
        {
            HandlesDoubleClick = true;
        }

        public bool IsTextReadOnly { get { return (bool)GetValue(IsTextReadOnlyProperty); } set { SetValue(IsTextReadOnlyProperty, value); } }

        public bool IsZoomEnabled { get { return (bool)GetValue(IsZoomEnabledProperty); } set { SetValue(IsZoomEnabledProperty, value); } }

        public object ZoomButtonContent { get { return GetValue(ZoomButtonContentProperty); } set { SetValue(ZoomButtonContentProperty, value); } }

        public Visibility ZoomButtonVisibility { get { return (Visibility)GetValue(ZoomButtonVisibilityProperty); } set { SetValue(ZoomButtonVisibilityProperty, value); } }

        public object ZoomType { get { return GetValue(ZoomTypeProperty); } set { SetValue(ZoomTypeProperty, value); } }

        public Style ZoomButtonStyle
        {
            get { return (Style)GetValue(ZoomButtonStyleProperty); }
            set { SetValue(ZoomButtonStyleProperty, value); }
        }

        /// <summary>
        /// IsTextReadOnly swaps only the editing template; when it is false, the base editing
        /// template is used. The TextBox's own IsReadOnly is handled separately in
        /// ApplyExtendedProperties.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "AlraVia.DataGridControl.IO/SimpleTextEditingCellTemplate", Justification = "Internal tempalte resource name")]
        protected internal override string CellEditingTemplateName { get { return IsTextReadOnly ? "SimpleReadOnlyTextEditingCellTemplate" : base.CellEditingTemplateName; } }
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "AlraVia.DataGridControl.IO/SimpleTextCellTemplate", Justification = "Internal tempalte resource name")]
        protected internal override string CellTemplateName {
            get{
                // Checked on every request, so whichever value is in force when the template name
                // is read decides which template is used.
                if (ShowReadOnlyTextbox)
                    return "SimpleDisabledTextBlockCellTemplate" ;

                return base.CellTemplateName ;                         
            }
        }

        public override void ExecuteClickAction(System.Windows.Controls.DataGridCell cell)
        {
            ZoomableHelper.ExecuteClickAction(this, cell);
        }

        public override FrameworkElement GetTrueChild(FrameworkElement container, bool isEditing)
        {
            // Unlike the combo box and password columns, editing never bypasses the base here: the
            // Zoomable's content always goes through the base lookup.
            FrameworkElement frameworkElement = (FrameworkElement)((Zoomable)container).Content;
            return base.GetTrueChild(frameworkElement, isEditing);
        }

        public override bool HasClickAction(UIElement clickedElement)
        {
            return ZoomableHelper.HasClickAction(this, clickedElement);
        }

        protected internal override FrameworkElement GetContainerForTemplate(DataTemplate dataTemplate, bool isEditing)
        {
            Zoomable zoomable = ZoomableHelper.GetContainerForTemplate(dataTemplate);
            var child = GetTrueChild(zoomable, isEditing);
            TransferValue(ZoomTypeProperty, Zoomable.ZoomTypeProperty, child, elementRequired: false);
            TransferValue(ZoomButtonVisibilityProperty, Zoomable.ZoomButtonVisibilityProperty, zoomable, elementRequired: false);
            TransferValue(IsReadOnlyProperty, Zoomable.IsReadOnlyProperty, zoomable, elementRequired: false);
            TransferValue(IsZoomEnabledProperty, Zoomable.IsZoomEnabledProperty, zoomable, elementRequired: false);
            // Also forwards IsEnabled, which the other zoomable columns do not.
            TransferValue(IsEnabledProperty, Zoomable.IsEnabledProperty, zoomable, elementRequired: false);
            // The style is forwarded only when the column has a non-null style or a binding for
            // it; with neither, no transfer takes place at all.
            if (ZoomButtonStyle != null || BindingOperations.IsDataBound(this, ZoomButtonStyleProperty))
                TransferValue(ZoomButtonStyleProperty, Zoomable.ZoomButtonStyleProperty, zoomable, elementRequired: false);

            // Unlike the password and text columns, ZoomDirectlyOnSource is not set here, so the
            // Zoomable keeps its own value.
            zoomable.ZoomTargetElementName = BindingTargetNameForEditing;
            return zoomable;
        }

        protected internal override void SetContainerBinding(FrameworkElement container, object dataItem, System.Windows.Controls.DataGridCell cell)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            var zoomable = container as Zoomable;
            if (zoomable == null)
            {
                throw new ArgumentException("container must be a zoomable.", "container");
            }

            base.SetContainerBinding(container, dataItem, cell);

            SetZoomButtonContent(zoomable, dataItem);
        }

        /// <summary>
        /// Sets the TextBox's IsReadOnly from up to two sources. If both IsTextReadOnly and
        /// IsReadOnly are bound, a MultiBinding is used. If only IsTextReadOnly is bound, it is
        /// transferred only while IsReadOnly is false. If IsTextReadOnly is not bound, it is
        /// transferred only when it is true. For example, IsTextReadOnly bound with IsReadOnly set
        /// locally to true, or IsTextReadOnly unbound and false, leaves the TextBox's IsReadOnly as
        /// the base call left it.
        /// </summary>
        protected override void ApplyExtendedProperties(TextBox txt)
        {
            base.ApplyExtendedProperties(txt);
            // If the user bound IsTextReadOnlyProperty:
            if (BindingOperations.IsDataBound(this, IsTextReadOnlyProperty))
            {
                // And the user is also binding ReadOnly
                if (BindingOperations.IsDataBound(this, IsReadOnlyProperty))
                {
                    // Set up a multibinding with PriorityBoolean.
                    var multiBinding = new MultiBinding();
                    // We prefer the ReadOnly binding so that it's consistent regardless of the ordering of the binding
                    multiBinding.Converter = new PriorityBooleanConverter();
                    multiBinding.ConverterParameter = true;
                    // Order matters to the converter's preference: IsReadOnly is the first binding
                    // and IsTextReadOnly the second, each built by ClonePropertyBinding from the
                    // column's binding.
                    multiBinding.Bindings.Add(ClonePropertyBinding(IsReadOnlyProperty));
                    multiBinding.Bindings.Add(ClonePropertyBinding(IsTextReadOnlyProperty));
                    BindingOperations.SetBinding(txt, TextBox.IsReadOnlyProperty, multiBinding);
                }
                else if (!IsReadOnly)
                {
                    // If only IsTextReadOnly is bound we just transfer it, if we don't have a ReadOnly value from the column.
                    TransferValue(IsTextReadOnlyProperty, TextBox.IsReadOnlyProperty, txt, elementRequired: false);
                }
            }
            else if (IsTextReadOnly) // Otherwise, if IsTextReadOnly is set before binding, transfer it.
            {
                TransferValue(IsTextReadOnlyProperty, TextBox.IsReadOnlyProperty, txt, elementRequired: false);
            }
        }

        private void SetZoomButtonContent(Zoomable zoomable, object dataItem)
        {
            // When the column's ZoomButtonContent is bound, the same path and converter are
            // rebound with this row's dataItem as Source. For example, a column binding on path
            // Title makes each row show its own Title. Otherwise the column's current value is
            // copied as a fixed value.
            var bindingExp = BindingOperations.GetBindingExpression(this, ZoomButtonContentProperty);
            var binding = BindingOperations.GetBinding(this, ZoomButtonContentProperty);
            if (bindingExp != null && binding != null)
            {
                var bindingToUse = new Binding(ValueExtractor.GetBindingPath(bindingExp))
                {
                    Source = dataItem,
                    Converter = binding.Converter
                };
                BindingOperations.SetBinding(zoomable, Zoomable.ZoomButtonContentProperty, bindingToUse);
            }
            else
            {
                zoomable.ZoomButtonContent = ZoomButtonContent;
            }
        }
    }
}
