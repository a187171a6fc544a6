// Stand-in for the configuration classes of Microsoft.Web.Administration (IIS 7): each element
// wraps one XML element of the applicationHost.config that ServerManager loaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public class Configuration
    {
        private readonly XDocument document;

        internal Configuration(XDocument document)
        {
            this.document = document;
        }

        public ConfigurationSection GetSection(string sectionPath)
        {
            return new ConfigurationSection(GetOrAdd(document.Root, sectionPath));
        }

        /// <summary>
        /// The section inside &lt;location path="locationPath"&gt;, created when missing.
        /// </summary>
        public ConfigurationSection GetSection(string sectionPath, string locationPath)
        {
            XElement location = FindLocation(locationPath);
            if (location == null)
            {
                location = new XElement("location", new XAttribute("path", locationPath));
                document.Root.Add(location);
            }
            return new ConfigurationSection(GetOrAdd(location, sectionPath));
        }

        public void RemoveLocationPath(string locationPath)
        {
            XElement location = FindLocation(locationPath);
            if (location != null)
            {
                location.Remove();
            }
        }

        private XElement FindLocation(string locationPath)
        {
            return document.Root.Elements("location").FirstOrDefault(l => (string)l.Attribute("path") == locationPath);
        }

        /// <summary>
        /// Walks a path such as "system.webServer/handlers" below parent, adding missing elements.
        /// </summary>
        internal static XElement GetOrAdd(XElement parent, string path)
        {
            foreach (string name in path.Split('/'))
            {
                XElement child = parent.Element(name);
                if (child == null)
                {
                    child = new XElement(name);
                    parent.Add(child);
                }
                parent = child;
            }
            return parent;
        }
    }

    public class ConfigurationElement
    {
        internal readonly XElement Element;

        internal ConfigurationElement(XElement element)
        {
            Element = element;
        }

        /// <summary>
        /// The attribute's text, or null when the element doesn't have it.
        /// </summary>
        public object GetAttributeValue(string attributeName)
        {
            return (string)Element.Attribute(attributeName);
        }

        public void SetAttributeValue(string attributeName, object value)
        {
            string text = value is bool ? ((bool)value ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture);
            Element.SetAttributeValue(attributeName, text);
        }
    }

    public class ConfigurationSection : ConfigurationElement
    {
        internal ConfigurationSection(XElement element)
            : base(element)
        {
        }

        public ConfigurationElementCollection GetCollection()
        {
            return new ConfigurationElementCollection(Element);
        }
    }

    /// <summary>
    /// The child elements named itemName of one XML element.
    /// </summary>
    public abstract class ConfigurationElementCollectionBase<T> : ConfigurationElement, IEnumerable<T> where T : ConfigurationElement
    {
        private readonly string itemName;

        internal ConfigurationElementCollectionBase(XElement element, string itemName)
            : base(element)
        {
            this.itemName = itemName;
        }

        internal abstract T Wrap(XElement element);

        internal IEnumerable<XElement> Items
        {
            get { return Element.Elements(itemName); }
        }

        public int Count
        {
            get { return Items.Count(); }
        }

        public T this[int index]
        {
            get { return Wrap(Items.ElementAt(index)); }
        }

        public T Add(T element)
        {
            Element.Add(element.Element);
            return element;
        }

        public void Remove(T element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            element.Element.Remove();
        }

        /// <summary>
        /// The item whose attribute has the value, or null.
        /// </summary>
        internal T Find(string attributeName, string value)
        {
            XElement item = Items.FirstOrDefault(i => (string)i.Attribute(attributeName) == value);
            return item == null ? null : Wrap(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Items.Select(Wrap).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ConfigurationElementCollection : ConfigurationElementCollectionBase<ConfigurationElement>
    {
        internal ConfigurationElementCollection(XElement element)
            : base(element, "add")
        {
        }

        internal override ConfigurationElement Wrap(XElement element)
        {
            return new ConfigurationElement(element);
        }

        public ConfigurationElement CreateElement(string elementTagName)
        {
            return new ConfigurationElement(new XElement(elementTagName));
        }
    }
}
