/*
 * A text grid column wrapped in a Zoomable, with an IsEditable switch that turns the cell into a
 * focusable non-editing display. While IsEditable is true, the base text templates and binding
 * targets are used. When it is false, display and editing both use the same non-editing template,
 * bound through ContentControl.ContentProperty, and the Zoomable zooms directly on the source. The
 * rest matches the other zoomable columns: wrap the loaded template, pass the zoom settings, bind
 * each row, and route button clicks to the zoom command.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public sealed class ZoomableTextColumn : TextColumn
    {
        public static readonly DependencyProperty ZoomButtonVisibilityProperty =
            DependencyProperty.Register("ZoomButtonVisibility", typeof(Visibility), typeof(ZoomableTextColumn), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty ZoomButtonContentProperty = Zoomable.ZoomButtonContentProperty.AddOwner(typeof(ZoomableTextColumn));

        public static readonly DependencyProperty ZoomTypeProperty = DependencyProperty.Register("ZoomType", typeof(object),
                typeof(ZoomableTextColumn), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to true, so the column behaves as a normal text column until this is set to
        /// false.
        /// </summary>
        public static readonly DependencyProperty IsEditableProperty =
            DependencyProperty.Register("IsEditable", typeof(bool), typeof(ZoomableTextColumn),
                new UIPropertyMetadata(true));

        public static readonly DependencyProperty IsZoomEnabledProperty = Zoomable.IsZoomEnabledProperty.AddOwner(typeof(ZoomableTextColumn));


        public ZoomableTextColumn()
        {
            HandlesDoubleClick = true;
        }

        public Visibility ZoomButtonVisibility { get { return (Visibility)GetValue(ZoomButtonVisibilityProperty); } set { SetValue(ZoomButtonVisibilityProperty, value); } }

        public object ZoomButtonContent { get { return GetValue(ZoomButtonContentProperty); } set { SetValue(ZoomButtonContentProperty, value); } }

        public object ZoomType { get { return GetValue(ZoomTypeProperty); } set { SetValue(ZoomTypeProperty, value); } }

        public bool IsEditable
        {
            get
            {
                return (bool)GetValue(IsEditableProperty);
            }
            set
            {
                SetValue(IsEditableProperty, value);
            }
        }

        public bool IsZoomEnabled { get { return (bool)GetValue(IsZoomEnabledProperty); } set { SetValue(IsZoomEnabledProperty, value); } }

        public override FrameworkElement GetTrueChild(FrameworkElement container, bool isEditing)
        {
            // The container must be a Zoomable; its content always goes through the base lookup,
            // for editing and display alike.
            FrameworkElement frameworkElement = (FrameworkElement)((Zoomable)container).Content;
            return base.GetTrueChild(frameworkElement, isEditing);
        }

        protected internal override FrameworkElement GetContainerForTemplate(DataTemplate dataTemplate, bool isEditing)
        {
            Zoomable zoomable = ZoomableHelper.GetContainerForTemplate(dataTemplate);
            var child = GetTrueChild(zoomable, isEditing);
            TransferValue(ZoomTypeProperty, Zoomable.ZoomTypeProperty, child, elementRequired: false);
            TransferValue(ZoomButtonVisibilityProperty, Zoomable.ZoomButtonVisibilityProperty, zoomable, elementRequired: false);
            TransferValue(IsZoomEnabledProperty, Zoomable.IsZoomEnabledProperty, zoomable, elementRequired: false);
            // Derived from IsEditable when the container is created, so IsEditable false gives
            // true. Changing IsEditable later does not update containers that were already built.
            zoomable.ZoomDirectlyOnSource = !IsEditable;
            zoomable.ZoomTargetElementName = BindingTargetNameForEditing;
            return zoomable;
        }

        /// <summary>
        /// Throws ArgumentNullException for null and ArgumentException for any container that is
        /// not a Zoomable, before the base text binding runs.
        /// </summary>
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
            // A column-level binding on ZoomButtonContent is re-created for each row with the same
            // path and converter and this row's dataItem as Source. Without a binding, the
            // column's current value is copied.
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

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "AlraVia.DataGridControl.IO/SimpleNonEditingTextCellTemplate", Justification = "Internal tempalte resource name")]
        protected internal override string CellTemplateName
        {
            get
            {
                // Must stay in step with RegularTargetBindingDP: the non-editing template is
                // paired with ContentControl.ContentProperty, and the base template with the base
                // target. Both read IsEditable at the moment they are asked.
                return IsEditable ? base.CellTemplateName : "FocusableNonEditingTextCellTemplate";
            }
        }

        protected internal override DependencyProperty RegularTargetBindingDP
        {
            get
            {
                return IsEditable ? base.RegularTargetBindingDP : ContentControl.ContentProperty;
            }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "AlraVia.DataGridControl.IO/SimpleNonEditingTextCellTemplate", Justification = "Internal tempalte resource name")]
        protected internal override string CellEditingTemplateName
        {
            get
            {
                // With IsEditable false, entering edit mode yields the same template used for
                // display, paired with ContentProperty below.
                return IsEditable ? base.CellEditingTemplateName : "FocusableNonEditingTextCellTemplate";
            }
        }

        protected internal override DependencyProperty EditingTargetBindingDP
        {
            get
            {
                return IsEditable ? base.EditingTargetBindingDP : ContentControl.ContentProperty;
            }
        }


        public override bool HasClickAction(UIElement clickedElement)
        {
            // Returns true for clicks that have a Button ancestor; ExecuteClickAction then runs
            // the zoom command on the cell's Zoomable.
            return ZoomableHelper.HasClickAction(this, clickedElement);
        }

        public override void ExecuteClickAction(System.Windows.Controls.DataGridCell cell)
        {
            ZoomableHelper.ExecuteClickAction(this, cell);
        }
    }
}
