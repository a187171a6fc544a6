using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    /// <summary>
    /// Base class for various types of columns holding a text: currently only <see cref="TextColumn"/>. 
    /// </summary>
    public abstract class BaseTextColumn : DataGridTemplateBaseColumn
    {
        /// <summary>
        /// Collection of gestures of navigating the caret in the textbox 
        /// within its text. Providing this collection for any of the
        /// <see cref="DataGridColumn.CellStyle"/>, 
        /// <see cref="DataGridColumn.CellEditingStyle"/> property of the 
        /// column having this class as its prototype or for the column's
        /// container <see cref="System.Windows.Controls.DataGrid.CellStyle"/>
        /// will have makes the datagrid's behavior null;
        /// so the gestures will be handled by the textboxes rather than the 
        /// datagrid. This recommended to apply always in datagrid columns that 
        /// have some textbox in their cells' templates.
        /// </summary>
        public static readonly InputGestureCollection HorizontalNavigationGestures =
            new InputGestureCollection { 
                new KeyGesture(Key.Left), 
                new KeyGesture(Key.Left, ModifierKeys.Control), 
                new KeyGesture(Key.Left, ModifierKeys.Control | ModifierKeys.Shift), 
                new KeyGesture(Key.Left, ModifierKeys.Shift), 
                new KeyGesture(Key.Right),
                new KeyGesture(Key.Right, ModifierKeys.Control),
                new KeyGesture(Key.Right, ModifierKeys.Control | ModifierKeys.Shift),
                new KeyGesture(Key.Right, ModifierKeys.Shift),
                new KeyGesture(Key.Home),
                new KeyGesture(Key.Home, ModifierKeys.Shift),
                new KeyGesture(Key.End),
                new KeyGesture(Key.End, ModifierKeys.Shift)
            };

        /// <summary>
        /// Address of the <see cref="FlowDirection"/> dependency property.
        /// </summary>
        /// <see cref="FlowDirection"/>
        /// <seealso cref="FrameworkElement.FlowDirection"/>
        public static readonly DependencyProperty FlowDirectionProperty =
            FrameworkElement.FlowDirectionProperty.
            AddOwner( typeof( BaseTextColumn ) );

        /// <summary>
        /// Address of the <see cref="TextAlignmentProperty"/> dependency 
        /// property.
        /// </summary>
        /// <see cref="TextAlignment"/>
        /// <seealso cref="System.Windows.Controls.TextBlock.TextAlignment"/>
        /// <seealso cref="TextAlignmentProperty"/>
        public static readonly DependencyProperty TextAlignmentProperty =
            System.Windows.Controls.TextBlock.TextAlignmentProperty.
            AddOwner( typeof( BaseTextColumn ) );

        /// <summary>
        /// Address of the <see cref="MaxLength"/> dependency property.
        /// </summary>
        /// <see cref="MaxLength"/>
        /// <seealso cref="System.Windows.Controls.TextBox.MaxLength"/>
        /// <seealso cref="MaxLengthProperty"/>
        public static readonly DependencyProperty MaxLengthProperty =
                    DependencyProperty.Register( "MaxLength",
                                                 typeof( int ),
                                                 typeof( BaseTextColumn ),
                                                 new UIPropertyMetadata( 0 ) );

        /// <summary>
        /// MaxLength of the string the column disallows to be entered by
        /// user. Default is <b>zero</b>; this value, as well as negative 
        /// values, disables any restriction over the string length.
        /// </summary>
        public int MaxLength
        {
            get { return ( int ) GetValue( MaxLengthProperty ); }
            set { SetValue( MaxLengthProperty, value ); }
        }

        /// <summary>
        /// Specifies how the text is progressed in the column's cells.
        /// </summary>
        /// <see cref="FrameworkElement.FlowDirection"/>
        public FlowDirection FlowDirection
        {
            get { return (FlowDirection)GetValue(FlowDirectionProperty); }
            set { SetValue(FlowDirectionProperty, value); }
        }

        /// <summary>
        /// Specifies how the text is adjusted in the column's cells.
        /// </summary>
        /// <see cref="TextBlock.TextAlignment"/>
        public TextAlignment TextAlignment            
        {
            get { return ( TextAlignment ) GetValue(TextAlignmentProperty); }
            set { SetValue(TextAlignmentProperty, value); }
        }

        /// <summary>
        /// <a name="PerformSelectAll"/>
        /// A handler that invokes a select-all function for its textboxes which 
        /// do not get full-selected by default.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void TextColumn_MouseDoubleClick( object sender,
                                                         MouseButtonEventArgs e )
        {
            ( ( System.Windows.Controls.Primitives.TextBoxBase ) sender ).SelectAll();
        }

        /// <summary>
        /// Returns the <see cref="RegularTargetBindingDP"/> which, when 
        /// applying a <see cref="DataGridTemplateBaseColumn.Binding"/> for 
        /// any class deriving from this one, is used as the binding's target
        /// dependency property.
        /// </summary>
        /// <value>
        /// The overridden property always returns the value of
        /// <see cref="System.Windows.Controls.TextBlock.TextProperty"/>.
        /// </value>
        /// <seealso cref="EditingTargetBindingDP"/>
        /// <seealso cref="BindingTargetName"/>
        protected internal override DependencyProperty RegularTargetBindingDP
        {
            get
            {
                return System.Windows.Controls.TextBlock.TextProperty;
            }
        }

        /// <summary>
        /// Returns the <see cref="EditingTargetBindingDP"/> which, when 
        /// applying a <see cref="DataGridTemplateBaseColumn.Binding"/> for 
        /// any class deriving from this one, is used as the binding's target
        /// dependency property.
        /// </summary>
        /// <value>
        /// The overridden property always returns the value of
        /// <see cref="System.Windows.Controls.TextBox.TextProperty"/>.
        /// </value>
        /// <seealso cref="RegularTargetBindingDP"/>
        /// <seealso cref="BindingTargetNameForEditing"/>
        protected internal override DependencyProperty EditingTargetBindingDP
        {
            get
            {
                return System.Windows.Controls.TextBox.TextProperty;
            }
        }

        // This class may keeps an abstract edit binding, therefore in the 
        // following several overriding methods are defined (for not being 
        // marked as abstract).

        /// <summary>
        /// Returns the value of <see cref="UpdateSourceTrigger.Explicit"/>.
        /// </summary>
        /// <remarks>
        /// An edit binding for a textbox allows for <i>explicit</i> 
        /// value transfers from the target property (which is the textbox's
        /// <see cref="BindingTargetNameForEditing">
        /// text dependency property</see>) to the binding source; the
        /// saving of the text entered by user is performed explicitly by 
        /// invoking the edit binding's 
        /// <see cref="BindingExpression.UpdateSource"/> method
        /// in <see cref="DataGrid.CommitEdit(System.Windows.Controls.DataGridEditingUnit,bool)"/>.
        /// </remarks>
        /// <seealso cref="BindingTargetNameForEditing"/>
        protected internal override UpdateSourceTrigger EditUpdateSourceTrigger
        {
            get { return UpdateSourceTrigger.Explicit; }
        }

        /// <summary>
        /// Called after binding a column for the 
        /// <see cref="DataAndColumnGenerator.EditingMode">editing mode</see>.
        /// Overriden for invoking the <see cref="ApplyExtendedProperties"/>
        /// method.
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
            // Bind additional properties of the :base text box template 
            // to the column's respective properties.

            var txt = templateRoot as System.Windows.Controls.TextBox;

            // Only a TextBox root gets the double-click handler and the forwarded column settings;
            // any other root only gets the navigation gestures below.
            if ( txt != null )
            {
                // Providing MouseDoubleClick... the Main aim is for TimeColumns
                // to select it's all text

                txt.MouseDoubleClick += TextColumn_MouseDoubleClick;
                
                // Runs after the double-click handler is attached; a derived class overriding
                // ApplyExtendedProperties can forward more settings without repeating the
                // subscription.
                ApplyExtendedProperties( txt );
            }

            // The gesture list is attached even when the root is not a TextBox, so arrow, Home and
            // End keys in any editing template reach the cell element instead of moving the grid's
            // current cell.
            DataGrid.SetGesturesHandledByCellElement( templateRoot,
                                                      HorizontalNavigationGestures );
        }

        /// <summary>
        /// Called after binding a column for the regular mode.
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
            // The base call comes first so the column's regular binding is in place before the
            // TextBlock-specific values are transferred onto it.
            base.OnApplyRegularBinding( templateRoot, dataItem, cell );
            
            var txt = templateRoot as System.Windows.Controls.TextBlock;

            // A regular template whose root is not a TextBlock keeps only what the base call
            // applied: no enabled state, direction or alignment is forwarded.
            if ( txt != null )
            {
                // Bind additional properties of the regular template of 
                // the text box to the column's respective properties.

                TransferValue( IsEnabledProperty,
                               System.Windows.Controls.TextBlock.IsEnabledProperty,
                               txt,
                               false );

                // Let the main binding be applied explicitly: this can give
                // the chance to perform custom lettering operations on the
                // source property value that will be performed after the 
                // source value will be saved.

                ApplyBinding( templateRoot,
                                System.Windows.Controls.TextBlock.TextProperty,
                                UpdateSourceTrigger.Explicit );

                // The same dependency property is used as source and target, because
                // FlowDirectionProperty is FrameworkElement's property with this column added as
                // an owner.
                TransferValue( FlowDirectionProperty,
                               FlowDirectionProperty,
                               txt,
                               false );

                // TextAlignmentProperty is TextBlock's property added to this column, so the
                // column value lands directly on the TextBlock with no conversion.
                TransferValue( System.Windows.Controls.TextBlock.TextAlignmentProperty,
                               System.Windows.Controls.TextBlock.TextAlignmentProperty,
                               txt,
                               false );
            }
        }

        /// <summary>
        /// Transfers values of several properties of a column
        /// to a textbox that serves as the column's weak parent
        /// during editing columns.
        /// </summary>
        /// <param name="txt">The textbox to transfer values to.</param>
        protected virtual void ApplyExtendedProperties( System.Windows.Controls.TextBox txt )
        {
            // Bind additional properties of the edit template of the 
            // base text box to the column's respective properties.

            TransferValue( IsReadOnlyProperty,
                           System.Windows.Controls.TextBox.IsReadOnlyProperty,
                           txt,
                           false );

            // Forwarded in the same way as IsReadOnly, so a disabled column also disables the
            // editing TextBox, not just the display TextBlock.
            TransferValue( IsEnabledProperty,
                           System.Windows.Controls.TextBox.IsEnabledProperty,
                           txt,
                           false );

            // The column default of zero is passed through unchanged, and TextBox treats zero as
            // no length limit; this matches the column's own MaxLength rule.
            TransferValue( MaxLengthProperty,
                           System.Windows.Controls.TextBox.MaxLengthProperty,
                           txt,
                           false );

            // Direction and alignment are applied to both the editing TextBox and the display
            // TextBlock, so text does not shift when a cell enters or leaves edit mode.
            TransferValue( FlowDirectionProperty,
                           FlowDirectionProperty,
                           txt,
                           false );


            TransferValue( System.Windows.Controls.TextBlock.TextAlignmentProperty,
                           System.Windows.Controls.TextBlock.TextAlignmentProperty,
                           txt,
                           false );
        }

        /// <summary>
        /// Returns "txt".
        /// </summary>
        /// <seealso cref="BindingTargetNameForEditing"/>
        protected internal override string BindingTargetName
        {
            // The regular and editing templates both name their text element "txt", so one name
            // serves both modes.
            get { return "txt"; }
        }

        /// <summary>
        /// Returns "txt".
        /// </summary>
        /// <seealso cref="BindingTargetName"/>
        protected internal override string BindingTargetNameForEditing
        {
            get { return "txt"; }
        }

        /// <summary>
        /// Yields "SimpleTextCellTemplate".
        /// </summary>
        /// <seealso cref="DataGridTemplateBaseColumn.CellTemplateName"/>
        protected internal override string CellTemplateName
        {
            // The template is looked up by this name, so renaming it here requires renaming the
            // resource as well.
            get { return "SimpleTextCellTemplate"; }
        }

        /// <summary>
        /// Positions the caret in the textbox exactly before the character over 
        /// that the mouse is, or selects all the text if the mouse position
        /// relative to the textbox is at its origin. The method invokes only
        /// for textboxes.
        /// </summary>
        /// <param name="fe">Visual element to be to be prepared for editing.
        /// </param>
        /// <param name="e">Event data that describe the preparation.</param>
        protected internal override void PrepareCellForEdit( FrameworkElement fe,
                                                             InputEventArgs e )
        {
            var txt = fe as System.Windows.Controls.TextBox;
            if ( txt != null )
            {
                // The mouse position is read when editing starts, not taken from the event, so
                // keyboard-started edits also use wherever the pointer currently is relative to
                // the TextBox.
                PlaceCaretOnTextBox( txt, Mouse.GetPosition( txt ) );
            }
       }


        /// <summary>
        /// Positions the caret in the textbox at a character exactly 
        /// before the character over that the mouse click occured.
        /// </summary>
        /// <param name="textBox">The textbox in that to position the caret.</param>
        /// <param name="position">The mouse click position.</param>
        private static void PlaceCaretOnTextBox( System.Windows.Controls.TextBox textBox, 
                                                 Point position )
        {
            // An exact (0,0) position is taken to mean the position was not available, so all text
            // is selected instead of placing the caret at the first character.
            if ( position.X == 0 && position.Y == 0 )
            {
                // This can be called by the handler of double click to the
                // cell's textbox, but there is no way to distinguish whether 
                // the click occured over the textbox or over the cell 
                // containing the textbox with the mouse position provided.
                // Thus assume that the mouse position will not get actual
                // values when the cell element is clicked; the default 
                // behavior of the times column is to bring caret over the
                // textbox, and then perform select-all.
                
                textBox.SelectAll();
                return;
            }
                        
            // Passing false for snapToText returns -1 when the point is not over a character, for
            // example past the end of a short text.
            int ci = textBox.GetCharacterIndexFromPoint( position, false );
            
            // On -1 the caret stays where the TextBox put it, instead of being forced to index
            // zero.
            if ( ci >= 0 )
            {
                textBox.CaretIndex = ci;
            }
        }
    }
}
