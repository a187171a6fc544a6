/*
 * A data grid template column whose cells are toggle buttons drawn from the
 * FontStyleColumnDataTemplate resource, with the same template used for display and for editing.
 * Both binding targets point at a dummy attached property. A mouse click that starts editing is
 * turned directly into a flip of the toggle button under the pointer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.Forms.Dialog.Font
{
    public class ToggleButtonsColumn : DataGridTemplateBaseColumn
    {
        protected override DataTemplate ChooseCellTemplate(bool isEditing)
        {
            // This runs on every template request, whether for display or editing.
            DataGridOwner.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new System.Uri("pack://application:,,,/TorriMex.Studio;component/Forms/Dialog/Font/FontColumnsTemplates.xaml") });
            return base.ChooseCellTemplate(isEditing);
        }

        protected override string CellEditingTemplateName
        {
            get { return "FontStyleColumnDataTemplate"; }
        }

        protected override string CellTemplateName
        {
            get { return "FontStyleColumnDataTemplate"; }
        }

        /// A required workaround, because it cannot be null
        public static readonly DependencyProperty DummyPropProperty =
                    DependencyProperty.RegisterAttached(
                    "DummyProp", typeof(int), typeof(ToggleButtonsColumn),
                    new UIPropertyMetadata(0));
        /// <summary>
        /// The editing and display targets both return the dummy property, so the base always
        /// receives a non-null target.
        /// </summary>
        protected override DependencyProperty EditingTargetBindingDP
        {
            get { return DummyPropProperty; }
        }

        protected override DependencyProperty RegularTargetBindingDP
        {
            get { return DummyPropProperty; }
        }

        /// When entering edit mode, directly respond to the single mouse-left
        /// click by toggling the boolean value, which in turn will commit
        /// this new value. If missed this will not enable mouse binding.
        protected override void PrepareCellForEdit(FrameworkElement fe, System.Windows.Input.InputEventArgs e)
        {
            List<ToggleButton> toggleButtons = fe.FindChildren<ToggleButton>().ToList();

            // Edits started from the keyboard, and templates without toggle buttons, pass through
            // untouched.
            if (e != null && toggleButtons.Count > 0)
            {
                MouseEventArgs args = e as MouseEventArgs;
                if (args != null)
                {
                    foreach (ToggleButton toggleButton in toggleButtons)
                    {
                        // Buttons are hit-tested in the order they were found, and only the first
                        // one under the pointer is flipped.
                        if (VisualTreeHelper.HitTest(toggleButton, args.GetPosition(toggleButton)) != null)
                        {
                            // IsChecked is nullable and negating null gives null, so a three-state
                            // button in the indeterminate state does not change here.
                            toggleButton.IsChecked = !toggleButton.IsChecked;
                            return;
                        }
                    }
                }
            }
        }
    }
}
