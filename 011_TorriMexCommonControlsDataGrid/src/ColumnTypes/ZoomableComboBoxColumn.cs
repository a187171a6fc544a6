/*
 * A combo box grid column whose cells are wrapped in a Zoomable, which adds a zoom button beside
 * the combo box. GetContainerForTemplate loads the cell template through ZoomableHelper and then
 * passes the zoom settings down: ZoomType goes to the inner element, and ZoomButtonVisibility and
 * IsZoomEnabled go to the Zoomable. SetContainerBinding runs the base combo box binding and then
 * gives the Zoomable its button content for that row. Clicks on a button inside the cell are
 * routed through ZoomableHelper, which runs the zoom command on the cell's Zoomable.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using TorriMex.Common.Utils;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public sealed class ZoomableComboBoxColumn : ComboBoxColumn
    {
        public static readonly DependencyProperty ZoomButtonVisibilityProperty =
            DependencyProperty.Register("ZoomButtonVisibility", typeof(Visibility), typeof(ZoomableComboBoxColumn), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty ZoomButtonContentProperty = Zoomable.ZoomButtonContentProperty.AddOwner(typeof(ZoomableComboBoxColumn));
        public static readonly DependencyProperty ZoomTypeProperty = DependencyProperty.Register("ZoomType", typeof(object), typeof(ZoomableComboBoxColumn), new PropertyMetadata(null));

        public static readonly DependencyProperty IsZoomEnabledProperty = Zoomable.IsZoomEnabledProperty.AddOwner(typeof(ZoomableComboBoxColumn));

        public ZoomableComboBoxColumn()
        {
            HandlesDoubleClick = true;
        }

        public override FrameworkElement GetTrueChild(FrameworkElement container, bool isEditing)
        {
            // The container is assumed to be a Zoomable; any other type fails this cast with an
            // InvalidCastException.
            FrameworkElement child = (FrameworkElement)((Zoomable)container).Content;
            // In Edit mode:
            // Zoomable reside on top of a ComboBox and intercept all mouse clicks - so we must
            // identify the need for editing ourselves and return the true child - its ComboBox content.
            // In Zoomable which is not readonly
            return isEditing && !IsReadOnly ? child : base.GetTrueChild(child, isEditing);
        }

        protected internal override FrameworkElement GetContainerForTemplate(DataTemplate dataTemplate, bool isEditing)
        {
            Zoomable zoomable = ZoomableHelper.GetContainerForTemplate(dataTemplate);
            var child = GetTrueChild(zoomable, isEditing);
            // ZoomType goes to the inner element returned by GetTrueChild, not to the Zoomable
            // itself, while the next two settings go to the Zoomable.
            TransferValue(ZoomTypeProperty, Zoomable.ZoomTypeProperty, child, elementRequired: false);
            TransferValue(ZoomButtonVisibilityProperty, Zoomable.ZoomButtonVisibilityProperty, zoomable, elementRequired: false);
            TransferValue(IsZoomEnabledProperty, Zoomable.IsZoomEnabledProperty, zoomable, elementRequired: false);

            return zoomable;
        }

        protected internal override void SetContainerBinding(FrameworkElement container, object dataItem, System.Windows.Controls.DataGridCell cell)
        {
            // The container is checked before the base binding runs, so a wrong container type
            // fails with an ArgumentException before any binding work is done.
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

        private void SetZoomButtonContent(Zoomable zoomable, object dataItem)
        {
            // A binding set on the column has no row item to resolve against. When
            // ZoomButtonContent is bound, its path and converter are therefore copied into a fresh
            // binding whose Source is this row's dataItem. For example, a column binding with path
            // Name gives each row's button that row's Name. Without a binding, the column's
            // current value is assigned once and does not follow later changes.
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

        public Visibility ZoomButtonVisibility { get { return (Visibility)GetValue(ZoomButtonVisibilityProperty); } set { SetValue(ZoomButtonVisibilityProperty, value); } }
        public object ZoomButtonContent { get { return GetValue(ZoomButtonContentProperty); } set { SetValue(ZoomButtonContentProperty, value); } }
        public object ZoomType { get { return GetValue(ZoomTypeProperty); } set { SetValue(ZoomTypeProperty, value); } }

        public bool IsZoomEnabled { get { return (bool)GetValue(IsZoomEnabledProperty); } set { SetValue(IsZoomEnabledProperty, value); } }

        /// <summary>
        /// True when the clicked element has a Button ancestor, as decided by ZoomableHelper.
        /// </summary>
        public override bool HasClickAction(UIElement clickedElement)
        {
            return ZoomableHelper.HasClickAction(this, clickedElement);
        }

        public override void ExecuteClickAction(System.Windows.Controls.DataGridCell cell)
        {
            ZoomableHelper.ExecuteClickAction(this, cell);
        }
    }
}
