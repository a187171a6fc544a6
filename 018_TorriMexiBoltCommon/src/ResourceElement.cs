using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace Torrimex.iBolt.Common
    {
    /// <summary>
    /// Class ResourceElement.
    /// </summary>
    [Serializable]
    public class ResourceElement : INotifyPropertyChanged
    {
        /// <summary>
        /// The m_ resource_ type_ identifier
        /// </summary>
        private string m_Resource_Type_ID;
        /// <summary>
        /// The m_ resource_ type_ name
        /// </summary>
        private string m_Resource_Type_Name;
        /// <summary>
        /// The m_ resource_ type_ description
        /// </summary>
        private string m_Resource_Type_Description;
        /// <summary>
        /// The m_ resource_ type_ BLOB
        /// </summary>
        private string m_Resource_Type_Blob;
        /// <summary>
        /// The m_resource poperties
        /// </summary>
        private List<ResourceProperty> m_resourcePoperties;
        /// <summary>
        /// The parent element
        /// </summary>
        private ResourceElementsCollection parentElement;
        /// <summary>
        /// The is checked
        /// </summary>
        private bool isChecked;

        /// <summary>
        /// Gets or sets the parent element.
        /// </summary>
        /// <value>The parent element.</value>
        [XmlIgnore]
        public ResourceElementsCollection ParentElement
        {
            get { return this.parentElement; }
            set { this.parentElement = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ResourceElement"/> is override.
        /// </summary>
        /// <value><c>true</c> if override; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public bool Override { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is default.
        /// </summary>
        /// <value><c>true</c> if this instance is default; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public bool IsDefault { get; set; }
        /// <summary>
        /// Gets or sets the resource type identifier.
        /// </summary>
        /// <value>The resource type identifier.</value>
        public string Resource_Type_ID
        {
            get { return this.m_Resource_Type_ID; }
            set { this.m_Resource_Type_ID = value; }
        }
        /// <summary>
        /// Gets or sets the name of the resource type.
        /// </summary>
        /// <value>The name of the resource type.</value>
        public string Resource_Type_Name
        {
            get { return this.m_Resource_Type_Name; }
            set { this.m_Resource_Type_Name = value; }
        }
        /// <summary>
        /// Gets or sets the resource type description.
        /// </summary>
        /// <value>The resource type description.</value>
        public string Resource_Type_Description
        {
            get { return this.m_Resource_Type_Description; }
            set { this.m_Resource_Type_Description = value; }
        }
        /// <summary>
        /// Gets or sets the resource type BLOB.
        /// </summary>
        /// <value>The resource type BLOB.</value>
        public string Resource_Type_Blob
        {
            get { return this.m_Resource_Type_Blob; }
            set { this.m_Resource_Type_Blob = value; }
        }
        /// <summary>
        /// Gets or sets the resource properties list.
        /// </summary>
        /// <value>The resource properties list.</value>
        [XmlElement("Resource_Properties")]
        public List<ResourceProperty> ResourcePropertiesList
        {
            // This is null on an element made by the constructor until it is assigned or
            // deserialized, and every lookup below then throws.
            get
            {
                return this.m_resourcePoperties;
            }
            set { this.m_resourcePoperties = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is checked.
        /// </summary>
        /// <value><c>true</c> if this instance is checked; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                // The event fires here, but nothing cascades to the properties. The collection
                // calls this setter for each child when its own IsChecked changes.
                this.isChecked = value;
                this.RaisePropertyChanged("IsChecked");
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceElement"/> class.
        /// </summary>
        public ResourceElement()
        {
            this.isChecked = false;
        }
        /// <summary>
        /// Initializes the specified parent.
        /// </summary>
        /// <param name="parent">The parent.</param>
        public void Init(ResourceElementsCollection parent)
        {
            // Only the parent link is set here. The ResourceProperty items keep whatever
            // ParentElement they already had.
            this.parentElement = parent;
        }
        /// <summary>
        /// Gets the <see cref="ResourceProperty"/> with the specified property name.
        /// </summary>
        /// <value>The <see cref="ResourceProperty"/>.</value>
        /// <param name="propName">Name of the property.</param>
        /// <returns>ResourceProperty.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public ResourceProperty this[string propName]
        {
            get
            {
                // An unknown name throws ArgumentOutOfRangeException, whereas
                // GetPropertyValueByName returns null for the same case. With duplicate names the
                // first one wins.
                var RP = this.ResourcePropertiesList.Where(q => q.Name == propName);
                if (RP.Count() > 0)
                    return RP.First();
                throw new ArgumentOutOfRangeException();
            }

        }
        /// <summary>
        /// Creates the new resource definition.
        /// </summary>
        /// <param name="definitions">The definitions.</param>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns>ResourceElement.</returns>
        public static ResourceElement CreateNewResourceDef(RS_DefinitonElement definitions, string resourceName)
        {
            ResourceElement newResourceElement = new ResourceElement();

            // IDs come from the shared counter iBResourceSettings.LastID. The prefix increment
            // advances it before use: with LastID 7 the new ID is "8" and the counter stays at 8,
            // so the next call gives "9".
            newResourceElement.Resource_Type_ID = (++iBResourceSettings.LastID).ToString();
            newResourceElement.Resource_Type_Name = resourceName;
            newResourceElement.Resource_Type_Description = "";
            newResourceElement.Resource_Type_Blob = "";

            // One property is created per definition entry, in definition order, copying ID and
            // Name. Values start as empty strings, not null, and DefaultValue is not applied.
            newResourceElement.ResourcePropertiesList = new List<ResourceProperty>();

            foreach (var item in definitions.PropertiesDefinitionCollection)
            {
                ResourceProperty RP_newProperty = new ResourceProperty();
                RP_newProperty.ID = item.ID;
                RP_newProperty.Name = item.Name;
                RP_newProperty.ExpressionValue = "";
                RP_newProperty.ExpressionValueBlob = "";
                newResourceElement.ResourcePropertiesList.Add(RP_newProperty);
            }

            return newResourceElement;
        }
        /// <summary>
        /// Gets the value of the property with the specified name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>System.String.</returns>
        public string GetPropertyValueByName(string propertyName)
        {
            // Returns the value of the first property with that name. Null means no such property,
            // but a stored null value also returns null.
            var Values = this.ResourcePropertiesList.Where(p => p.Name == propertyName).Select(p => p.ExpressionValue);
            if (Values.Count() > 0)
                return Values.First();
            else
                return null;
        }
        /// <summary>
        /// Gets the property by identifier.
        /// </summary>
        /// <param name="rsID">The rs identifier.</param>
        /// <returns>ResourceProperty.</returns>
        public ResourceProperty GetPropertyByID(string rsID)
        {
            // The first property with a matching ID is returned. Null means none.
            var p = this.ResourcePropertiesList.Where(rp => rp.ID == rsID);
            if (p.Count() > 0)
                return p.First();

            return null;
        }
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the property changed event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

        }
        /// <summary>
        /// Builds a text listing of the properties and their values.
        /// </summary>
        /// <param name="definition">The definition.</param>
        /// <returns>System.String.</returns>
        public string PropertiesListString(RS_DefinitonElement definition)
        {
            // Each property adds one line "Name: value\n", in list order.
            StringBuilder s1 = new StringBuilder();
            foreach (ResourceProperty prop in this.ResourcePropertiesList)
            {
                // Every property ID must exist in the definition. Otherwise def is null and the
                // next line throws.
                var def = definition.GetProprtyDefinition(prop.ID);

                // The Combo match is exact and case-sensitive. An empty Combo value skips the
                // lookup and falls through to the encrypted or plain-text branch.
                if (def.ValueSelectionType == "Combo" && prop.ExpressionValue != "")
                {
                    // ItemList and DisplayList are comma-separated and parallel by position. For
                    // ItemList "1,2", DisplayList "Yes,No" and value "2", the line reads "Name:
                    // No". DisplayList needs at least as many entries as ItemList. A duplicate
                    // item makes Dictionary.Add throw. A value missing from ItemList throws
                    // KeyNotFoundException.
                    string[] items = def.ItemList.Split(',');
                    string[] displayList = def.DisplayList.Split(',');

                    Dictionary<String, string> displayToItem = new Dictionary<string, string>();
                    for (int i = 0; i < items.Length; i++)
                    {
                        displayToItem.Add(items[i], displayList[i]);
                    }
                    s1.AppendFormat("{0}: {1}\n", prop.Name, displayToItem[prop.ExpressionValue]);
                }
                else if (def.encrypted == "1")
                {
                    // A fixed run of ten asterisks hides both the value and its length. Only
                    // non-Combo or empty Combo values reach this check, so a filled encrypted
                    // Combo still shows its display text.
                    s1.AppendFormat("{0}: {1}\n", prop.Name,"**********");
                }
                else // Text
                {
                    // The value is printed as stored. A null value prints as empty.
                    s1.AppendFormat("{0}: {1}\n", prop.Name, prop.ExpressionValue);
                }
            }

            return s1.ToString();
        }

    }
    }
