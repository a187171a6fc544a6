using System;
using System.Windows;
using TorriMex.Common.Controls.Proxies;
using log4net;
using System.Reflection;

namespace TorriMex.Common.Controls.Extensibility
{
    /// <summary>
    /// Specifies a strongly typed base class for extender objects.
    /// The type declaration ensures the extender is only attached
    /// to the desired element type.
    /// </summary>
    /// <typeparam name="TElementType"></typeparam>
    public abstract class ElementExtenderBase<TElementType> : IElementExtender
        where TElementType : FrameworkElement
    {
        static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initialized the extender after it has been attached to the target object.
        /// </summary>
        protected abstract void Setup();

        /// <summary>
        /// De-initialize the extender before it has been detached from it's target.
        /// </summary>
        protected abstract void Cleanup();

        #region ElementExtenderBase members
        protected FrameworkElementProxy TargetElementProxy { get; private set; }

        /// <summary>
        /// Gets the element to which the extender is attached.
        /// </summary>
        protected TElementType TargetElement { get; private set; }
        #endregion

        #region ctor
        public ElementExtenderBase()
        {
            log.DebugFormat("Creating a new extender of type {0}", GetType().Name);
        }
        #endregion

        #region IElementExtender members

        public void AttachTo(FrameworkElement element)
        {
            // Attaching again to the same element does nothing, for example when Loaded is raised
            // again.
            if (TargetElement == element)
            {
                return;
            }

            // Throws InvalidCastException when the element is not a TElementType.
            TargetElement = (TElementType)element;
            TargetElementProxy = FrameworkElementProxy.GetProxy(TargetElement);

            // A proxy assigned through FrameworkElementProxy is required.
            if (TargetElementProxy == null)
            {
                throw new NullReferenceException("A proxy must be defined in order to use the extender. Use the FrameworkElementProxy.Proxy attached property to assign a proxy to the element.");
            }

            // The extender detaches itself on Unloaded, and it needs another AttachTo, such as
            // from Loaded, to work again.
            TargetElement.Unloaded += new RoutedEventHandler(TargetElement_Unloaded);
            log.DebugFormat("Attaching extender {0}", this);
            Setup();
        }

        public void Detach()
        {
            // Detach does nothing when not attached, so repeated calls are harmless.
            if (TargetElement != null)
            {
                log.DebugFormat("Detaching extender {0}", this);

                // Order: unsubscribe, run Cleanup while TargetElement is still set, then clear it.
                TargetElement.Unloaded -= TargetElement_Unloaded;
                Cleanup();
                TargetElement = null;
            }
        }

        private void TargetElement_Unloaded(object sender, RoutedEventArgs e)
        {
            Detach();
        }

        #endregion

        public override string ToString()
        {
            return "{" + GetType().Name + ": " + TargetElement + "}";
        }
    }
}
