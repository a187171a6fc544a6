using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
namespace Torrimex.iBolt.Common.AttachedBehavior
{
    public class ComboBoxTabBehavior
    {
        /// <summary>
        /// Attached property for enabling exiting when tab from combobox was pressed
        /// </summary>
        public static readonly DependencyProperty ExitWhenTabbingProperty =
            DependencyProperty.RegisterAttached("ExitWhenTabbing",
                                                typeof(Boolean),
                                                typeof(ComboBoxTabBehavior),
                                                new PropertyMetadata(false, OnExitWhenTabbingChanged
                                                                    ));
        /// <summary>
        /// This method sets the property value
        /// </summary>
        /// <param name="obj">Combobox</param>
        /// <param name="value">Value to set</param>
        public static void SetExitWhenTabbing(DependencyObject obj, Boolean value)
        {
            obj.SetValue(ExitWhenTabbingProperty, value);
        }

        /// <summary>
        /// This method gets the property value
        /// </summary>
        /// <param name="obj">Combobox</param>
        /// <returns>Value of property</returns>
        public static Boolean GetExitWhenTabbing(DependencyObject obj)
        {
            return (Boolean)obj.GetValue(ExitWhenTabbingProperty);
        }

        /// <summary>
        /// This methods is called when the property value was changed
        /// </summary>
        /// <param name="sender">Combobox</param>
        /// <param name="e">Arguments</param>
        private static void OnExitWhenTabbingChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox == null)
            {
                return;
            }
            // Always unhook first so setting the value to true twice never adds a second handler,
            // and setting it to false leaves none.
            comboBox.KeyDown -= new KeyEventHandler(comboBox_KeyDown);


            if (GetExitWhenTabbing(comboBox))
            {
                comboBox.KeyDown += new KeyEventHandler(comboBox_KeyDown);
            }

        }

        /// <summary>
        /// This methods closes the dropdown if tab was pressed and moves the focus to next element
        /// </summary>
        /// <param name="sender">Combobox</param>
        /// <param name="e">Arguments</param>
        private static void comboBox_KeyDown(object sender, KeyEventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox == null)
            {
                return;
            }
            // Only acts while the list is open; a closed combo box leaves Tab to normal focus
            // navigation.
            if (e.Key == Key.Tab && comboBox.IsDropDownOpen)
            {
                var tRequest = new TraversalRequest(FocusNavigationDirection.Next);
                var keyboardFocus = sender as UIElement;
                if (keyboardFocus != null)
                {
                    // Focus moves at ContextIdle so the combo box finishes its own key handling
                    // first, which closes the list before focus leaves it.
                    Dispatcher.CurrentDispatcher.Invoke(new Action(() => keyboardFocus.MoveFocus(tRequest)), DispatcherPriority.ContextIdle);
                }
            }
        }
    }
}
