using System;
using System.Reflection;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using TorriMex.Common.Controls;

namespace TorriMex.Common.Utils
{
    /// <summary>
    /// Set OverrideBindingScope to true on a panel. Once the panel loads, each binding below it
    /// that pushes to its source with a LostFocus trigger becomes Explicit. Such bindings are
    /// pushed only when keyboard focus leaves the whole panel.
    /// </summary>
    public class SourceUpdateTriggerOverride : DependencyObject
    {
        public static readonly DependencyProperty OverrideBindingScopeProperty =
            DependencyProperty.RegisterAttached("OverrideBindingScope", typeof(Boolean), typeof(SourceUpdateTriggerOverride),
                new UIPropertyMetadata(false, OnOverrideBindingScopeChanged));

        /// <summary>
        /// Private per-panel record of every (element, property) whose binding was replaced. The
        /// LostFocus handler pushes each one.
        /// </summary>
        private static readonly DependencyProperty OverriddenPropertiesProperty =
            DependencyProperty.RegisterAttached("OverriddenProperties", typeof(List<Tuple<FrameworkElement, DependencyProperty>>),
                typeof(SourceUpdateTriggerOverride), new UIPropertyMetadata(null));


        public static Boolean GetOverrideBindingScope(DependencyObject obj)
        {
            return (Boolean)obj.GetValue(OverrideBindingScopeProperty);
        }

        public static void SetOverrideBindingScope(DependencyObject obj, Boolean value)
        {
            obj.SetValue(OverrideBindingScopeProperty, value);
        }

        /// <summary>
        /// Only a change to true on a FrameworkElement does anything. Setting it back to false
        /// leaves already replaced bindings as they are.
        /// </summary>
        private static void OnOverrideBindingScopeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs changeArgs)
        {
            FrameworkElement snder = sender as FrameworkElement;
            bool enableOverride = (Boolean)changeArgs.NewValue;
            if (snder != null)
            {
                if (enableOverride)
                {
                    // Attach the sender to the event handler that enables us to create the binding
                    snder.Loaded += element_Loaded;
                }
            }
        }

        private static void element_Loaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement boundElement = (FrameworkElement)sender;

            // Disconnect this event handler. We only need to do this once per element creation.
            boundElement.Loaded -= element_Loaded;

            // Find the list of properties we need to override
            VisualTreeEnumerator visualEnumerator = VisualTreeHelpers.GetVisualTreeEnumerator(
                boundElement, v => (v is FrameworkElement), FocusNavigationDirection.Next);

            List<Tuple<FrameworkElement, DependencyProperty>> overriddenProperties = new List<Tuple<FrameworkElement, DependencyProperty>>();

            while (visualEnumerator.MoveNext())
            {
                // Only data-bound properties whose binding sends values to the source are taken.
                List<DependencyProperty> overridableProperties =
                    GetDataBoundProperties(visualEnumerator.Current, p => WillUpdateSource(visualEnumerator.Current, p));
                if (overridableProperties.Count > 0)
                {
                    foreach (DependencyProperty overriddenProperty in overridableProperties)
                    {
                        // Recorded even when the binding keeps a trigger other than LostFocus, so
                        // those bindings are also pushed on focus loss.
                        overriddenProperties.Add(new Tuple<FrameworkElement, DependencyProperty>(
                            (FrameworkElement)visualEnumerator.Current, overriddenProperty));

                        OverrideSourceUpdateTrigger((FrameworkElement)visualEnumerator.Current, overriddenProperty, boundElement);
                    }
                }
            }

            SetOverriddenProperties(boundElement, overriddenProperties);
        }

        private static List<Tuple<FrameworkElement, DependencyProperty>> GetOverriddenProperties(DependencyObject obj)
        {
            return (List<Tuple<FrameworkElement, DependencyProperty>>)obj.GetValue(OverriddenPropertiesProperty);
        }

        private static void SetOverriddenProperties(DependencyObject obj, List<Tuple<FrameworkElement, DependencyProperty>> value)
        {
            obj.SetValue(OverriddenPropertiesProperty, value);
        }

        /// <summary>
        /// Only single Binding expressions count; MultiBinding and PriorityBinding yield no
        /// BindingExpression here. Mode Default is resolved through the property's metadata;
        /// TextBox.Text, for example, binds two-way by default.
        /// </summary>
        private static Boolean WillUpdateSource(DependencyObject depObject, DependencyProperty property)
        {
            BindingExpression bindingExpr = BindingOperations.GetBindingExpressionBase(depObject, property) as BindingExpression;
            if (bindingExpr != null)
            {
                Binding binding = bindingExpr.ParentBinding;
                if ((binding.Mode == BindingMode.OneWayToSource) || (binding.Mode == BindingMode.TwoWay))
                {
                    return true;
                }
                else if (binding.Mode == BindingMode.Default)
                {
                    FrameworkPropertyMetadata propMetadata = property.GetMetadata(depObject) as FrameworkPropertyMetadata;
                    if (propMetadata != null)
                    {
                        return propMetadata.BindsTwoWayByDefault;
                    }
                }
            }
            return false;
        }

        private static List<DependencyProperty> GetDataBoundProperties(DependencyObject element, Predicate<DependencyProperty> accept)
        {
            List<DependencyProperty> dataBoundProperties = new List<DependencyProperty>();
            foreach (DependencyProperty dependencyProp in GetDependencyProperties(element))
            {
                if (BindingOperations.IsDataBound(element, dependencyProp) && accept(dependencyProp))
                {
                    dataBoundProperties.Add(dependencyProp);
                }
            }
            return dataBoundProperties;
        }

        /// <summary>
        /// Finds properties through public static fields on the element's type and its bases.
        /// Attached properties declared on other types are not visited.
        /// </summary>
        private static List<DependencyProperty> GetDependencyProperties(DependencyObject element)
        {
            IEnumerable<FieldInfo> fields = element.GetType().GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).
                Where(f => (f.FieldType == typeof(DependencyProperty)) || (f.FieldType.IsSubclassOf(typeof(DependencyProperty))));
            List<DependencyProperty> properties = new List<DependencyProperty>();
            foreach (FieldInfo fi in fields)
            {
                properties.Add((DependencyProperty)fi.GetValue(null));
            }
            return properties;
        }

        private static void OverrideSourceUpdateTrigger(FrameworkElement targetElement, DependencyProperty targetProperty, FrameworkElement overridingElement)
        {
            // A Binding in use cannot be modified, so a copy is changed and set in its place.
            Binding newBinding = BindingUtils.CloneBinding(targetElement.GetBindingExpression(targetProperty).ParentBinding);

            UpdateSourceTrigger newTrigger = newBinding.UpdateSourceTrigger;
            // TextBox.Text, for example, defaults to LostFocus. Without framework metadata the
            // trigger stays Default and is not overridden.
            if (newTrigger == UpdateSourceTrigger.Default)
            {
                FrameworkPropertyMetadata targetPropMetaData = targetProperty.GetMetadata(targetElement) as FrameworkPropertyMetadata;
                if (targetPropMetaData != null)
                {
                    newTrigger = targetPropMetaData.DefaultUpdateSourceTrigger;
                }
            }

            if (newTrigger == UpdateSourceTrigger.LostFocus)
            {
                newBinding.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;

                // We're going to catch the top element that holds the bound element (that is, overridingElement), and
                // whenever it or its children lose keyboard focus, we'll force an update of the source for each of the
                // bound items that had theirs overridden.
                overridingElement.LostFocus += OverridingElement_LostFocus;
            }

            // Replaces the element's existing binding on this property.
            BindingOperations.SetBinding(targetElement, targetProperty, newBinding);
        }

        // When the overriding element (the element whose bindings are being overridden) loses focus, we want to
        // force the source property refresh for each of the bindings that had their UpdateSourceTrigger forcibly changed.
        private static void OverridingElement_LostFocus(object sender, RoutedEventArgs args)
        {
            Trace.WriteLine("Lost focus: " + args.OriginalSource);

            // LostFocus bubbles, so this also runs when focus moves between children inside the
            // panel. The check below pushes only once focus has left the panel entirely.
            FrameworkElement sndr = (FrameworkElement)sender;

            // Note: this event could be called if the entire element tree containing Sender loses focus and focus
            // returns later, but the focus wasn't lost from a leaf. For example, when entering breakpoints mode from text
            // editing mode in CodeRush, a FrameworkElement (one of the UserControls inside of CodeRush probably) has its
            // IsKeyboardFocusWithin property set to true because CodeRush loses focus (but code doesn't, hence no LostFocus event),
            // and then so does CodeRush's control tree when focus returns to it asynchronously. This causes the window containing
            // the "sender" to fail validation and displays the validation error on its Text box. To eliminate this we check
            // IsKeyboardFocusWithin field of the sender (the control whose focus state we're watching). This avoids this
            // scenario. See code below.
            if (!sndr.IsKeyboardFocusWithin)
            {
                List<Tuple<FrameworkElement, DependencyProperty>> overriddenProperties = GetOverriddenProperties(sndr);
                if (overriddenProperties != null)
                {
                    foreach (Tuple<FrameworkElement, DependencyProperty> overriddenProperty in overriddenProperties)
                    {
                        BindingOperations.GetBindingExpression(overriddenProperty.Item1, overriddenProperty.Item2).UpdateSource();
                    }
                }
            }
        }
    }
}
