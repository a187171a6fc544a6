using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TorriMex.Common.Controls;
using TorriMex.Common.Utils;
using System.Windows.Documents;
using log4net;

namespace TorriMex.Studio.Utils
{
    /// <summary>
    /// Utilities for enhanced focus scope behaviors.
    /// </summary>
    /// <remarks>
    /// <para>An enhanced focus scope implementation has two key features:</para>
    /// <list type="1">
    /// <item>It mirrors its internal keyboard focus to the external focus scopes that
    ///       surround it.</item> 
    /// <item>It restores the focused element to focus scopes that obtain focus but 
    ///       don't have focused elements internally.</item>
    /// </list>
    /// <para>
    ///   This is achieved by handling the <see cref="Keyboard.GotKeyboardFocusEvent"/> event of every element
    ///   that has the <see cref="IsEnhancedFocusScopeProperty"/> attached property.
    /// </para>
    /// <para>
    ///   The "mirroring" of focus is achieved by updating the 
    ///   <see cref="FocusManager.FocusedElementProperty"/> attached property to reflect the
    ///   keyboard focus that exists within every element that has the 
    ///   <see cref="IsEnhancedFocusScopeProperty"/> attached property in the direct
    ///   ancestry of the focused element.
    /// </para>
    /// <para>
    ///   If keyboard focus didn't exist in a newly focused focus scope, the scope will obtain it
    ///   from the fall-back element. If the fall-back element isn't available or isn't focusable,
    ///   the first focusable element within the scope will obtain focus.
    /// </para>
    /// </remarks>
    public static class EnhancedFocusScope
    {
        /// <summary>
        /// Visualizing is turned off, so the visualizer calls return at once.
        /// </summary>
        private static readonly FocusVisualizer focusVisualizer = new FocusVisualizer(visualizeFocus: false);

        /// <summary>
        /// Identifies the attached property <see cref="GetInitiallyFocusedElement(DependencyObject)"/>.
        /// </summary>
        public static readonly DependencyProperty InitiallyFocusedElementProperty = DependencyProperty.RegisterAttached(
            "InitiallyFocusedElement", typeof(IInputElement), typeof(EnhancedFocusScope),
            new UIPropertyMetadata(null, new PropertyChangedCallback(OnInitiallyFocusedElementChanged)));

        /// <summary>
        /// Identifies the attached property <see cref="GetIsEnhancedFocusScope(DependencyObject)"/>.
        /// </summary>
        public static readonly DependencyProperty IsEnhancedFocusScopeProperty = DependencyProperty.RegisterAttached(
            "IsEnhancedFocusScope", typeof(bool), typeof(EnhancedFocusScope), new UIPropertyMetadata(false, new PropertyChangedCallback(OnIsEnhancedFocusScopeChanged)));
        
        /// <summary>
        /// Identifies the attached property <see cref="GetFallbackElement(DependencyObject)"/>.
        /// </summary>
        public static readonly DependencyProperty FallbackElementProperty = DependencyProperty.RegisterAttached(
            "FallbackElement", typeof(IInputElement), typeof(EnhancedFocusScope), new UIPropertyMetadata(null));

        /// <summary>
        /// Gets the input element that is initially focused within a focus scope.
        /// </summary>
        /// <remarks>
        /// Initially focused element is an element that will receive keyboard focus when the focus scope receives focus
        /// from the outside but held no keyboard focus within its internal elements.
        /// </remarks>
        /// <param name="obj">The element on which to set the property value.</param>
        /// <returns>The input element that is initially focused within a focus scope.</returns>
        public static IInputElement GetInitiallyFocusedElement(DependencyObject obj)
        {
            return (IInputElement)obj.GetValue(InitiallyFocusedElementProperty);
        }

        /// <summary>
        /// Sets the input element that is initially focused within a focus scope.
        /// </summary>
        /// <remarks>
        /// See <see cref="GetInitiallyFocusedElement(DependencyObject)"/> for more information.
        /// </remarks>
        /// <param name="obj">The element on which to set the property value.</param>
        /// <param name="value">The new property value.</param>
        public static void SetInitiallyFocusedElement(DependencyObject obj, IInputElement value)
        {
            obj.SetValue(InitiallyFocusedElementProperty, value);
        }

        /// <summary>
        /// Called when the value of the attached property <see cref="InitiallyFocusedElementProperty"/>
        /// is changed.
        /// </summary>
        /// <param name="obj">The element on which the property value has changed.</param>
        /// <param name="args">Arguments describing the property change (ignored).</param>
        private static void OnInitiallyFocusedElementChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Setting an initial element also turns the element into an enhanced scope. Loaded is
            // subscribed every time the value changes, so a handler is added again on each change.
            FrameworkElement scopeElement = obj as FrameworkElement;
            if (scopeElement != null)
            {
                if (!GetIsEnhancedFocusScope(scopeElement))
                {
                    SetIsEnhancedFocusScope(scopeElement, true);
                }

                scopeElement.Loaded += new RoutedEventHandler(ScopeElement_Loaded);
            }
        }

        /// <summary>
        /// Event handler for <see cref="FrameworkElement.LoadedEvent"/>.
        /// </summary>
        /// <param name="sender">The element being "loaded".</param>
        /// <param name="e">Arguments describing the event (ignored).</param>
        private static void ScopeElement_Loaded(object sender, RoutedEventArgs e)
        {
            // On load the initial element becomes the scope's logical focus and then receives
            // keyboard focus if nothing inside already has it.
            IInputElement initiallyFocusedElement = GetInitiallyFocusedElement((DependencyObject)sender);
            FocusManager.SetFocusedElement((DependencyObject)sender, initiallyFocusedElement);
            SetFocusOnActiveElementInScope((UIElement)sender);
        }

        private static TorriMex.Common.Utils.FrameworkElementFormatter elementFormatter = new TorriMex.Common.Utils.FrameworkElementFormatter();

        /// <summary>
        /// Logger for the whole class.
        /// </summary>
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets a value indicating whether a framework element is a focus scope with enhancements.
        /// </summary>
        /// <remarks>
        /// An enhanced focus scope mirrors its inner keyboard focus state to external focus scopes, and
        /// restores the keyboard focus to the internal focused element when it receives the keyboard focus.
        /// </remarks>
        /// <param name="element">The element on which to set the value.</param>
        /// <returns>True if the framework element is an enhanced focus scope, false otherwise.</returns>
        public static bool GetIsEnhancedFocusScope(DependencyObject element)
        {
            return (bool)element.GetValue(IsEnhancedFocusScopeProperty);
        }

        /// <summary>
        /// Sets a value indicating whether a framework element is a focus scope with enhancements.
        /// </summary>
        /// <remarks>
        /// See <see cref="GetIsEnhancedFocusScope(DependencyObject)"/> for more information.
        /// </remarks>
        /// <param name="element">The element on which to set the value.</param>
        /// <param name="value">The new value.</param>
        public static void SetIsEnhancedFocusScope(DependencyObject element, bool value)
        {
            element.SetValue(IsEnhancedFocusScopeProperty, value);
        }

        /// <summary>
        /// Called when the value of the attached property <see cref="IsEnhancedFocusScopeProperty"/>
        /// changes.
        /// </summary>
        /// <param name="depObj">The element on which the property value has changed.</param>
        /// <param name="e">Arguments describing the property change.</param>
        private static void OnIsEnhancedFocusScopeChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            // Only UIElements can carry focus handlers. Other objects are ignored.
            UIElement element = depObj as UIElement;
            if (element == null)
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                log.DebugFormat(elementFormatter, "Assigning an enhanced focus scope on {0}", depObj);
                element.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(OnGotKeyboardFocus);
                element.GotFocus += new RoutedEventHandler(OnGotFocus);
                element.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(OnLostKeyboardFocus);
                return;
            }

            log.DebugFormat(elementFormatter, "Removing enhanced focus scope from {0}", depObj);
            // Removal works because delegates to the same static method compare equal.
            element.GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(OnGotKeyboardFocus);
            element.GotFocus -= new RoutedEventHandler(OnGotFocus);
            element.LostKeyboardFocus -= new KeyboardFocusChangedEventHandler(OnLostKeyboardFocus);
        }

        /// <summary>
        /// Gets the fallback element.
        /// </summary>
        /// <remarks>
        /// The fallback element is the element that should be focused when the enhanced focus scope initially receives keyboard focus.
        /// If the fallback element isn't available or isn't focusable, the first focusable element within the scope will obtain focus.
        /// </remarks>
        /// <param name="obj">The element on which to set the property value.</param>
        /// <returns>The element that should be initially focused in the scope being restored.</returns>
        public static IInputElement GetFallbackElement(DependencyObject obj)
        {
            return (IInputElement)obj.GetValue(FallbackElementProperty);
        }

        /// <summary>
        /// Sets the fallback element.
        /// </summary>
        /// <remarks>
        /// See <see cref="GetFallbackElement(DependencyObject)"/> for more information.
        /// </remarks>
        /// <param name="obj">The element on which to set the property value.</param>
        /// <param name="value">The new property value.</param>
        public static void SetFallbackElement(DependencyObject obj, IInputElement value)
        {
            obj.SetValue(FallbackElementProperty, value);
        }

        /// <summary>
        /// Sets the focus on the active element in <paramref name="scope"/>.
        /// </summary>
        /// <remarks>
        /// If there isn't an eligible active element in the scope, a fallback element will gain focus if a designated fallback element is available.
        /// Otherwise, the first focusable element within the scope will receive keyboard focus.
        /// </remarks>
        /// <param name="scope">The scope on which to perform the operation.</param>
        /// <returns>True if the operation was successful, false otherwise.</returns>
        public static bool SetFocusOnActiveElementInScope(UIElement scope)
        {
            // This flag is never cleared, so the method also reports success when no control could
            // take focus.
            bool setFocusSuccessfully = true;

            // Focus already inside the scope is left where it is.
            if (scope.IsKeyboardFocusWithin)
            {
                return true;
            }

            // Tried in order: the remembered focused element, then the fallback element, then the
            // first parkable control. A nested enhanced scope is restored recursively.
            IInputElement desiredElement = FocusManager.GetFocusedElement(scope);
            if (desiredElement != null)
            {
                log.DebugFormat("Restoring focus to element {0} on scope {1}", desiredElement, scope);
                // The remembered element may be any input element, including a content element.
                if (GetIsEnhancedFocusScope((DependencyObject)desiredElement))
                {
                    return SetFocusOnActiveElementInScope((UIElement)desiredElement);
                }
                else
                {
                    if (FocusElement(desiredElement))
                    {
                        return true;
                    }
                }
            }

            desiredElement = GetFallbackElement(scope);
            if (desiredElement != null)
            {
                log.DebugFormat(elementFormatter, "Restoring focus to fall-back element {0}", desiredElement);
                if (FocusElement(desiredElement))
                {
                    return true;
                }
            }

            // A scope with nothing focusable still reports success.
            Control firstParkableControl = UIUtils.GetFirstParkableControl((Visual)scope);
            if (firstParkableControl == null)
            {
                return setFocusSuccessfully;
            }

            if (GetIsEnhancedFocusScope(firstParkableControl))
            {
                return SetFocusOnActiveElementInScope(firstParkableControl);
            }

            log.DebugFormat("Restoring focus to first focusable element in scope {0}", scope);
            firstParkableControl.Focus();
            log.DebugFormat(elementFormatter, "Focus {0} moved. Currently focused element is {1}", 
                setFocusSuccessfully ? "was successfully" : "was not", Keyboard.FocusedElement);
            return setFocusSuccessfully;
        }

        /// <summary>
        /// Attempt to move the focus to the specified element.
        /// </summary>
        /// <param name="desiredElement">The element that will receive keyboard focus.</param>
        private static bool FocusElement(IInputElement desiredElement)
        {
            // Keyboard.Focus returns the element that actually got focus. If that is a different
            // element, focus moves to the first element inside the desired one when the desired
            // element is a FrameworkElement.
            if (Keyboard.Focus(desiredElement) == desiredElement)
            {
                log.DebugFormat(elementFormatter, "Focus was successfully moved. Currently focused element is {0}", Keyboard.FocusedElement);
                return true;
            }
            else
            {
                log.DebugFormat(elementFormatter, "Failed moving focus to {0}: Focusable={1}", desiredElement, desiredElement.Focusable);
                return desiredElement is FrameworkElement && ((FrameworkElement)desiredElement).MoveFocus(
                    new TraversalRequest(FocusNavigationDirection.First));
            }
        }

        /// <summary>
        /// Counts how many of the next GotKeyboardFocus events come only from the bubbling of a
        /// focus change that has already been handled.
        /// </summary>
        private static readonly CounterFlag ignorePropagatedFocusEvents = new CounterFlag();
        /// <summary>
        /// Guards against re-entry while focus is being handled.
        /// </summary>
        private static readonly AutoResetFlag isInFocusHandling = new AutoResetFlag();

        /// <summary>
        /// Set overwrites the count rather than adding to it. Consume may take the count below
        /// zero, but IsSet treats that as not set.
        /// </summary>
        class CounterFlag
        {
            private int count = 0;
            public bool IsSet
            {
                get { return this.count > 0; }
            }

            public void Consume()
            {
                this.count--;
            }

            public void Set(int count)
            {
                this.count = count;
            }
        }

        /// <summary>
        /// Returns deepest containing focus scope for <paramref name="element"/>.
        /// </summary>
        private static FrameworkElement GetContainingFocusScope(FrameworkElement element)
        {
            return UIUtils.GetAncestor<FrameworkElement>(element, v => GetIsEnhancedFocusScope(v));
        }

        /// <summary>
        /// Returns all containing focus scopes for <paramref name="element"/> from the deepest to the highest.
        /// </summary>
        private static FrameworkElement[] GetContainingFocusScopes(FrameworkElement element)
        {
            List<FrameworkElement> scopes = new List<FrameworkElement>();
            // Walks outward, with each enclosing scope as the start of the next search.
            for (FrameworkElement scope = GetContainingFocusScope(element); scope != null; scope = GetContainingFocusScope(scope))
            {
                scopes.Add(scope);
            }

            return scopes.ToArray();
        }

        /// <summary>
        /// Returns <paramref name="element"/> if it is a FrameworkElement, otherwise its nearest logical FrameworkElement ancestor.
        /// </summary>
        private static FrameworkElement GetHostFrameworkElement(IInputElement element)
        {
            DependencyObject current = element as DependencyObject;
            while (current != null && !(current is FrameworkElement))
            {
                current = LogicalTreeHelper.GetParent(current);
            }

            return (FrameworkElement)current;
        }

        /// <summary>
        /// Handler for the <see cref="FrameworkElement.GotFocusEvent"/> in enhanced focus scopes.
        /// </summary>
        /// <param name="sender">The element that received the focus event.</param>
        /// <param name="e">Arguments describing the event.</param>
        private static void OnGotFocus(object sender, EventArgs e)
        {
            UpdateFocusScopes((IInputElement)((RoutedEventArgs)e).OriginalSource);
        }

        /// <summary>
        /// Handler for the <see cref="Keyboard.GotKeyboardFocusEvent"/> routed event.
        /// </summary>
        /// <param name="sender">The element receiving the event.</param>
        /// <param name="e">Arguments describing the event.</param>
        private static void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focus changes raised inside the handler are dropped here.
            if (isInFocusHandling.IsSet)
            {
                return;
            }

            using (isInFocusHandling.Set())
            {
                // A single focus change bubbles through every enclosing scope. Only the first one
                // does the work, so the other Length-1 events are skipped.
                if (ignorePropagatedFocusEvents.IsSet)
                {
                    log.Debug("Ignoring propagated got keyboard focus event.");
                    ignorePropagatedFocusEvents.Consume();
                    return;
                }

                focusVisualizer.GotKeyboardFocus(e);
                var newFocus = e.NewFocus;
                log.DebugFormat(elementFormatter, "Got keyboard focus: {0}, {1}, {2}", sender, e.OldFocus, e.NewFocus);
                UpdateFocusScopes(newFocus);
            }
        }

        /// <summary>
        /// Writes the focused element into the innermost enclosing scope, then writes each scope
        /// into its parent, so every outer scope remembers the path down to the focus.
        /// </summary>
        private static void UpdateFocusScopes(IInputElement focusedElement)
        {
            // The real scope follows actual keyboard focus, which can differ from the element
            // being recorded.
            FrameworkElement originalFocusScope = (FrameworkElement)FocusManager.GetFocusScope((DependencyObject)focusedElement);
            FrameworkElement realFocusScope = originalFocusScope;
            if (Keyboard.FocusedElement != null)
            {
                realFocusScope = (FrameworkElement)FocusManager.GetFocusScope((DependencyObject)Keyboard.FocusedElement);
            }
            FrameworkElement focusedFrameworkElement = GetHostFrameworkElement(focusedElement);
            var containingScopes = GetContainingFocusScopes(focusedFrameworkElement);
            log.DebugFormat("Preparing to ignore the next {0} keyboard focus events.", containingScopes.Length - 1);
            ignorePropagatedFocusEvents.Set(containingScopes.Length - 1);
            for (int i = 0; i < containingScopes.Length; ++i)
            {
                log.DebugFormat("Updating focused element in scope {0} to {1}", containingScopes[i], focusedElement);
                containingScopes[i].SetValue(FocusManager.FocusedElementProperty, focusedElement);
                focusedElement = containingScopes[i];
                // Stops mirroring once reaching a scope that contains the real focus scope, while
                // the original scope has no keyboard focus, so outer scopes keep their current
                // record.
                if (((Visual)focusedElement).IsAncestorOf(realFocusScope) && !originalFocusScope.IsKeyboardFocusWithin)
                {
                    break;
                }
            }

            // Inside a data grid, the focused cell becomes the fallback of its scope, so focus
            // comes back to the same cell.
            var ancestor = UIUtils.GetAncestor<DataGridCell>(focusedFrameworkElement as Visual);
            if (ancestor != null)
            {
                log.Debug("Updating cell fallback element.");
                SetFallbackElement(GetContainingFocusScope(ancestor), ancestor);
            }
        }

        /// <summary>
        /// Handler for the <see cref="Keyboard.LostKeyboardFocusEvent"/> routed event.
        /// </summary>
        /// <param name="sender">The element receiving the event.</param>
        /// <param name="e">Arguments describing the event.</param>
        private static void OnLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            focusVisualizer.LostKeyboardFocus(e);
        }
    }
}
