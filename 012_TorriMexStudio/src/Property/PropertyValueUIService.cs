using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

namespace TorriMex.Studio.Property
{
    /// <summary>
    /// Implements an IPropertyValueUIService 
    /// See: http://social.msdn.microsoft.com/forums/en-US/csharpgeneral/thread/970fd16c-cb0d-4cd3-9374-8d9d6ce4200e/
    /// </summary>
    internal class PropertyValueUIService : IPropertyValueUIService
    {
        // Implements Notify method to tell client the collection has changed.
        void IPropertyValueUIService.NotifyPropertyValueUIItemsChanged()
        {
            // Raised only when a client calls this method; adding or removing handlers never
            // raises it by itself.
            if (PropertyUIValueItemsChanged != null)
                PropertyUIValueItemsChanged(this, EventArgs.Empty);
        }


        // Implements AddPropertyValueUIHandler to allow a client to add handlers.
        void IPropertyValueUIService.AddPropertyValueUIHandler(PropertyValueUIHandler newHandler)
        {
            // Handlers are combined into one multicast delegate, so each added handler runs on
            // every query.
            valueUIHandler += newHandler;
        }

        // Implements RemovePropertyValueUIHandler to allow a client to remove handlers.
        void IPropertyValueUIService.RemovePropertyValueUIHandler(PropertyValueUIHandler newHandler)
        {
            valueUIHandler -= newHandler;
        }

        private event PropertyValueUIHandler valueUIHandler;
        // Implements GetPropertyUIValueItems to allow a caller to 
        // retreive the PropertyValueUIItems added to a property using the valueUIHandler.
        PropertyValueUIItem[] IPropertyValueUIService.GetPropertyUIValueItems(ITypeDescriptorContext context, PropertyDescriptor propDesc)
        {
            // A null descriptor is rejected even when no handlers are registered.
            if (propDesc == null)
                throw new ArgumentNullException("propDesc");

            // If the handler is null, the GetPropertyUIValueItems call returns an empty array.
            if (valueUIHandler == null)
                return new PropertyValueUIItem[0];

            // Invoke the chain of handlers.
            ArrayList arr = new ArrayList();
            // Every handler in the chain appends to the same list, so the result holds the items
            // of all handlers in subscription order.
            valueUIHandler(context, propDesc, arr);

            // Retrieve array of PropertyUIValueItem's, and return the array.
            return (PropertyValueUIItem[])arr.ToArray(typeof(PropertyValueUIItem));
        }

        public event EventHandler PropertyUIValueItemsChanged;
    }
}
