/*
 * WPF control for choosing a true/false expression value. It has a shared list of boolean choices,
 * a string Value, and two attached properties, a default true/false flag and the owning task, that
 * other code can set on it. When the control initializes with Value already bound, it replaces
 * that binding with a two-way one that targets the .Value member of the original path. A routed
 * SelectionChanged handler catches picks made in any ComboBox inside the control and pushes the
 * ComboBox text to its source once the selection has settled.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Threading;
using com.torrimex.util;
using TorriMex.Common;
using TorriMex.Studio.Program;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Controls
{
    public class TrueFalseExpressionControl : CustomBaseControl
    {
        public static readonly DependencyProperty ValueProperty;
        public static readonly DependencyProperty BooleanValuesListProperty;
        public static readonly DependencyProperty DefaultTrueFalseValueProperty;
        public static readonly DependencyProperty TaskValueProperty;

        /// <summary>
        /// Computed once in the static constructor and shared by every instance.
        /// </summary>
        public static IEnumerable BooleanValues { get; private set; }

        static TrueFalseExpressionControl()
        {
            ValueProperty =
                DependencyProperty.Register("Value", typeof(string), typeof(TrueFalseExpressionControl),
                    new UIPropertyMetadata("", OnValueChanged));

            BooleanValuesListProperty =
                DependencyProperty.Register("BooleanValuesList", typeof(IEnumerable), typeof(TrueFalseExpressionControl),
                    new UIPropertyMetadata(null));

            // Registered as attached so it can be set on any DependencyObject. OnInitialized reads
            // it from this control when it builds the replacement binding.
            DefaultTrueFalseValueProperty =
                DependencyProperty.RegisterAttached("DefaultTrueFalseValue", typeof (bool), typeof (TrueFalseExpressionControl),
                    new UIPropertyMetadata(false));

            // Also attached. MgDataGridTrueFalseExpressionColumn sets it on the editor it creates.
            TaskValueProperty =
                DependencyProperty.RegisterAttached("TaskValue", typeof (Task), typeof (TrueFalseExpressionControl),
                    new UIPropertyMetadata(null));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(TrueFalseExpressionControl), new FrameworkPropertyMetadata(typeof(TrueFalseExpressionControl)));
            
            BooleanValues = ChoiceFactory.GetChoiceOptions(typeof(TrueFalseValues), false);            
        }

        public TrueFalseExpressionControl()
        {
  		    // Registered as a routed handler, so selection changes bubbling up from nested
  		    // selectors reach it.
  		    AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler(ComboBoxSelectionChangedEvent)); 
        }

        /// <summary>
        ///  After a selection of a combobox item in this control we'll call an update of its binding
        /// </summary>
        private void ComboBoxSelectionChangedEvent(object sender, SelectionChangedEventArgs e) 
		{
            if (e.OriginalSource is ComboBox)
            {
                var cb = (ComboBox)e.OriginalSource;
                // An open drop-down is required, so selection changes made while the list is
                // closed, such as ones set by a binding, are not pushed back.
                if (e.AddedItems.Count > 0 && cb.IsDropDownOpen)
                {
                    // Deferred at Render priority so the update runs after the selection change
                    // has been processed and the ComboBox Text holds the new item.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        cb.GetBindingExpression(ComboBox.TextProperty).UpdateSource();
                    }), DispatcherPriority.Render);
                }
            }
		}

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // If the Value property is already bound then create the expression format binding.
            if (BindingOperations.IsDataBound(this, ValueProperty))
            {
                var binding = BindingOperations.GetBinding(this, ValueProperty);
                if (binding != null)
                {
                    // Example: a binding with path "Condition" is replaced by one with path
                    // "Condition.Value". Only the path is carried over, so the new binding
                    // resolves against the DataContext rather than any source the original named.
                    var expressionBinding = CreateTrueFalseExpressionBinding(
                        binding.Path.Path,
                        GetDefaultTrueFalseValue(this),
                        DisplayTextType.ValueFromMagicWithoutApostrophes);

                    SetBinding(ValueProperty, expressionBinding);
                }
            }
        }

        public String Value
        {
            get { return (String)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected static void OnValueChanged(DependencyObject target, DependencyPropertyChangedEventArgs eventArgs)
        {                        
        }

        public IEnumerable BooleanValuesList
        {
            get { return (IEnumerable) GetValue(BooleanValuesListProperty); }
            set { SetValue(BooleanValuesListProperty, value); }
        }

        public static bool GetDefaultTrueFalseValue(DependencyObject obj)
        {
            return (bool) obj.GetValue(DefaultTrueFalseValueProperty);
        }

        public static void SetDefaultTrueFalseValue(DependencyObject obj, bool value)
        {
            obj.SetValue(DefaultTrueFalseValueProperty, value);
        }

        public static Task GetTaskValue(DependencyObject obj)
        {
            return (Task)obj.GetValue(TaskValueProperty);
        }

        public static void SetTaskValue(DependencyObject obj, Task value)
        {
            obj.SetValue(TaskValueProperty, value);
        }

        public static Binding CreateTrueFalseExpressionBinding(string bindingPath, bool defaultTrueFalseValue, DisplayTextType displayTextType)
        {            
            // The binding pushes to the source on every change rather than on focus loss, and
            // displayTextType is handed over as the converter parameter.
            return new Binding(bindingPath + ".Value")
            {
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,                
                ConverterParameter = displayTextType,
                Mode = BindingMode.TwoWay
            };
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
