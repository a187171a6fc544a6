/*
 * A password grid column whose cells are wrapped in a Zoomable, built the same way as the other
 * zoomable columns. The container passes ZoomType to the inner element and passes the zoom
 * visibility, read-only and zoom-enabled settings to the Zoomable. It always zooms directly on the
 * source and names the editing binding element as the zoom target. SetContainerBinding checks the
 * container, applies the base password binding and then sets the zoom button content for the row.
 * Button clicks in the cell run the zoom command through ZoomableHelper.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using TorriMex.Common.Controls.DataGrid.Extensibility;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class ZoomablePasswordColumn : PasswordColumn
    {
        public static readonly DependencyProperty ZoomButtonVisibilityProperty =
            DependencyProperty.Register("ZoomButtonVisibility", typeof(Visibility), typeof(ZoomablePasswordColumn), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty ZoomButtonContentProperty = Zoomable.ZoomButtonContentProperty.AddOwner(typeof(ZoomablePasswordColumn));
        public static readonly DependencyProperty ZoomTypeProperty =
            DependencyProperty.Register("ZoomType", typeof(object), typeof(ZoomablePasswordColumn),
                new PropertyMetadata(null));

        public static readonly DependencyProperty IsZoomEnabledProperty = Zoomable.IsZoomEnabledProperty.AddOwner(typeof(ZoomablePasswordColumn));

        public ZoomablePasswordColumn()
        {
            HandlesDoubleClick = true;
        }

        public bool IsTextReadOnly { get; set; }

        public override FrameworkElement GetTrueChild(FrameworkElement container, bool isEditing)
        {
            // When editing a writable column, the Zoomable's content is returned as is; otherwise
            // the content is handed to the base lookup. For example, isEditing true with
            // IsReadOnly false skips the base entirely.
            FrameworkElement frameworkElement = (FrameworkElement)((Zoomable)container).Content;
            return isEditing && !IsReadOnly ? frameworkElement : base.GetTrueChild(frameworkElement, isEditing);
        }

        protected internal override FrameworkElement GetContainerForTemplate(DataTemplate dataTemplate, bool isEditing)
        {
            Zoomable zoomable = ZoomableHelper.GetContainerForTemplate(dataTemplate);
            var child = GetTrueChild(zoomable, isEditing);
            TransferValue(ZoomTypeProperty, Zoomable.ZoomTypeProperty, child, elementRequired: false);
            TransferValue(ZoomButtonVisibilityProperty, Zoomable.ZoomButtonVisibilityProperty, zoomable, elementRequired: false);
            // Unlike the combo box column, this column also passes its IsReadOnly to the Zoomable.
            TransferValue(IsReadOnlyProperty, Zoomable.IsReadOnlyProperty, zoomable, elementRequired: false);
            TransferValue(IsZoomEnabledProperty, Zoomable.IsZoomEnabledProperty, zoomable, elementRequired: false);
            // Set unconditionally, unlike the text column where it follows IsEditable. The zoom
            // target is named by BindingTargetNameForEditing even when isEditing is false.
            zoomable.ZoomDirectlyOnSource = true;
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

        private void SetZoomButtonContent(Zoomable zoomable, object dataItem)
        {
            // If ZoomButtonContent is bound on the column, its path and converter are reapplied
            // with this row's dataItem as Source, so each row resolves the path against its own
            // item. Otherwise the column's current value is assigned once.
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

        public bool IsZoomEnabled { get { return (bool) GetValue(IsZoomEnabledProperty); } set { SetValue(IsZoomEnabledProperty, value); } }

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
