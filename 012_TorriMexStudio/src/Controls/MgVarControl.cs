/*
 * WPF control that holds an MgVar value together with the task that can create such values, and
 * exposes the value's literal text for editing. Reading Literal goes through Value. Writing it
 * asks the task for a new MgVar built from the text and stores that as Value. Any change of Value,
 * through either path, raises a Literal notification so bound text refreshes.
 */
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using TorriMex.Studio.Program;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Controls
{
    public class MgVarControl : CustomBaseControl
    {
        public static readonly DependencyProperty ValueProperty;
        public static readonly DependencyProperty TaskProperty;                  

        static MgVarControl()
        {
            ValueProperty =
                DependencyProperty.Register("Value", typeof(MgVar), typeof(MgVarControl),
                    new UIPropertyMetadata(null, OnValueChanged));

            TaskProperty =
                DependencyProperty.Register("Task", typeof(Task), typeof(MgVarControl),
                    new UIPropertyMetadata(null));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(MgVarControl), new FrameworkPropertyMetadata(typeof(MgVarControl)));
        }

        public string Literal
        {
            get
            {
                if (Value == null)
                {
                    return string.Empty;
                }

                return Value.Literal;
            }

            set
            {
                // Regeneration is skipped when the text is unchanged. With Literal "A", assigning
                // "A" leaves Value as it is, while assigning "B" replaces Value and, through
                // OnValueChanged, raises a Literal notification. Value and Task must both be set
                // before Literal is assigned.
                if (Value.Literal != value)
                {
                    Value = Task.GenerateMgVarFromLiteral(value);
                }
            }
        }

        public MgVar Value
        {
            get { return (MgVar)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public Task Task
        {
            get { return (Task)GetValue(TaskProperty); }
            set { SetValue(TaskProperty, value); }
        }

        private static void OnValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var control = obj as MgVarControl;
            if (control != null)
            {
                control.OnPropertyChanged("Literal");
            }
        }

        /// <summary>
        /// Returns the main property in the control. The property will be the one that the user will mark as editable.
        /// This method must be implemented by the inheriting control.
        /// </summary>
        /// <returns></returns>
        public override DependencyProperty GetEditableProperty()
        {
            return ValueProperty; 
        }
    }
}
