/*
 * Acts as the object the property grid inspects, implementing ICustomTypeDescriptor so that its
 * properties come from the view model rather than from reflection. The constructor builds one
 * descriptor for each visible property, sorted by group location, and indexes them by PropType. A
 * later view-model change only raises Refresh; the descriptors are not rebuilt. GetProperties
 * narrows the list with the container's filter string. The remaining ICustomTypeDescriptor members
 * either forward to the view model or call TypeDescriptor with noCustomTypeDesc set to true, which
 * keeps TypeDescriptor from calling back into this class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using System.Diagnostics.CodeAnalysis;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation;
using TorriMex.Studio.Property.ComplexValues;

namespace TorriMex.Studio.Property.PropertiesPresenters
{
    public class PropertiesPresenter : ICustomTypeDescriptor, IRefreshable
    {
        PropertyDescriptorCollection properties;
        private readonly PropertiesViewModel viewModel;
        private IPropertyListContainer container;
        private Dictionary<PropType, PropertyDescriptor> propTypeDictionary;
        public IPropertyListContainer Container { get { return container; } }


        #region Constructors
        public PropertiesPresenter(IPropertyListContainer container)
        {
            this.container = container;
            this.viewModel = container.PropertiesViewModel;

            this.CreatePropertyDescriptorCollection(viewModel);


            // Any PropertyChanged notification only re-raises Refresh; the set of descriptors
            // fixed at construction stays the same.
            viewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(list_PropertyChanged);
        }

        #endregion

        #region Private

        void list_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.OnRefresh();
        }

        void CreatePropertyDescriptorCollection(PropertiesViewModel viewModel)
        {
            // Hidden properties are left out, and the rest are sorted by group location; for
            // example, visible A at location 2 and B at location 1 give [B, A].
            var propertyDescriptors = viewModel.PropLines.Keys.Where((propType) => viewModel.IsPropertyVisible(propType)).OrderBy((propType) => viewModel.GetPropertyGroupLocation(propType)).
                Select((propType) => CreatePropertyDescriptor(propType)).ToArray();

            properties = new PropertyDescriptorCollection(propertyDescriptors);

            this.propTypeDictionary = new Dictionary<PropType, PropertyDescriptor>();
            // Each descriptor is cast to DesignPropertyDescriptor and keyed by its PropType;
            // Dictionary.Add throws if two descriptors share a PropType.
            foreach (DesignPropertyDescriptor dp in propertyDescriptors)
            {
                this.propTypeDictionary.Add(dp.PropType, dp);
            }
        }

        public PropertyDescriptor CreatePropertyDescriptor(object propType)
        {
            // The category, mergability and description attributes are fixed when the descriptor
            // is created.
            Attribute[] attributes = new Attribute[3] 
            {
                new CategoryAttribute(container.PropertiesViewModel.GetPropertyGroup(propType)),
                new MergablePropertyAttribute(viewModel.PropertyIsMergable(propType)),
                new DescriptionAttribute(viewModel.GetPropertyDescription(propType))
            };

            // The descriptor type is chosen in this order: expression with data gives
            // ComplexValuePropDescriptor, expression alone gives ExpressionPropDescriptor, a
            // composite PropType gives CompositeValuePropDescriptor, and anything else gives
            // DesignPropertyDescriptor.
            if (viewModel.PropertyHasExpression(propType))
            {
                if (viewModel.PropertyHasData(propType))
                {
                    return new ComplexValuePropDescriptor(container, propType, attributes);
                }

                return new ExpressionPropDescriptor(container, propType, attributes);
            }

            if (propType is PropType && viewModel.PropertyHasCompositeValue((PropType)propType))
            {
                return new CompositeValuePropDescriptor(container, (PropType)propType, attributes);
            }

            return new DesignPropertyDescriptor(container, propType, attributes);
        }
        #endregion

        internal void RefreshPropertiesPresenter()
        {
            OnRefresh();
        }

        protected void OnRefresh()
        {
            // The event is raised only when something has subscribed to it.
            if (this.Refresh != null)
            {
                this.Refresh();
            }

        }

        #region ICustomTypeDescriptor Members

        public AttributeCollection GetAttributes()
        {
            // Passing true as noCustomTypeDesc stops TypeDescriptor from calling back into this
            // ICustomTypeDescriptor, which would otherwise recurse.
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return this.viewModel.GetClassName();
        }

        public string GetComponentName()
        {
            return this.viewModel.GetComponentName();
        }

        public string GetDataString()
        {
            return this.viewModel.GetDataString();
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {

            // A filter is applied only when the container supplies a delegate for it.
            string filterString = null;

            //Calculate filter string
            if (container.GetPropertyGridFilterString != null)
            {
                filterString = container.GetPropertyGridFilterString();
            }

            // With a null or empty filter, the stored collection instance itself is returned.
            if (string.IsNullOrEmpty(filterString))
            {
                return properties;
            }

            List<PropertyDescriptor> result = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor pd in properties)
            {
                // Only the display name is lowercased before the ordinal Contains check; for
                // example, the filter "color" matches "BackColor", but the filter string itself is
                // used as given.
                if (pd.DisplayName.ToLower().Contains(filterString))
                {
                    result.Add(pd);
                }
            }

            return new PropertyDescriptorCollection(result.ToArray());
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every descriptor's owner is this presenter, which ComponentType in
            // DesignPropertyDescriptor declares as well.
            return this;
        }

        #endregion

        public event RefreshDelegate Refresh;

        public PropertyDescriptor GetPropertyDescriptorByType(PropType propType)
        {
            // This returns null for properties that were hidden when the presenter was built or
            // that were never in PropLines.
            if (this.propTypeDictionary.ContainsKey(propType))
            {
                return this.propTypeDictionary[propType];
            }
            return null;
        }
    }


}
