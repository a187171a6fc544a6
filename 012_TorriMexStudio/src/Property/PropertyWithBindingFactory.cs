/*
 * Builds PropertyWithBinding objects for a prop list. Each property is bound either to a container
 * object that raises change notifications or to another property type; which one depends on the
 * constructor used. Optional per-type PropertyDescription entries, looked up in the protected
 * propertyDescriptions table, tell each property which member names it binds to.
 * FindBindedProperty works the other way round, turning a member name back into a PropType.
 */
using TorriMex.Studio.Property.PropertiesViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TorriMex.Studio.Property
{
    public abstract class PropertyWithBindingFactory : IPropertyFactory
    {
        private INotifyPropertyChanged container;
        protected PropType BoundPropertyType { get; private set; }
        protected Dictionary<PropType, PropertyDescription> propertyDescriptions = new Dictionary<PropType, PropertyDescription>();

        /// <summary>
        /// The container constructor leaves BoundPropertyType at its default value.
        /// </summary>
        public PropertyWithBindingFactory(INotifyPropertyChanged container)
        {
            this.container = container;
        }

        /// <summary>
        /// The PropType constructor leaves container null, so CreateProperty binds to
        /// BoundPropertyType.
        /// </summary>
        public PropertyWithBindingFactory(PropType boundPropertyType)
        {
            BoundPropertyType = boundPropertyType;
        }

        public virtual PropertyBase CreateProperty(object type, PropListBase owner)
        {
            PropType propType = (PropType)type;

            PropertyDescription propertyDescription = null;
            // If there is no entry for the type, propertyDescription stays null and null is passed
            // on to the property unchanged.
            propertyDescriptions.TryGetValue(propType, out propertyDescription);

            PropertyWithBinding prop;
            // A non-null container always wins; BoundPropertyType is used only when the factory
            // was built without a container.
            if (container != null)
            {
                prop = new PropertyWithBinding(propType, container, propertyDescription, owner);
            }
            else
            {
                prop = new PropertyWithBinding(propType, BoundPropertyType, propertyDescription, owner);
            }

            return prop;
        }
        /// <summary>
        /// Walks the descriptions in dictionary order and returns the first PropType whose value
        /// name or expression name equals propertyName. Within one entry the value name is checked
        /// first. If nothing matches, it returns PropType.None with forExpression set to false.
        /// </summary>
        public PropType FindBindedProperty(string propertyName, out bool forExpression)
        {
            forExpression = false; //false by default, for the BP name

            foreach (KeyValuePair<PropType, PropertyDescription> propertyDescription in propertyDescriptions)
            {
                if (propertyName.Equals(propertyDescription.Value.ValuePropertyName))
                {
                    return propertyDescription.Key;
                }
                if (propertyName.Equals(propertyDescription.Value.ExpressionPropertyName))
                {
                    forExpression = true;
                    return propertyDescription.Key;
                }
            }
            return PropType.None;
        }
        /// <summary>
        /// The base factory always returns true; derived classes can override this per type or per
        /// owner.
        /// </summary>
        public virtual bool ShouldBreakOnCreation(PropType propType, PropListBase owner)
        {
            return true;
        }
    }
}
