using TorriMex.Studio.Forms;
using TorriMex.Studio.Property;
using System;
using System.Collections.Generic;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Property.PropertiesViewModels;
using System.Linq.Expressions;
using TorriMex.Common.Utils;
using TorriMex.Studio.Validation.PropertiesValidation;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.DataElement
{
    /// <summary>
    /// Data element with a property list of type MagicPropertiesList
    /// </summary>
    /// <typeparam name="DLLElementType"></typeparam>
    public abstract class PropertyListContainer<DLLElementType> : DataElementBase<DLLElementType>, IPropertyListContainer, IPropertiesFilter where DLLElementType : new()
    {
        /// <summary>
        /// Holds the presenter objcet that connects between the properties and the grid
        /// </summary>
        protected PropListBase propList;

        /// <summary>
        /// Created on first access to PropertiesViewModel and dropped by ClearPropertiesViewModel.
        /// </summary>
        private PropertiesViewModel propertiesViewModel;

        /// <summary>
        /// Holds the IPropertiesPresenter object that connects between the PropertiesViewModel object and the property grid. as any properties presenter
        /// </summary>
        protected object properties;

        /// <summary>
        /// PropertyFactory to store PropertiesBinder and bind the binder to the properties
        /// </summary>
        protected PropertyWithBindingFactory propertyFactory;

        #region IPropertyListContainer

        public virtual int? PropertiesParentHandle => null;

        /// <summary>
        /// Returns an IPropList object that has all the properties that need to be retrieved to the properties grid.
        /// </summary>
        public MagicPropList PropList => BasePropList as MagicPropList;

        /// <summary>
        /// Returns a presenter of the propList.
        /// The presenter inherits from IPropList so it has the same collection, this is used to show the properties to the user and of course only ponters to the
        /// real properties that were inserted by the DataElement
        /// </summary>
        public PropListBase BasePropList
        {
            get
            {
                // CreatePropList returns null by default, so for types that do not override it,
                // creation is retried on every access and the list stays null.
                if (propList == null)
                {
                    propList = CreatePropList();
                }
                return propList;
            }
        }

        /// <summary>
        /// returns the string to be displayed in the properties title
        /// </summary>
        /// <returns></returns>
        public virtual string PropertyListTitle => "Title not implemented";

        /// <summary>
        /// returns the ModelType for the PropList, type can be either none or single or dynamic
        /// </summary>
        /// <returns></returns>
        public virtual ModelType PropertyListModel => ModelType.TypeNone;

        public virtual PropertyWithBindingFactory PropertyFactory => null;

        public PropertiesViewModel PropertiesViewModel
        {
            get
            {
                if (propertiesViewModel == null)
                {
                    propertiesViewModel = CreatePropertiesViewModel();
                }
                return propertiesViewModel;
            }
        }
        public virtual object Properties
        {
            get
            {
                var propList = BasePropList;
                // The presenter is created only once a prop list exists. Until then, Properties
                // stays null.
                if (properties == null && propList != null)
                {
                    var viewModel = PropertiesViewModel;
                    properties = new PropertiesPresenter(this);
                }
                return properties;
            }
        }

        protected virtual HashSet<PropType> VirtualPropertiesPartialCollection => null;

        public GetPropertyGridFilter GetPropertyGridFilterString { get; set; }

        /// <summary>
        /// Removes ALL the properties from the object, next time a properties change event is raised the baseprop list will recreate the properties
        /// and add all of them - developers are advised to avoid this operation
        /// </summary>
        public void ClearProperties(bool raiseOnPropertyChanged)
        {
            // The old list is disposed before the reference is dropped, so it must not be used
            // after clearing.
            if (propList is IDisposable)
            {
                ((IDisposable)propList).Dispose();
            }

            propList = null;
            ClearPropertiesViewModel(raiseOnPropertyChanged);
        }


        public virtual void ClearPropertiesViewModel(bool raiseOnPropertyChanged)
        {
            // Dropping both the view model and the presenter makes the next access rebuild them
            // from the current prop list.
            propertiesViewModel = null;
            properties = null;
            if (raiseOnPropertyChanged)
            {
                OnPropertyChanged("PropList");
            }
        }

        public virtual PropertiesViewModel CreatePropertiesViewModel()
        {
            return new PropertiesViewModel(this);
        }

        public virtual MagicPropList PropListFactory()
        {
            return new MagicPropList();
        }

        public virtual MagicPropList PropListFactory(ModelType ModelType)
        {
            return new MagicPropList(ModelType);
        }

        public void RefreshPropertiesTitle()
        {
            RefreshPropertiesPresenter();
        }

        public void RefreshPropertiesPresenter()
        {
            // Only the presenter is rebuilt. The prop list and the view model are kept.
            properties = null;
            OnPropertyChanged("PropList");
        }

        public virtual PropListBase CreatePropList()
        {
            return null;
        }
        #endregion

        protected void OnPropertyChanged(string propertyName, object newValue, object oldValue = null)
        {
            OnPropertyChanged(new PropertyValueEventArgs(propertyName, newValue, oldValue));
        }


        #region PropertyValidationId

        /// <summary>
        /// Mapping between data properties and action properties for validation, to prevent using binding
        /// (for example: StreamWay and FileName)
        /// </summary>
        private Dictionary<string, PropertyValidationId> nameValidationId = new Dictionary<string, PropertyValidationId>();

        /// <summary>
        /// Adds a data property and an action property that it is validated in
        /// </summary>
        public void AddValidationID(Expression<Func<object, object>> expression, PropertyValidationId validationId)
        {
            var dataPropertyName = LambdaExpressionsUtils.GetPropertyName(expression);
            AddValidationID(dataPropertyName, validationId);
        }

        /// <summary>
        /// Adds a data property and an action property that it is validated in
        /// </summary>
        private void AddValidationID(string dataPropertyName, PropertyValidationId validationId)
        {
            // Dictionary.Add throws ArgumentException if the same data property is registered
            // twice.
            nameValidationId.Add(dataPropertyName, validationId);
        }

        /// <summary>
        /// Returns the action property that corresponds to a given data property
        /// </summary>
        public PropertyValidationId FindPropertyFactoryBoundValidationID(string propertyName)
        {
            PropertyValidationId propertyValidationId;
            // Bindings found through the factory are cached in the dictionary. When there is no
            // factory, the empty result is not cached, and the lookup runs again next time.
            if (!nameValidationId.TryGetValue(propertyName, out propertyValidationId))
            {
                if (PropertyFactory != null)
                {
                    bool isForExpression;
                    PropType propType = PropertyFactory.FindBindedProperty(propertyName, out isForExpression);
                    propertyValidationId = new PropertyValidationId()
                    {
                        PropType = propType,
                        IsForExpression = isForExpression
                    };
                    AddValidationID(propertyName, propertyValidationId);
                }
                else
                {
                    propertyValidationId = new PropertyValidationId()
                    {
                        PropType = PropType.None
                    };
                }
            }

            // PropType.None means no binding was found, so callers get null rather than an empty
            // id.
            if (propertyValidationId.PropType == PropType.None)
            {
                return null;
            }

            return propertyValidationId;
        }

        #endregion PropertyValidationId
    }
}
