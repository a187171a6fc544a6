using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace TorriMex.Common.Controls.Proxies
{
    /// <summary>
    /// Gives extenders access to the parts of an element that the element keeps to itself. A proxy
    /// is assigned with the Proxy attached property; an element without one gets the proxy that
    /// fits its type on the first GetProxy.
    /// </summary>
    public class FrameworkElementProxy
    {
        public static readonly DependencyProperty ProxyProperty = DependencyProperty.RegisterAttached("Proxy", typeof(FrameworkElementProxy), typeof(FrameworkElementProxy), new UIPropertyMetadata(null, OnProxyChanged));

        public static FrameworkElementProxy GetProxy(FrameworkElement element)
        {
            var proxy = (FrameworkElementProxy)element.GetValue(ProxyProperty);
            if (proxy == null)
            {
                proxy = CreateProxy(element);
                SetProxy(element, proxy);
            }
            return proxy;
        }

        public static void SetProxy(FrameworkElement element, FrameworkElementProxy value)
        {
            element.SetValue(ProxyProperty, value);
        }

        private static void OnProxyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var proxy = args.NewValue as FrameworkElementProxy;
            if (proxy != null)
            {
                proxy.Element = (FrameworkElement)obj;
            }
        }

        private static FrameworkElementProxy CreateProxy(FrameworkElement element)
        {
            if (element is DataGrid)
                return new DataGridProxy();
            if (element is Selector)
                return new SelectorProxy();
            if (element is ItemsControl)
                return new ItemsControlProxy();
            return new FrameworkElementProxy();
        }

        /// <summary>
        /// Gets the element this proxy stands for.
        /// </summary>
        public FrameworkElement Element { get; private set; }

        /// <summary>
        /// Returns the proxy as the requested adapter interface, or null if it doesn't implement it.
        /// </summary>
        public T GetAdapter<T>() where T : class
        {
            return this as T;
        }

        /// <summary>
        /// Runs method on the element's dispatcher at the given priority. A method with one
        /// parameter is given the element.
        /// </summary>
        public DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method)
        {
            if (method.Method.GetParameters().Length == 1)
            {
                return Element.Dispatcher.BeginInvoke(priority, method, Element);
            }
            return Element.Dispatcher.BeginInvoke(priority, method);
        }

        public override string ToString()
        {
            return "{" + GetType().Name + ": " + Element + "}";
        }
    }
}
