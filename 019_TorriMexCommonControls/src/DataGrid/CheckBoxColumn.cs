/*
 * Defines a data grid column whose cells hold a check box. The read-only template binds its root's
 * Visibility through a boolean-to-visibility converter. The editing template binds the check box's
 * IsChecked and pushes each change to the source at once. Pressing space on a cell that is not
 * being edited asks the owning grid to begin editing. When editing is prepared, or when the cell
 * reports input, the same click or key is checked against the check box and may flip it.
 */
namespace TorriMex.Common.Controls.DataGrid
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;

    public class CheckBoxColumn : DataGridTemplateBaseColumn
    {
        /// <summary>
        /// PropertyChanged writes each toggle made in edit mode to the source as soon as IsChecked
        /// changes.
        /// </summary>
        protected internal override UpdateSourceTrigger EditUpdateSourceTrigger
        {
            get { return UpdateSourceTrigger.PropertyChanged; }
        }

        /// <summary>
        /// The read-only template binds Visibility rather than a checked state, which matches the
        /// converter applied in OnApplyRegularBinding.
        /// </summary>
        protected internal override DependencyProperty RegularTargetBindingDP
        {
            get { return UIElement.VisibilityProperty; }
        }

        protected internal override DependencyProperty EditingTargetBindingDP
        {
            get { return ToggleButton.IsCheckedProperty; }
        }

        /// <summary>
        /// Explicit update means the read-only display writes back only when UpdateSource is
        /// called; true shows the root and false collapses it. The PreviewKeyDown hook on the cell
        /// lets a space press start editing.
        /// </summary>
        protected internal override void OnApplyRegularBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            var booleanToVisibilityConverter = new BooleanToVisibilityConverter();
            this.ApplyBinding(templateRoot, UIElement.VisibilityProperty, UpdateSourceTrigger.Explicit, booleanToVisibilityConverter);
            cell.PreviewKeyDown += this.OnNotEditKeyDown;
        }

        protected internal override bool BindRegularAutomatically
        {
            get { return false; }
        }

        protected internal override string BindingTargetName
        {
            get { return "chk"; }
        }

        protected internal override string CellTemplateName
        {
            get { return "SimpleCheckBoxCellTemplate"; }
        }

        protected internal override string CellEditingTemplateName
        {
            get { return "SimpleCheckBoxEditingCellTemplate"; }
        }

        /// <summary>
        /// Looks up the check box inside the sending cell; if no CheckBox comes back,
        /// ChangeCheckedOnInput returns without changing anything.
        /// </summary>
        protected internal override void OnCellInput(object sender, InputEventArgs e)
        {
            var checkBox = this.GetContainedElementFromCell(sender as DataGridCell) as CheckBox;
            this.ChangeCheckedOnInput(checkBox, e);
        }

        /// <summary>
        /// Focus moves to the editing check box first, then the input that started editing is
        /// tested for a toggle; an element that is not a CheckBox is ignored.
        /// </summary>
        protected internal override void PrepareCellForEdit(FrameworkElement fe, InputEventArgs e)
        {
            var checkBox = fe as CheckBox;
            if (checkBox == null)
            {
                return;
            }

            checkBox.Focus();
            this.ChangeCheckedOnInput(checkBox, e);
        }
        /// <summary>
        /// Only a space key-down hands the key event to the grid's BeginEdit; other keys are left
        /// alone and not marked handled.
        /// </summary>
        private void OnNotEditKeyDown(object sender, KeyEventArgs e)
        {
            bool userPressedSpace = (e.KeyStates.HasFlag(KeyStates.Down) && e.Key == Key.Space);
            if (userPressedSpace)
            {
                this.DataGridOwner.BeginEdit(e);
            }
        }
        /// <summary>
        /// Flips IsChecked only for a left-button press inside the check box, or for a space
        /// key-down. Any other input, or a null box or null args, changes nothing. A null IsChecked
        /// counts as false, so it becomes true. Marking the event handled keeps later handlers from
        /// acting on the same input.
        /// </summary>
        private void ChangeCheckedOnInput(CheckBox checkBox, InputEventArgs e)
        {

            if (checkBox == null || e == null)
            {
                return;
            }
            var checkBoxChecked = checkBox.IsChecked.GetValueOrDefault();

            bool userClicked = false;
            bool checkBoxMouseOver = false;
            bool userPressedSpace = false;

            var mouse = e as MouseButtonEventArgs;
            if (mouse != null)
            {
                userClicked = mouse.ChangedButton == MouseButton.Left && mouse.ButtonState == MouseButtonState.Pressed;

                // The position is relative to the check box, so inside means 0 < X < ActualWidth
                // and 0 < Y < ActualHeight. For a 16×16 box, (8, 8) counts, while (0, 8) and (16,
                // 8) do not.
                Point mousePosition = Mouse.GetPosition(checkBox);
                checkBoxMouseOver = mousePosition.X < checkBox.ActualWidth
                                    && mousePosition.X > 0
                                    && mousePosition.Y < checkBox.ActualHeight
                                    && mousePosition.Y > 0;
            }
            else
            {
                var keyEventArgs = e as KeyEventArgs;

                if (keyEventArgs != null)
                {
                    userPressedSpace = keyEventArgs.KeyStates.HasFlag(KeyStates.Down) && keyEventArgs.Key == Key.Space;
                }

            }
            if (!((userClicked && checkBoxMouseOver) || userPressedSpace))
            {
                return;
            }
            checkBox.IsChecked = !checkBoxChecked;
            e.Handled = true;
        }
    }
}
