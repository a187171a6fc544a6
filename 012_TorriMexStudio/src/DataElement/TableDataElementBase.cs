/*
 * Provides a read-only editing strategy and the abstract base for table row elements identified by
 * Isn. The strategy refuses every operation. The base compares and hashes rows by runtime type
 * plus Isn and builds a property list from native data properties, virtual properties, or both. It
 * validates through a lazily built rule set and resolves a type converter for each validation id,
 * through the property view model or through reflection on the data property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using log4net;
using TorriMex.Common;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using System.Linq.Expressions;
using System.Reflection;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation;
using TorriMex.Studio.Validation.DataValidation;
using TorriMex.Studio.Validation.CheckerResults;
using TorriMex.Studio.Navigation;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.DataElement
{
    using LoadedValues = com.torrimex.util.LoadedValues;

    /// <summary>
    /// Every member answers false, so no filtering, sorting, grouping, editing, adding, removing,
    /// line creation or checker run is offered.
    /// </summary>
    internal class ReadOnlyCompositeEditingStrategy : ICompositeEditingStrategy
    {
        #region ICompositeEditingStrategy Members

        public bool CanFilter
        {
            get { return false; }
        }

        public bool CanGroup
        {
            get { return false; }
        }

        public bool CanSort
        {
            get { return false; }
        }

        public bool CanAddNew
        {
            get { return false; }
        }

        public bool CanCancelEdit
        {
            get { return false; }
        }

        public bool CanRemove
        {
            get { return false; }
        }

        public virtual bool CanEditItem(object item)
        {
            return false;
        }

        public bool CanEditable
        {
            get { return false; }
        }

        public bool CanDeleteCurrentLine()
        {
            return false;
        }

        public bool CanCreateHeaderLineAfterCurrentLine()
        {
            return false;
        }

        public bool CanCreateLineAfterCurrentLine()
        {
            return false;
        }

        public bool CanCreateHeaderLineBeforeCurrentLine()
        {
            return false;
        }

        public bool CanCreateLineBeforeCurrentLine()
        {
            return false;
        }

        public bool CanExecuteChecker()
        {
            return false;
        }

        #endregion
    }

    public abstract class TableDataElementBase<DLLElementType> : PropertyListContainer<DLLElementType>, ITableElement, IValidatable, IDisposable, IChangeValue
      where DLLElementType : new()
    {
        private bool shouldChangeValue = true; //this is a flag whether the set property value should be execute. sometimes, it is needed to operate the set property, but without the behind business logic.

        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected ValidationRulesSet validationRulesSet;

        public abstract int Isn { get; set; }
        public abstract int HeaderIsn { get; set; }

        public LoadedValues Load { get; set; }

        public bool ShouldChangeValue
        {
            get { return shouldChangeValue; }
            set { shouldChangeValue = value; }
        }

        #region IValidatable methods

        /// <summary>
        /// A new ValidationExecutor is built over this element on every call.
        /// </summary>
        public ValidationResult Validate(string path, object value, bool isForPicklist)
        {
            return new ValidationExecutor(this).Validate(path, value, isForPicklist);
        }

        #endregion

        /// <summary>
        /// Property ids get their converter by property type and expression flag; any other id is
        /// cast to DataValidationId, which throws InvalidCastException for any other kind.
        /// </summary>
        public TypeConverter GetTypeConverter(IValidationId validationId)
        {
            TypeConverter typeConverter;
            if (validationId is PropertyValidationId)
            {
                var propertyValidationId = (PropertyValidationId)validationId;
                typeConverter = PropertiesViewModel.GetTypeConverter(propertyValidationId.PropType,
                                                                             propertyValidationId.IsForExpression);
            }
            else
            {
                typeConverter = GetTypeConverterForDataProperty((DataValidationId)validationId);
            }
            return typeConverter;
        }

        /// <summary>
        /// Runs the checker rules over this element and adds one CheckerErrorNode under
        /// currentResultsNode for each error; the navigation hints go to the validator.
        /// </summary>
        public virtual void ExecuteChecker(ICheckerResultNode currentResultsNode, List<NavigationHintBase> navigationHints)
        {
            //Validate the current element.
            var validator = new Validator(ValidationRulesSet);
            var validationResult = validator.CheckerValidate(this, navigationHints);

            //create node in res tree for every read error.
            foreach (ValidationError error in validationResult.Errors)
            {
                currentResultsNode.Children.Add(new CheckerErrorNode(error));
            }
        }
        /// <summary>
        /// A converter supplied by the last object on the path, when it implements
        /// ITypeConverterProvider, takes priority over the one for the property's declared type.
        /// </summary>
        protected virtual TypeConverter GetTypeConverterForDataProperty(DataValidationId validationId)
        {
            /* validationId is a dotted chain of properties.  Since there might be reflection on an enum,
             * we need the lowest level parent not the top level parent.
             */
            object obj = null;
            string propertyName;
            ReflectionUtils.FindLastInvokedProperty(this, validationId.Name, out obj, out propertyName);

            // try using ITypeConverterProvider interface
            if (obj is ITypeConverterProvider)
            {
                return ((ITypeConverterProvider)obj).GetConverter(validationId);
            }

            // get the type converter for the actual property type (could be enum)
            return TypeDescriptor.GetConverter(ReflectionUtils.GetPropInfo(obj, propertyName).PropertyType);
        }

        /// <summary>
        /// Same runtime type and same Isn means equal, so a reloaded instance of a line equals the
        /// one it replaces.
        /// </summary>
        public override bool Equals(object o)
        {
            if (o == null || GetType() != o.GetType())
                return false;
            return Isn == (((ITableElement)o).Isn);
        }

        /// <summary>
        /// Built from the same two values as Equals, so equal rows hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return GetType().GetHashCode() + Isn;
        }

        /// <summary>
        /// Instance-based hash from the base class, for when the object itself matters rather than
        /// the line it represents.
        /// </summary>
        public int GetObjectHashCode()
        {
            return base.GetHashCode();
        }

        #region PropList

        protected virtual void SetIgnoreProperties(MagicPropList propList)
        {
        }

        /// <summary>
        /// Data properties are created only when PropertiesParentHandle has a value, and virtual
        /// properties are added unless the model is DataProperties. Example: with model
        /// DataProperties and no parent handle, neither branch runs and null is returned. Any list
        /// built is subscribed so its changes reach propListPropertyChanged.
        /// </summary>
        public override PropListBase CreatePropList()
        {
            MagicPropList propList = null;
            if (PropertiesParentHandle != null)
            {
                propList = PropListFactory();
                SetIgnoreProperties(propList);

                propList.CreateDataProperties(PropertiesParentHandle.Value, Isn, SetDirtyDelegate);
            }

            if (PropertyListModel != ModelType.DataProperties)
            {
                if (propList == null)
                    propList = PropListFactory(PropertyListModel);
                if (VirtualPropertiesPartialCollection == null)
                {
                    propList.CreateVirtualProperties(this, PropertyFactory);
                }
                else
                {
                    propList.CreateVirtualProperties(this, PropertyFactory, VirtualPropertiesPartialCollection);
                }
            }
            if (propList != null)
            {
                propList.PropertyChanged += propList_PropertyChanged;
            }
            return propList;
        }

        void propList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            propListPropertyChanged(sender, e);
        }

        #endregion

        /// <summary>
        /// Hook for derived rows; the base ignores property list changes.
        /// </summary>
        public virtual void propListPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        public override string ToString()
        {
            // Example: Isn 5 and HeaderIsn 2 give "<TypeName>: Isn=5, HeaderIsn=2)".
            return String.Format("{0}: Isn={1}, HeaderIsn={2})", GetType().Name, Isn, HeaderIsn);
        }

        public virtual ValidationRulesSet CreateValidationRulesSet()
        {
            return new ValidationRulesSet(this, true);
        }

        /// <summary>
        /// Built on first access through CreateValidationRulesSet and cached, so an override of
        /// that method takes effect only before the first read.
        /// </summary>
        public virtual ValidationRulesSet ValidationRulesSet
        {
            get
            {
                if (validationRulesSet == null)
                {
                    validationRulesSet = CreateValidationRulesSet();
                }
                return validationRulesSet;
            }
        }

        #region IDisposable Members

        public bool IsDisposed { get; protected set; }

        /// <summary>
        /// Only sets the flag; nothing is released here.
        /// </summary>
        public virtual void Dispose()
        {
            IsDisposed = true;
        }

        #endregion
    }
}
