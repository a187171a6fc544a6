/*
 * Rewrites property paths for types marked with SupportReferenceTranslationAttribute, which is
 * inherited by subclasses. ElementReferenceBase carries it. A type's descriptor is created and
 * cached the first time the type is looked up. TranslatePath delegates to the descriptor's
 * translation delegate. ComputeDisplayIdProperty and ComputeKeyProperty append the descriptor's
 * display-id or key property name to a given path. Types without the attribute get no descriptor,
 * and every method returns its input unchanged for them.
 */
using System;
using System.Collections.Generic;

namespace TorriMex.Studio.DataElement
{
    public class ElementReferenceTranslator
    {
        private ElementReferenceTypeDescriptorDictionary typesDictionary = new ElementReferenceTypeDescriptorDictionary();
        /// <summary>
        /// Without a descriptor for the type, combinedPath is returned untouched; otherwise the
        /// descriptor's delegate decides the new path from the invoked property and the new value.
        /// </summary>
        public string TranslatePath(Type type, string combinedPath, string invokedProperty, object newValue)
        {
            ElementReferenceTypeDescriptor elementReferenceTypeDescriptor;
            if (typesDictionary.TryGetValue(type, out elementReferenceTypeDescriptor))
            {
                combinedPath = elementReferenceTypeDescriptor.TranslatePathDelegate(combinedPath, invokedProperty, newValue);
            }

            return combinedPath;
        }

        /// <summary>
        /// For a supported type, "Owner" becomes "Owner." followed by the descriptor's display-id
        /// property name.
        /// </summary>
        public string ComputeDisplayIdProperty(Type type, string propertyName)
        {
            ElementReferenceTypeDescriptor elementReferenceTypeDescriptor;
            if(typesDictionary.TryGetValue(type, out elementReferenceTypeDescriptor))
            {
                propertyName = propertyName + "." + elementReferenceTypeDescriptor.DisplayIdPropertyName;
            }

            return propertyName;
        }

        public string ComputeKeyProperty(Type type, string propertyName)
        {
            ElementReferenceTypeDescriptor elementReferenceTypeDescriptor;
            if (typesDictionary.TryGetValue(type, out elementReferenceTypeDescriptor))
            {
                propertyName = propertyName + "." + elementReferenceTypeDescriptor.KeyPropertyName;
            }

            return propertyName;
        }

        /// <summary>
        /// Caches one descriptor per type. Lookups register a descriptor lazily, so only types that
        /// have been queried are ever stored.
        /// </summary>
        class ElementReferenceTypeDescriptorDictionary
        {
            private Dictionary<Type, ElementReferenceTypeDescriptor> elementReferenceTypeDescriptors = 
                new Dictionary<Type, ElementReferenceTypeDescriptor>();

            public void Add(Type type, ElementReferenceTypeDescriptor elementReferenceTypeDescriptor)
            {
                elementReferenceTypeDescriptors.Add(type, elementReferenceTypeDescriptor);
            }

            public bool TryGetValue(Type type, out ElementReferenceTypeDescriptor elementReferenceTypeDescriptor)
            {
                // The ContainsKey check keeps Add from being called twice for the same type. Types
                // without the attribute are never added, so the later lookup fails for them and
                // returns false.
                if (!elementReferenceTypeDescriptors.ContainsKey(type) && SupportReferenceTranslation(type))
                {
                    //If its the first encounter of this type and its decorated with the Attribute,
                    //then create and register the descriptor
                    Add(type, new ElementReferenceTypeDescriptor(type));
                }

                //Return the descriptor if it exists
                return elementReferenceTypeDescriptors.TryGetValue(type, out elementReferenceTypeDescriptor);
            }

            private bool SupportReferenceTranslation(Type type)
            {
                // The inherit argument is true, so a subclass of an attributed class qualifies
                // even if it is not decorated itself.
                return type.GetCustomAttributes(typeof (SupportReferenceTranslationAttribute), true).Length > 0;
            }
        }
    }

    /// <summary>
    /// Inherited is true, so marking a base class such as ElementReferenceBase enables translation
    /// for all its subclasses.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class SupportReferenceTranslationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public class DisplayIdAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public class KeyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public class TranslatePathAttribute : Attribute        
    {
    }
}
