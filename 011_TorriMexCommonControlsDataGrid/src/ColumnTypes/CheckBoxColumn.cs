using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using TorriMex.Common.Utils;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    /// <summary>
    /// Column whose display cell shows a mark through Visibility, whose editing cell is a CheckBox,
    /// and which toggles the box on a left click inside it or on the space key.
    /// </summary>
    public class CheckBoxColumn : DataGridTemplateBaseColumn
    {
        /// <summary>
        /// Address of the <see cref="GetIsReadonlyCheckbox"/> dependency 
        /// property.
        /// </summary>
        /// <see cref="GetIsReadonlyCheckbox"/>
        /// <see cref="SetIsReadonlyCheckbox"/>
        public static readonly DependencyProperty IsReadonlyCheckboxProperty =
            DependencyProperty.RegisterAttached( "IsReadonlyCheckbox",
                                                 typeof( bool ),
                                                 typeof( CheckBoxColumn ),
                                                 new UIPropertyMetadata( false ) );

        /// <summary>
        /// Returns the value of the <see cref="IsReadonlyCheckboxProperty"/>
        /// attached property for a checkbox.
        /// </summary>
        /// <param name="obj">The checkbox to get value for.</param>
        /// <returns>The attached property value.</returns>
        /// <remarks>
        /// <seealso cref="DataGridColumn.IsReadOnlyProperty"/> has a wider 
        /// scope than this property, which only prevents the checkbox
        /// state from being changed.
        /// </remarks>
        public static bool GetIsReadonlyCheckbox( DependencyObject obj )
        {
            return ( bool ) obj.GetValue( IsReadonlyCheckboxProperty );
        }

        /// <summary>
        /// Sets a value of the <see cref="IsReadonlyCheckboxProperty"/>
        /// attached property for a checkbox.
        /// </summary>
        /// <param name="obj">The checkbox to set value for.</param>
        /// <param name="value">The value to set to.</param>
        /// <seealso cref="GetIsReadonlyCheckbox"/>
        public static void SetIsReadonlyCheckbox( DependencyObject obj,
                                                  bool value )
        {
            obj.SetValue( IsReadonlyCheckboxProperty, value );
        }

        /// <summary>
        /// Returns the value of <see cref="UpdateSourceTrigger.PropertyChanged"/>.
        /// </summary>
        /// <remarks>
        /// A checkbox transfers its value to the binding source as soon
        /// as its state changes.
        /// </remarks>
        /// <seealso cref="DataGridTemplateBaseColumn.EditUpdateSourceTrigger"/>
        protected internal override UpdateSourceTrigger EditUpdateSourceTrigger
        {
            get { return UpdateSourceTrigger.PropertyChanged; }
        }

        /// <summary>
        /// Returns the <see cref="RegularTargetBindingDP"/> which, when 
        /// applying a <see cref="DataGridTemplateBaseColumn.Binding"/> for 
        /// any class deriving from this one, is used as the binding's target
        /// dependency property.
        /// </summary>
        /// <value>
        /// The overriden property always returns the value of
        /// <see cref="UIElement.VisibilityProperty"/>.
        /// </value>
        /// <seealso cref="EditingTargetBindingDP"/>
        /// <seealso cref="BindingTargetName"/>
        protected internal override DependencyProperty RegularTargetBindingDP
        {
            get
            {
                return UIElement.VisibilityProperty;
            }
        }

        /// <summary>
        /// Returns the <see cref="EditingTargetBindingDP"/> which, when 
        /// applying a <see cref="DataGridTemplateBaseColumn.Binding"/> for 
        /// any class deriving from this one, is used as the binding's target
        /// dependency property.
        /// </summary>
        /// <value>
        /// The overriden property always returns the value of
        /// <see cref="System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty"/>.
        /// </value>
        /// <seealso cref="RegularTargetBindingDP"/>
        /// <seealso cref="BindingTargetNameForEditing"/>
        protected internal override DependencyProperty EditingTargetBindingDP
        {
            get
            {
                return System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty;
            }
        }

        /// <summary>
        /// Called after binding a column for the regular mode.
        /// Overriden for binding the <see cref="UIElement.Visibility"/> of the
        /// cell's regular template to the checkbox column's 
        /// <see cref="DataGridTemplateBaseColumn.Binding">binding</see> ( the
        /// binding can be assigned a value converter that converts the
        /// checkbox <b>IsChecked</b> value to a value of the 
        /// <see cref="System.Windows.Visibility"/> enumeration ).  
        /// </summary>
        /// <param name="templateRoot">
        /// Root visual element of the column's template.
        /// </param>
        /// <param name="dataItem">The cell's data item.</param>
        /// <param name="cell">The cell that holds the column.</param>
        protected internal override void OnApplyRegularBinding( 
                                            FrameworkElement templateRoot,
                                            object dataItem,
                                            DataGridCell cell )
        {
            // Bind the Visibility property of the regular template.
            // Take the column binding and mediate its validation rules or
            // value converter by the boolean-to-visibility converter used
            // internally. Since the initial value of the checkbox IsChecked
            // property is bound to the same binding expression, different
            // values that the converter returns for it and for the 
            // IsChecked property should not interfere.

            var regularBinding = BindingUtils.CloneBinding( Binding );
            // The cloned binding is changed, not Binding itself, so the editing CheckBox's
            // IsChecked binding keeps its original converter.
            IBindingAdapter regularBindingAdapter =
                            BindingUtils.GetBindingAdapter( regularBinding );
            
            // The existing converter is wrapped, not replaced; any user converter runs first, and
            // its boolean result becomes a Visibility.
            regularBindingAdapter.Converter =
                DecorateWithBooleanToVisibilityConverter(
                    regularBindingAdapter.Converter );

            // The regular template is bound here by hand because BindRegularAutomatically returns
            // false; dropping this call leaves the display cell unbound.
            ApplyBinding( regularBinding,
                          templateRoot,
                          UIElement.VisibilityProperty,
                          UpdateSourceTrigger.Explicit,
                          false );

            // Add a handler of the non-edit key presses: the editing 
            // must be invoked by pressing space.
            
            cell.PreviewKeyDown += OnNotEditKeyDown;
        }

        /// <summary>
        /// Called after binding a column for the 
        /// <see cref="DataAndColumnGenerator.EditingMode">editing mode</see>.
        /// Overridden to avoid binding the regular template and its
        /// <see cref="UIElement.Visibility"/> property.
        /// </summary>
        /// <param name="templateRoot">
        /// Root visual element of the column's template.
        /// </param>
        /// <param name="dataItem">The cell's data item.</param>
        /// <param name="cell">The cell that holds the column.</param>
        protected internal override void OnApplyEditingBinding( 
                                            FrameworkElement templateRoot,
                                            object dataItem,
                                            DataGridCell cell )
        {
            base.OnApplyEditingBinding( templateRoot, dataItem, cell );
        }

        /// <summary>
        /// Returns <b>false</b> but applies a binding the same 
        /// way as <see cref="DataGridTemplateBaseColumn.BindRegularAutomatically"/>.
        /// </summary>
        /// <remarks>
        /// The property is overridden so that the column's binding 
        /// may be mediated by a boolean to visibility converter;
        /// no need in manual rebinding of the regular cells content is
        /// necessary since the binding's target is not editable: it never
        /// makes sense to rebind the regular cell content after editing.
        /// <para>
        /// The <see cref="OnApplyRegularBinding"/> method applies a copy
        /// of the column's binding mediated by a value converter.
        /// </para>
        /// </remarks>
        protected internal override bool BindRegularAutomatically
        {
            // False keeps the base from binding the regular template with the plain, unconverted
            // binding, which would put a bool into Visibility.
            get { return false; }
        }

        /// <summary>
        /// Returns "chk".
        /// </summary>
        /// <seealso cref="BindingTargetNameForEditing"/>
        protected internal override string BindingTargetName
        {
            get { return "chk"; }
        }

        /// <summary>
        /// Yields "SimpleCheckBoxCellTemplate".
        /// </summary>
        /// <seealso cref="DataGridTemplateBaseColumn.CellTemplateName"/>
        protected internal override string CellTemplateName
        {
            get { return "SimpleCheckBoxCellTemplate"; }
        }

        /// <summary>
        /// Yields "SimpleCheckBoxEditingCellTemplate".
        /// </summary>
        /// <seealso cref="DataGridTemplateBaseColumn.CellEditingTemplateName"/>
        protected internal override string CellEditingTemplateName
        {
            get { return "SimpleCheckBoxEditingCellTemplate"; }
        }

        /// <summary>
        /// Overrides the base class implementation by invoking the
        /// <see cref="ChangeCheckedOnInput"/> method for the checkbox
        /// <see cref="DataGridTemplateBaseColumn.GetContainedElementFromCell">contained</see>
        /// in the cell that raised the event.
        /// </summary>
        /// <param name="sender">The visual element raised the event.</param>
        /// <param name="e">The event data.</param>
        /// <seealso cref="DataGridTemplateBaseColumn.OnCellInput"/>
        protected internal override void OnCellInput( object sender,
                                                      InputEventArgs e )
        {
            // A null sender or a cell without a CheckBox yields null, and ChangeCheckedOnInput
            // then does nothing.
            var checkBox = GetContainedElementFromCell( sender as DataGridCell )
                            as System.Windows.Controls.CheckBox;

            ChangeCheckedOnInput( checkBox, e );
        }

        /// <summary>
        /// Focuses the checkbox, transfers values of the 
        /// <see cref="IsReadonlyCheckboxProperty"/> and 
        /// <see cref="DataGridTemplateBaseColumn.IsEnabledProperty"/>
        /// properties to the respective properties of the checkbox and
        /// invokes the method <see cref="ChangeCheckedOnInput"/> for the 
        /// checkbox. The method invokes only for checkboxes.
        /// </summary>
        /// <param name="fe">Visual element to be to be prepared for editing.
        /// </param>
        /// <param name="e">The event data that describe the preparation.
        /// </param>
        protected internal override void PrepareCellForEdit( FrameworkElement fe,
                                                             InputEventArgs e )
        {
            var checkBox = fe as System.Windows.Controls.CheckBox;

            if ( checkBox == null )
            {
                return;
            }

            // Focus is set before the toggle, so the next space press reaches the CheckBox.
            checkBox.Focus();
            // The column's IsReadOnly goes into the attached flag, not into a CheckBox property,
            // so ChangeCheckedOnInput can refuse toggles while the box still looks normal.
            TransferValue( IsReadOnlyProperty,
                           IsReadonlyCheckboxProperty,
                           checkBox,
                           false );

            TransferValue( IsEnabledProperty,
                           System.Windows.Controls.CheckBox.IsEnabledProperty,
                           checkBox,
                           false );

            // Toggling here means the click or space press that started editing also flips the
            // state, with no second input needed.
            ChangeCheckedOnInput( checkBox, e );
        }

        /// <summary>
        /// Handles the non-edit key presses in the cell: the
        /// <see cref="Key.Space"/> key down press invokes the
        /// switch edit mode for the cell.
        /// </summary>
        /// <param name="sender">The visual element raised the event;
        /// this expected to be the events' 
        /// <see cref="System.Windows.Controls.DataGrid.PreviewKeyDownEvent"/>
        /// cell subscriber, that is a <see cref="DataGridCell"/> object.
        /// </param>
        /// <param name="e">Event data for the key event.</param>
        private void OnNotEditKeyDown( object sender,
                                       KeyEventArgs e )
        {
            // Only a space press while the key is down starts editing; other keys keep the grid's
            // default handling.
            if ( e.KeyStates.HasFlag( KeyStates.Down ) &&
                 e.Key == Key.Space )
            {
                DataGridOwner.BeginEdit( e );
            }
        }

        /// <summary>
        /// Causes a change of the checkbox state, either by 
        /// <see cref="MouseButton"/>.<see cref="MouseButtonState.Pressed"/>
        /// input if the column is not <see cref="DataGridColumn.IsReadOnly"/>
        /// or for the state but the <see cref="DataGridTemplateBaseColumn.IsEnabled"/> property is <b>false</b>
        /// or by a <see cref="Key.Space"/> key down press in the input
        /// event data. If possible, the input event data are set to handled.
        /// </summary>
        /// <param name="checkBox">The checkbox to change state for.</param>
        /// <param name="e">The input event data. The mouse click position
        /// is considered to be in the different coordinates than a screen
        /// coordinate origin would be. The mouse event data are ignored if
        /// the position is not over the checkbox.</param>
        private void ChangeCheckedOnInput( System.Windows.Controls.CheckBox checkBox,
                                           InputEventArgs e )
        {
            if ( checkBox == null )
            {
                return;
            }

            // Checked first, so a read-only column neither toggles nor marks the event handled.
            if ( GetIsReadonlyCheckbox( checkBox ) )
            {
                return; // Fail silently.
            }

            if ( !checkBox.IsEnabled )
            {
                return;
            }

            // A null (indeterminate) state counts as false, so the first toggle sets it to true.
            var oldCheck = checkBox.IsChecked.GetValueOrDefault();
            var mouseIsDown = false;
            var mouseOverCheckBox = false;
            var keyIsDown = false;
            var keyEventArgs = e as KeyEventArgs;

            if ( keyEventArgs != null )
            {
                keyIsDown = 
                    keyEventArgs.KeyStates.HasFlag( KeyStates.Down ) &&
                    keyEventArgs.Key == Key.Space;
            }
            else
            {
                // The left button is read from the current mouse state, not from the event data,
                // so non-key input of any kind counts as a click while the button is held.
                mouseIsDown = Mouse.LeftButton == MouseButtonState.Pressed;
                var mousePosition = Mouse.GetPosition( checkBox );
                // Strict comparisons leave out the edges; a point exactly at zero, such as a
                // missing position, never toggles.
                mouseOverCheckBox = 
                    mousePosition.X < checkBox.ActualWidth &&
                    mousePosition.X > 0 &&
                    mousePosition.Y < checkBox.ActualHeight &&
                    mousePosition.Y > 0;
            }

            // A key event never sets the mouse flags, so a space press toggles regardless of where
            // the pointer is.
            if ( mouseIsDown && mouseOverCheckBox ||
                 keyIsDown )
            {
                checkBox.IsChecked = !oldCheck;

                // Handled is set only when the state actually changed, so ignored input keeps
                // moving through the grid.
                if ( e != null )
                {
                    e.Handled = true;
                }
            }
        }
    }
}
