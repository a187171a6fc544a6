using System;
using System.Windows;

namespace TorriMex.Common.Controls.Interactivity
{
    /// <summary>
    /// Adds behaviour to an object of type T: Attach hands it the object and calls OnAttached,
    /// Detach calls OnDetaching and lets it go. A behavior serves one object at a time.
    /// </summary>
    public abstract class Behavior<T> where T : DependencyObject
    {
        /// <summary>
        /// Gets the object the behavior is attached to, or null.
        /// </summary>
        protected T AssociatedObject { get; private set; }

        public void Attach(T associatedObject)
        {
            if (associatedObject == AssociatedObject)
            {
                return;
            }

            if (AssociatedObject != null)
            {
                throw new InvalidOperationException("The behavior is already attached to another object.");
            }

            AssociatedObject = associatedObject;
            OnAttached();
        }

        public void Detach()
        {
            if (AssociatedObject != null)
            {
                OnDetaching();
                AssociatedObject = null;
            }
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }
}
