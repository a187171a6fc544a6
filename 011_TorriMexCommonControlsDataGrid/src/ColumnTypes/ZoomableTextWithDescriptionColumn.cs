/*
 * Defines a data grid template column that shows a text value together with a description and a
 * zoom button. Display and editing use two different named templates, and the cell value is bound
 * to the Value property of the control named "txt" in each. On every regular or editing binding
 * pass, the column copies its own settings onto that control through TransferValue: description
 * visibility, zoom type, zoom button visibility and content, and the description text. It also
 * copies its Zoomable ZoomValueType onto the template root. Click handling is delegated to
 * ZoomableHelper, and double clicks are flagged as handled from construction.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.Common.Controls.DataGrid.Extensibility;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class ZoomableTextWithDescriptionColumn : DataGridTemplateBaseColumn
    {
        #region Construction
        public ZoomableTextWithDescriptionColumn()
        {
            // Set once in the constructor, so every instance of this column reports that it
            // handles double clicks.
            this.HandlesDoubleClick = true;
        }
        #endregion //Construction

        #region Public Properties (and Respected Dependency Properties
        #region Zoomable Properties
        /// <summary>
        /// Determines whether the Description is visible or not
        /// </summary>
        public bool IsDescriptionVisible
        {
            // Backed by IsDescriptionVisibleProperty, which is registered further down with a
            // default of false, so descriptions stay hidden unless enabled.
            get { return (bool)GetValue(IsDescriptionVisibleProperty); }
            set { SetValue(IsDescriptionVisibleProperty, value); }
        }

        /// <summary>
        /// Dependency property. 
        /// Determines whether the Zoom button is visible or not
        /// </summary>
        public static readonly DependencyProperty ZoomButtonVisibilityProperty = DependencyProperty.Register("ZoomButtonVisibility", typeof(Visibility), typeof(ZoomableTextWithDescriptionColumn), new UIPropertyMetadata(Visibility.Visible));
        /// <summary>
        /// Defaults to Visible through its UIPropertyMetadata, so the zoom button shows unless the
        /// column hides it.
        /// </summary>
        public Visibility ZoomButtonVisibility
        {
            get { return (Visibility)GetValue(ZoomButtonVisibilityProperty); }
            set { SetValue(ZoomButtonVisibilityProperty, value); }
        }

        /// <summary>
        /// Dependency property.
        /// Contents of the Zoom Button
        /// </summary>
        public static readonly DependencyProperty ZoomButtonContentProperty = Zoomable.ZoomButtonContentProperty.AddOwner(typeof(ZoomableTextWithDescriptionColumn));
        /// <summary>
        /// The backing property is Zoomable.ZoomButtonContentProperty added as an owner, so the
        /// column and Zoomable share one property identifier and its metadata.
        /// </summary>
        public object ZoomButtonContent
        {
            get { return GetValue(ZoomButtonContentProperty); }
            set { SetValue(ZoomButtonContentProperty, value); }
        }

        /// <summary>
        /// Dependency property.
        /// Gives the type which should be zoomed in the PopUp
        /// </summary>
        public static readonly DependencyProperty ZoomTypeProperty = DependencyProperty.Register("ZoomType", typeof(object), typeof(ZoomableTextWithDescriptionColumn), new PropertyMetadata());
        /// <summary>
        /// Registered with empty PropertyMetadata, so it is null until set; this value is passed
        /// unchanged to the cell control on each binding pass.
        /// </summary>
        public object ZoomType
        {
            get { return GetValue(ZoomTypeProperty); }
            set { SetValue(ZoomTypeProperty, value); }
        }
        #endregion Zoomable Properties

        /// <summary>
        /// Dependency property.
        /// Determines whether the Description is visible or not
        /// </summary>
        public static readonly DependencyProperty IsDescriptionVisibleProperty = DependencyProperty.Register("IsDescriptionVisible", typeof(bool), typeof(ZoomableTextWithDescriptionColumn), new UIPropertyMetadata(false));

        /// <summary>
        /// Dependency property.
        /// Description matching the text
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(ZoomableTextWithDescriptionColumn), new UIPropertyMetadata(string.Empty));
        /// <summary>
        /// Defaults to string.Empty rather than null through its registration metadata.
        /// </summary>
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }
        #endregion Public Properties and Respected Dependency Properties

        #region DataGridTemplateBaseColumn Members
        protected internal override UpdateSourceTrigger EditUpdateSourceTrigger
        {
            // Edited text is pushed to the source only when the editor loses focus, not on every
            // keystroke.
            get { return UpdateSourceTrigger.LostFocus; }
        }

        protected internal override string CellTemplateName
        {
            // Display and editing use separate templates; each must host the control type that the
            // matching target binding property below belongs to.
            get { return "ZoomableTextWithDescriptionRegularTemplate"; }
        }

        protected internal override string CellEditingTemplateName
        {
            get { return "ZoomableTextWithDescriptionEditingTemplate"; }
        }

        protected internal override DependencyProperty RegularTargetBindingDP
        {
            // Regular mode binds to the text block control's Value, while editing mode binds to
            // the text box control's Value.
            get { return ZoomableTextBlockWithDescriptionControl.ValueProperty; }
        }

        protected internal override DependencyProperty EditingTargetBindingDP
        {
            get { return ZoomableTextBoxWithDescriptionControl.ValueProperty; }
        }

        protected internal override string BindingTargetName
        {
            // Both modes bind to an element named "txt", so both templates must name their control
            // "txt" or the value binding has no target.
            get { return "txt"; }
        }

        /// <summary>
        /// Binding target for Editting
        /// </summary>
        protected internal override string BindingTargetNameForEditing
        {
            get { return "txt"; }
        }

        /// <summary>
        /// Apply all the bindings when getting into Regular Mode
        /// </summary>
        protected internal override void OnApplyRegularBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            // The base call applies the value binding; the column-level settings are copied onto
            // the template afterwards.
            base.OnApplyRegularBinding(templateRoot, dataItem, cell);

            // Five column properties are copied onto the text block control's matching properties.
            // The editing method repeats the same five for the text box control, so the two lists
            // must be changed together.
            TransferValue(ZoomableTextWithDescriptionColumn.IsDescriptionVisibleProperty, ZoomableTextBlockWithDescriptionControl.IsDescriptionVisibleProperty, templateRoot, false);
            TransferValue(ZoomableTextWithDescriptionColumn.ZoomTypeProperty, ZoomableTextBlockWithDescriptionControl.ZoomTypeProperty, templateRoot, false);
            TransferValue(ZoomableTextWithDescriptionColumn.ZoomButtonVisibilityProperty, ZoomableTextBlockWithDescriptionControl.ZoomButtonVisibilityProperty, templateRoot, false);
            TransferValue(ZoomableTextWithDescriptionColumn.ZoomButtonContentProperty, ZoomableTextBlockWithDescriptionControl.ZoomButtonContentProperty, templateRoot, false);
            TransferValue(ZoomableTextWithDescriptionColumn.DescriptionProperty, ZoomableTextBlockWithDescriptionControl.DescriptionProperty, templateRoot, false);

            //Setting Zoomable Attached Property
            Zoomable.SetZoomValueType(templateRoot, Zoomable.GetZoomValueType(this));
        }

        /// <summary>
        /// Apply all the bindings to get into Edit Mode
        /// </summary>
        protected internal override void OnApplyEditingBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            base.OnApplyEditingBinding(templateRoot, dataItem, cell);

            // These mirror the regular-mode transfers but target the text box control's
            // properties, so the same settings apply while editing.
            TransferValue(ZoomableTextWithDescriptionColumn.IsDescriptionVisibleProperty, ZoomableTextBoxWithDescriptionControl.IsDescriptionVisibleProperty, templateRoot, false);
            TransferValue(ZoomableTextWithDescriptionColumn.ZoomTypeProperty, ZoomableTextBoxWithDescriptionControl.ZoomTypeProperty, templateRoot, false);
            TransferValue(ZoomableTextWithDescriptionColumn.ZoomButtonVisibilityProperty, ZoomableTextBoxWithDescriptionControl.ZoomButtonVisibilityProperty, templateRoot, false);
            TransferValue(ZoomableTextWithDescriptionColumn.ZoomButtonContentProperty, ZoomableTextBoxWithDescriptionControl.ZoomButtonContentProperty, templateRoot, false);
            TransferValue(ZoomableTextWithDescriptionColumn.DescriptionProperty, ZoomableTextBoxWithDescriptionControl.DescriptionProperty, templateRoot, false);

            //Setting Zoomable Attached Property
            Zoomable.SetZoomValueType(templateRoot, Zoomable.GetZoomValueType(this));
            // Applied only in editing mode: BaseTextColumn's horizontal navigation gestures are
            // registered as handled by the cell element, leaving them to the editor rather than
            // the grid.
            DataGrid.SetGesturesHandledByCellElement(templateRoot, BaseTextColumn.HorizontalNavigationGestures);
        }

        protected internal override void PrepareCellForEdit(FrameworkElement fe, System.Windows.Input.InputEventArgs e)
        {
            // Looks for a Zoomable in the editing element's visual tree. If none is found, nothing
            // happens, and the input event argument is not used either way.
            Zoomable zoomable = UIUtils.GetVisualChild<Zoomable>(fe);
            if (zoomable != null)
                zoomable.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
        }

        public override bool HasClickAction(UIElement clickedElement)
        {
            // Whether a click on this element triggers an action is decided entirely by
            // ZoomableHelper; ExecuteClickAction below hands the action to the same helper.
            return ZoomableHelper.HasClickAction(this, clickedElement);
        }

        public override void ExecuteClickAction(DataGridCell cell)
        {
            ZoomableHelper.ExecuteClickAction(this, cell);
        }
        #endregion
    }
}
