/*
 * Process-wide service that puts WPF views into a debug mode. Two attached flags mark elements:
 * one keeps a whole view editable, the other hides a button. Callbacks registered per view type
 * run first, then flagged buttons in the view's visual tree are disabled and collapsed. Instance
 * is created once the properties exist, so use it rather than constructing another.
 */
using System;
using System.Collections.Generic;
using TorriMex.Common.Controls;
using System.Windows;
using System.Windows.Controls;
using Torrimex.iBolt.Common.Controls.Windows;

namespace Torrimex.iBolt.Common
{
    public class UIContextService
    {
        /// <summary>
        /// Keyed by the exact runtime type; a callback registered for a base type is never found
        /// for a derived view.
        /// </summary>
        private readonly Dictionary<Type, Action<FrameworkElement>> ApplyDebugModeCallbackActions = new Dictionary<Type, Action<FrameworkElement>>();
        public static readonly DependencyProperty HideInDebugModeProperty;
        public static readonly DependencyProperty KeepEditableInDebugModeProperty;

        static UIContextService()
        {
            HideInDebugModeProperty = DependencyProperty.RegisterAttached("HideInDebugMode", typeof(bool), typeof(UIContextService), new UIPropertyMetadata(false));
            KeepEditableInDebugModeProperty = DependencyProperty.RegisterAttached("KeepEditableInDebugMode", typeof(bool), typeof(Utils), new UIPropertyMetadata(false));
            Instance = new UIContextService();
        }

        public static bool GetHideInDebugMode(DependencyObject obj)
        {
            return (bool)obj.GetValue(HideInDebugModeProperty);
        }

        public static bool GetKeepEditableInDebugMode(DependencyObject obj)
        {
            return (bool)obj.GetValue(KeepEditableInDebugModeProperty);
        }

        public static void SetHideInDebugMode(DependencyObject obj, bool value)
        {
            obj.SetValue(HideInDebugModeProperty, value);
        }

        public static void SetKeepEditableInDebugMode(DependencyObject obj, bool value)
        {
            obj.SetValue(KeepEditableInDebugModeProperty, value);
        }

        public void RegisterApplyDebugModeCallback(Type type, Action<FrameworkElement> callback)
        {
            // Dictionary.Add throws ArgumentException when a callback for the same type is already
            // registered, so each type holds one callback.
            ApplyDebugModeCallbackActions.Add(type, callback);
        }

        #region Singleton

        public static UIContextService Instance { get; private set; }

        #endregion

        public void SetUIDebugMode(FrameworkElement userControl, bool isInDesignMode)
        {
            // When isInDesignMode is true, the keep-editable flag is ignored and no button is
            // hidden below; only the type callback runs. This flag is read from the element as
            // passed, before any unwrapping.
            if (GetKeepEditableInDebugMode(userControl) && !isInDesignMode)
            {
                return;
            }
            if(userControl is StepWindowContainer)
            {
                // If UC_WindowContext is not a FrameworkElement, the as-cast gives null and
                // GetType on the next line throws.
                userControl = ((StepWindowContainer)userControl).UC_WindowContext as FrameworkElement;
            }

            Action<FrameworkElement> applyDebugModeCallback = GetApplyDebugModeCallback(userControl.GetType());
            if (applyDebugModeCallback != null)
            {
                applyDebugModeCallback(userControl);
            }

            VisualTreeEnumerator buttonsEnumerator = new VisualTreeEnumerator(userControl);
            buttonsEnumerator.Criteria = v => v is Button;
            while (buttonsEnumerator.MoveNext())
            {
                Button button = (Button)buttonsEnumerator.Current;
                if (GetHideInDebugMode(button) && !isInDesignMode)
                {
                    // Hidden buttons are both disabled and collapsed; nothing in this class
                    // restores them.
                    button.IsEnabled = false;
                    button.Visibility = Visibility.Collapsed;
                }
            }
        }

        private Action<FrameworkElement> GetApplyDebugModeCallback(Type type)
        {
            // Returns null when no callback is registered, and the caller then skips the callback.
            return ApplyDebugModeCallbackActions.ContainsKey(type) ? ApplyDebugModeCallbackActions[type] : null;
        }
    }
}
