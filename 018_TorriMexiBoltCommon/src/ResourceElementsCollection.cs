using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.ObjectModel;

namespace Torrimex.iBolt.Common
    {
    /// <summary>
    /// Class ResourceElementsCollection.
    /// </summary>
    [Serializable]
    public class ResourceElementsCollection : INotifyPropertyChanged
    {
        /// <summary>
        /// The main_ resource_ identifier
        /// </summary>
        private string main_Resource_ID;
        /// <summary>
        /// The main_ resource_ name
        /// </summary>
        private string main_Resource_Name;
        /// <summary>
        /// The m_resource definition
        /// </summary>
        private ObservableCollection<ResourceElement> m_resourceDef;
        /// <summary>
        /// The default resource
        /// </summary>
        private string defaultResource;
        /// <summary>
        /// The parent element
        /// </summary>
        private iBResourceSettings parentElement;
        /// <summary>
        /// The is checked
        /// </summary>
        private bool isChecked;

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
                // The field is set before the event is raised, so handlers and the cascade in
                // RaisePropertyChanged read the new value.
                this.isChecked = value;
                // Besides raising the event, this copies the value to every ResourceElement in
                // ResourceDefinitionList. That list must therefore be non-null.
                this.RaisePropertyChanged("IsChecked");
                }
            }

        /// <summary>
        /// Gets or sets the main_ resource_ identifier.
        /// </summary>
        /// <value>The main_ resource_ identifier.</value>
        public string Main_Resource_ID
        {
            // Stored as the Main_Resource_ID element in the saved XML, like the other public
            // read/write properties that are not marked XmlIgnore.
            get { return this.main_Resource_ID; }
            set { this.main_Resource_ID = value; }
        }
        /// <summary>
        /// Gets or sets the main_ resource_ name.
        /// </summary>
        /// <value>The main_ resource_ name.</value>
        public string Main_Resource_Name
        {
            get { return this.main_Resource_Name; }
            set { this.main_Resource_Name = value; }
        }
        /// <summary>
        /// Gets or sets the default resource.
        /// </summary>
        /// <value>The default resource.</value>
        public string DefaultResource
        {
            get { return this.defaultResource; }
            set
            {
                // The field is stored before UpdateDefaultMainDef runs, so the getter already
                // returns the new name. ResourceDefinitionList is iterated only once it is assigned;
                // Init applies a name set before that.
                this.defaultResource = value;
                if (this.ResourceDefinitionList != null)
                    {
                    this.UpdateDefaultMainDef(this.defaultResource);
                    }
                // RaisePropertyChanged("DefaultResource") calls parentElement without a null test,
                // so the event is raised only once a parent is attached.
                if (this.parentElement != null)
                    {
                    this.RaisePropertyChanged("DefaultResource");
                    }
                }
        }
        /// <summary>
        /// Gets or sets the resource definition list.
        /// </summary>
        /// <value>The resource definition list.</value>
        [XmlElement("Main_Resource_Defintion")]
        public ObservableCollection<ResourceElement> ResourceDefinitionList
        {
            get
            {
                return this.m_resourceDef;
            }
            set { this.m_resourceDef = value; }
        }
        /// <summary>
        /// Gets or sets the parent element.
        /// </summary>
        /// <value>The parent element.</value>
        [XmlIgnore]
        public iBResourceSettings ParentElement
            {
            get { return this.parentElement; }
            set { this.parentElement = value; }
            }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceElementsCollection"/> class.
        /// </summary>
        public ResourceElementsCollection()
        {
            this.isChecked = false;
        }
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Init()
        {
            // Init must run after loading. The first element whose default is still unset supplies
            // DefaultResource, which also sets IsDefault across the list. Each element is then
            // given this collection as its parent. An empty list leaves DefaultResource unchanged.
            // New resources are numbered on from the loaded list's last ID. A DefaultResource loaded
            // before the list is applied to the list here.
            iBResourceSettings.LastID = this.GetLastID();
            if (this.DefaultResource != null)
            {
                this.UpdateDefaultMainDef(this.DefaultResource);
            }
            foreach (ResourceElement q in this.ResourceDefinitionList)
            {
                if (this.DefaultResource == null)
                {
                    this.DefaultResource = q.Resource_Type_Name;
                }
                q.Init(this);
            }
        }

        /// <summary>
        /// Gets the <see cref="ResourceElement"/> with the specified resource type identifier.
        /// </summary>
        /// <value>The <see cref="ResourceElement"/>.</value>
        /// <param name="rsTypeID">The resource type identifier.</param>
        /// <returns>ResourceElement.</returns>
        public ResourceElement this[string rsTypeID]
        {
            get
            {
                // When several elements share an ID, the first in list order wins. Null means no
                // match.
                var rs = this.ResourceDefinitionList.Where(q => q.Resource_Type_ID == rsTypeID);
                if (rs.Count() > 0)
                    return rs.First();
                return null;
            }

        }
        /// <summary>
        /// Gets the main definition element by resource name.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns>ResourceElement.</returns>
        public ResourceElement GetMainDefElementByRsName(string resourceName)
        {
            var rs = this.ResourceDefinitionList.Where(q => q.Resource_Type_Name == resourceName);
            if (rs.Count() > 0)
                return rs.First();

            return null;
        }
        /// <summary>
        /// Removes the main definition element.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns><c>true</c> if the element was removed, <c>false</c> otherwise.</returns>
        public bool RemoveMainDefElement(string resourceName)
        {
            // When no element has that name, RE is null. Remove then returns false and the list is
            // left unchanged.
            var RE = this.GetMainDefElementByRsName(resourceName);
            return this.ResourceDefinitionList.Remove(RE);
        }
        /// <summary>
        /// Updates the default main definition.
        /// </summary>
        /// <param name="defaultResource">The default resource.</param>
        private void UpdateDefaultMainDef(string defaultResource)
        {
            // Every element is rewritten, so only names equal to defaultResource stay flagged. A
            // name that matches nothing clears IsDefault on all of them.
            foreach (var ResourceDef in this.ResourceDefinitionList)
            {
                if (ResourceDef.Resource_Type_Name == defaultResource)
                {
                    ResourceDef.IsDefault = true;
                    continue;
                }
                else
                    ResourceDef.IsDefault = false;
            }
        }
        /// <summary>
        /// Gets the last identifier.
        /// </summary>
        /// <returns>System.Int32.</returns>
        public int GetLastID()
        {
            // This assumes the last element holds the highest ID and that every ID is an integer
            // string. For IDs "3","7" it returns 7. A non-numeric last ID makes int.Parse throw.
            // An empty list returns 1.
            if(this.m_resourceDef.Count > 0)
                return int.Parse(this.m_resourceDef.Last().Resource_Type_ID);
            return 1;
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
            // IsChecked cascades down to the child elements after subscribers have been notified.
            if (propertyName == "IsChecked")
            {
                foreach (var item in this.ResourceDefinitionList)
                {
                    item.IsChecked = this.IsChecked;
                }
            }
            // DefaultResource is forwarded to the parent settings object. This relies on the null
            // guard in the DefaultResource setter.
            if (propertyName == "DefaultResource")
            {
                this.parentElement.RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <param name="defElement">The definition element.</param>
        /// <returns>System.String.</returns>
        public string GetDescription(RS_DefinitonElement defElement)
        {
            // This reads the type definition that is passed in, not this collection. A null
            // defElement throws.
            return defElement.RS_Type_Description;
        }
    }


    }
