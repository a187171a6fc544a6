using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Torrimex.iBolt.Common;
using Torrimex.iBolt.Common.Logger;

namespace Torrimex.iBolt.Common.Utilities
{
    /// <summary>
    /// Moves focus to the first text box under a screen, waiting for it to load if needed.
    /// </summary>
    public class UIFocusHelper
    {
        public static void TryFocusingFirstTextBox(DependencyObject parentElement, bool overrideFocus)
        {
            var favName = Utils.FindChildOrContent<TextBox>(parentElement);

            if (favName != null)
            {
                // Focusing an element that is not yet loaded may have no effect, so the attempt is
                // deferred to its Loaded event.
                if (favName.IsLoaded)
                    TryFocusElement(favName.Parent, favName, overrideFocus);
                else
                    favName.Loaded += textBox_Loaded;
            }
        }

        private static void textBox_Loaded(object sender, RoutedEventArgs e)
        {
            var element = sender as TextBox;
            // A deferred attempt never overrides focus that was set while the box was loading.
            TryFocusElement(element.Parent, element, false);
        }

        public static void TryFocusElement(DependencyObject parentElement, FrameworkElement element, bool overrideFocus)
        {
            if (element == null)
                return;
            try
            {
                var focusedElement = FocusManager.GetFocusedElement(parentElement);
                // Without overrideFocus, focus is only taken when the parent scope has no focused
                // element.
                if (overrideFocus || focusedElement == null)
                    element.Focus();
            }
            catch (Exception e)
            {
                // Focus failures are logged and swallowed so a screen still opens.
                iBLog.AddToLogger(e, string.Format("could not focus this element {0}", element.Name));
            }
        }
    }
}
