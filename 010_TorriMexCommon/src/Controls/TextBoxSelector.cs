/*
 * Makes text boxes select all of their text when they receive keyboard focus, for elements that
 * opt in through the Apply attached property. Setting Apply on a FrameworkElement subscribes a
 * shared GotFocus handler. Because GotFocus bubbles, the handler also sees text boxes nested
 * inside that element and acts on the event's original source.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Utils;
using log4net;
using System.Reflection;
using log4net.Core;
using System.Windows.Threading;

namespace TorriMex.Common.Controls
{
    public class TextBoxSelector
    {
        public static readonly DependencyProperty ApplyProperty =
                DependencyProperty.RegisterAttached("Apply", typeof(bool), typeof(TextBoxSelector), new UIPropertyMetadata(false, OnApplyChanged));

        public static bool GetApply(DependencyObject obj)
        {
            return (bool)obj.GetValue(ApplyProperty);
        }

        public static void SetApply(DependencyObject obj, bool value)
        {
            obj.SetValue(ApplyProperty, value);
        }

        /// <summary>
        /// Adds the shared GotFocus handler on each change of the value, whichever value is set.
        /// </summary>
        public static void OnApplyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            log.DebugFormat("Attaching TextBoxSelector to {0}", obj);
            ((FrameworkElement)obj).GotFocus += GotFocusHandler;
        }

        static void GotFocusHandler(object sender, RoutedEventArgs e)
        {
            TextBox textBox = e.OriginalSource as TextBox;
            log.LogMessage(Level.Finer, "TextBoxSelector: GotFocus on {0}", e.OriginalSource);
            // Read-only text boxes and other focused elements are left alone, and the event keeps
            // routing.
            if (textBox != null && !textBox.IsReadOnly)
            {
                // Queued at Render priority, so other queued work at a higher priority runs
                // before the selection.
                textBox.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(delegate
                {
                    log.LogMessage(Level.Finer, "Selecting text in text box");
                    textBox.SelectAll();
                    log.LogMessage(Level.Finer, "Selected text: {0}", textBox.SelectedText);
                }));

                // Marks the event handled, so handlers further up the route do not see it.
                e.Handled = true;
            }
        }

        private static ILog log = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    }
}
