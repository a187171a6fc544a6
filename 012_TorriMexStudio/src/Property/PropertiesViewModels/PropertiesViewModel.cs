/*
 * Wraps a container's property list as a view model for a property grid. It keeps one PropertyLine
 * per model property and answers queries about values, expressions, names, visibility, converters
 * and editors. Most queries first look up an optional strategy in the strategies map, keyed by
 * property type. If that object implements the interface the query asks for, it answers or adjusts
 * the default; otherwise the PropertyLine or the list answers. Setters run confirmation,
 * pre-change hooks, the list write and a post-change hook in a fixed order. Any change raised by
 * the list rebuilds every property line and is passed on to this object's listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Property.ComplexValues;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Program;
using Task = TorriMex.Studio.Program.Task;
using TorriMex.Studio.Validation.PropertiesValidation;
using com.torrimex.util;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels
{
    public class PropertiesViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Keyed by each entry of BaseList.ModelProps. CreatePropertyLines replaces the whole
        /// dictionary, so lines fetched earlier are not the ones in the current map after a list
        /// change or an IsModel assignment.
        /// </summary>
        private Dictionary<object, PropertyLine> propLines;

        public Dictionary<object, PropertyLine> PropLines
        {
            get { return propLines; }
        }
        /// <summary>
        /// Taken from the container once, in the constructor; when it is null the constructor skips
        /// line creation, event registration and strategy setup.
        /// </summary>
        internal PropListBase BaseList; 
        private bool isModel;

        /// <summary>
        /// Only a TaskElementPropList carries a task; for any other list this is null, and
        /// BelongsToCurrentTask and GetExpressionTypeConverter use that null as it is.
        /// </summary>
        public virtual Task Task
        {
            get
            {
                if (BaseList is TaskElementPropList)
                {
                    return ((TaskElementPropList) BaseList).Task;
                }
                return null;
            }
        }

        /// <summary>
        /// Read from the project manager's selection state on every access rather than stored per
        /// list.
        /// </summary>
        public virtual bool IsReadOnly
        {
            get { return ProjectManager.Instance.IsSelectedItemsReadOnly; }
        }

        public bool IsModel
        {
            get { return isModel; }
            // Any assignment rebuilds the property lines, even when the value does not change.
            // IsModel also hides properties in IsPropertyVisible, turns off expressions in
            // PropertyHasExpression and enables the as-data marker in GetAsDataString.
            set
            {
                isModel = value;
                CreatePropertyLines();
            }
        }

        public virtual bool IsControlObject { get; set; }
        public virtual bool IsFormObject { get; set; }

        /// <summary>
        /// One object per property type, which may implement any number of the strategy interfaces;
        /// GetStrategy casts it to the requested one. Derived constructors add their entries after
        /// the base constructor has filled this map.
        /// </summary>
        protected Dictionary<object, object> strategies = new Dictionary<object, object>();

        protected IPropertyListContainer container;

        public IPropertyListContainer Container
        {
            get { return container; }
        }

        /// <summary>
        /// Empty by default; derived classes override it to supply property types.
        /// </summary>
        public virtual PropType[] ChangeOrderWhenResetAll
        {
            get { return new PropType[0]; }
        }

        /// <summary>
        /// Lines are created before the list's change event is subscribed and before strategies
        /// exist. A derived constructor body runs after this one, so its strategy entries replace
        /// any base entry with the same key.
        /// </summary>
        public PropertiesViewModel(IPropertyListContainer container)
        {
            this.container = container;
            BaseList = container.PropList;
            if (BaseList != null)
            {
                CreatePropertyLines();
                RegisterPropertyChanges();
                InitStrategies();
            }
        }


        /// <summary>
        /// Leaves container, BaseList and propLines null; nothing is built or subscribed.
        /// </summary>
        protected PropertiesViewModel()
        {
        }


        /// <summary>
        /// Rebuilds every line on any list change, then raises PropertyChanged with this view model
        /// as sender and the list's own event args.
        /// </summary>
        private void list_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CreatePropertyLines();
            OnPropertyChanged(this, e);
        }

        /// <summary>
        /// Removes one subscription; the constructor already added one when BaseList was not null.
        /// </summary>
        internal void UnRegisterPropertyChanges()
        {
            BaseList.PropertyChanged -= list_PropertyChanged;
        }

        /// <summary>
        /// Each call adds another subscription, so calls beyond the constructor's must be balanced
        /// with UnRegisterPropertyChanges or each list change rebuilds the lines more than once.
        /// </summary>
        internal void RegisterPropertyChanges()
        {
            BaseList.PropertyChanged += list_PropertyChanged;
        }

        /// <summary>
        /// Registers the strategies shared by every property list: model, model description, the
        /// three help kinds and program selection. Each key is its PropType.
        /// </summary>
        private void InitStrategies()
        {
            strategies[PropType.Model] = new ModelStrategy(container, PropType.Model);
            strategies[PropType.ModelDescription] = new ModelNameStrategy(container);
            strategies[PropType.Tooltip] = new HelpStrategy(container, PropType.Tooltip);
            strategies[PropType.Prompt] = new HelpStrategy(container, PropType.Prompt);
            strategies[PropType.HelpScr] = new HelpStrategy(container, PropType.HelpScr);
            strategies[PropType.SelectProgram] = new ProgramStrategy(container,PropType.SelectProgram);

        }

        /// <summary>
        /// The identity Select keeps the ModelProps order. ToDictionary throws if ModelProps yields
        /// the same key twice.
        /// </summary>
        protected void CreatePropertyLines()
        {
            //Creates a dictionary of properties
            propLines = BaseList.ModelProps.Select(p => p).ToDictionary(k => k, k => new PropertyLine(this, k));
        }

        #region implementation of INotifyPropertyChanged 

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The sender is passed through unchanged, so handlers may receive the list's sender or
        /// this object.
        /// </summary>
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(sender, e);
        }

        #endregion

        #region Implementation of ICustomTypeDescriptor

        public virtual string GetComponentName()
        {
            return container.PropertyListTitle;
        }


        public virtual string GetClassName()
        {
            return Resources.Properties_s;
        }

        public virtual string GetDataString()
        {
            return null;
        }


        #region Property Functions

        internal MapDetails GetMapDetails(object propType)
        {
            return BaseList.GetMapDetails(propType);
        }

        /// <summary>
        /// Resolution order: a value strategy first, then the "[as data]" marker, then the raw list
        /// value. For example, with no strategy, IsModel true, specialDisplay true and an ancestor
        /// value flagged as data, the marker string is returned instead of the stored value.
        /// </summary>
        public virtual object GetPropertyValue(object propType, bool specialDisplay)
        {
            //Asks the strategy for the requested property value
            var strategy = GetStrategy<IGetPropertyValue>(propType);
            if (strategy != null)
                return strategy.GetPropertyValue(specialDisplay);

            //if the property value contains an expression (which cannot be overridden) the value will be returned
            object asDataString = GetAsDataString(specialDisplay, propType);
            if (asDataString != null)
            {
                return asDataString;
            } 

            return BaseList.GetPropertyValue(propType); 
        }

        /// <summary>
        /// Uses plain display: the as-data marker is never returned, but a value strategy still
        /// applies.
        /// </summary>
        public object GetPropertyValue(object propType)
        {
            return GetPropertyValue(propType, false);
        }

        public virtual int GetPropertyExpression(object propType)
        {
            return BaseList.GetPropertyExpression(propType);
        }

        /// <summary>
        /// Does nothing when the selection is read-only. The old expression is read before the list
        /// write so that the strategy receives both numbers.
        /// </summary>
        public virtual void SetPropertyExpression(object propType, int newValue)
        {
            if (!IsReadOnly)
            {
                var oldValue = GetPropertyExpression(propType);

                BaseList.SetPropertyExpression(propType, newValue);

                var setPropExp = GetStrategy<ISetPropertyExpression>(propType);
                if (setPropExp != null)
                {
                    setPropExp.SetExpression(oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// A strategy can veto an update for a given value; with no strategy the answer is true.
        /// </summary>
        public bool ShouldUpdateExpression(object propType, object val)
        {
            var shouldPropUpdateExp = GetStrategy<IShouldUpdateExpression>(propType);
            //no strategy - update is Ok
            return shouldPropUpdateExp == null || shouldPropUpdateExp.ShouldUpdateExpression(val);
        }

        /// <summary>
        /// The PropType cast in the condition runs only when IsReadOnly is true, because of
        /// short-circuit evaluation.
        /// </summary>
        public virtual void SetPropertyValue(object propType, object val, bool originatedFromPropertyGrid)
        {
            if (!IsReadOnly || CanSetReadOnlyProperty((PropType)propType)) //Some properties allow change in ReadOnly tasks. e.g. bookmarks
            {

                // This is the value as displayed, so a value strategy may have shaped it; it is
                // not necessarily the raw list value.
                object beforeChange = GetPropertyValue(propType);

                //The strategy is called before we change the data
                var beforeSetData = GetStrategy<IBeforeSetPropertyData>(propType);
                // Runs even if confirmation below then refuses the change.
                if (beforeSetData != null)
                    beforeSetData.BeforeSetData(beforeChange, val);

                // ConfirmSetValue reads the current value again on its own and asks the confirm
                // strategy; a false result skips the UI hook, the write and the post-change hook.
                if (ConfirmSetValue(propType, val))
                {
                    //The strategy is called before we change the data model - some strategies needs to update the UI
                    var updateUI = GetStrategy<IUpdateUIBeforeSetData>(propType);
                    if (updateUI != null)
                        updateUI.UpdateUIBeforeSetData(beforeChange, val);

                    //Sets the data model to the new value
                    BaseList.SetPropertyValue(propType, val);

                    //The strategy is called after we change the data model
                    var setPropertyStrategy = GetStrategy<ISetPropertyData>(propType);
                    if (setPropertyStrategy != null)
                        setPropertyStrategy.SetData(beforeChange, val, originatedFromPropertyGrid);
                }
            }
        }

        /// <summary>
        /// Base answer is false, so read-only selections block every value set unless a derived
        /// class allows it.
        /// </summary>
        protected virtual bool CanSetReadOnlyProperty(PropType propType)
        {
            return false; // should be overriden if needed
        }

        /// <summary>
        /// True when no IConfirmSetPropertyData strategy exists; otherwise the strategy decides,
        /// given the current displayed value and the proposed one.
        /// </summary>
        public bool ConfirmSetValue(object propType, object val)
        {
            var confirm = true;

            object beforeChange = GetPropertyValue(propType);
            var strategy = GetStrategy<IConfirmSetPropertyData>(propType);
            if (strategy != null)
            {
                confirm = strategy.Confirm(beforeChange, val);
            }

            return confirm;
        }

        /// <summary>
        /// The value goes through the full SetPropertyValue sequence. The expression is then
        /// written straight to the list, without the read-only check or the expression strategy,
        /// whether or not the value was accepted.
        /// </summary>
        public void SetPropertyComplexValue(PropType propType, ComplexValue val, bool originatedFromPropertyGrid)
        {
            SetPropertyValue(propType, val.Value, originatedFromPropertyGrid);
            BaseList.SetPropertyExpression(propType, val.Expression);
        }


        /// <summary>
        /// Fills the ComplexValue taken from the property's line with the current displayed value
        /// and expression. A propType with no line throws KeyNotFoundException.
        /// </summary>
        public ComplexValue GetPropertyComplexValue(object propType)
        {
            ComplexValue cv = PropLines[propType].ComplexValue;
            cv.Value = GetPropertyValue(propType);
            cv.Expression = GetPropertyExpression(propType);
            return cv;
        }

        /// <summary>
        /// There is no read-only check here. After confirmation the list re-inherits the property,
        /// then IResetProperty runs, then ISetPropertyData receives the old value and the value
        /// read after the reset.
        /// </summary>
        public void ResetPropertyValueToModel(object propType)
        {
            var confirm = true;

            object beforeChange = GetPropertyValue(propType);
            IConfirmResetPropertyData confirmReset = GetStrategy<IConfirmResetPropertyData>(propType);
            if (confirmReset != null)
            {
                confirm = confirmReset.Confirm(beforeChange);
            }

            if (confirm)
            {
                BaseList.ReInherit(propType);

                var resetStrategy = GetStrategy<IResetProperty>(propType);
                if (resetStrategy != null)
                {
                    resetStrategy.ResetValue();
                }

                var setPropertyStrategy = GetStrategy<ISetPropertyData>(propType);
                if (setPropertyStrategy != null)
                {
                    setPropertyStrategy.SetData(beforeChange, GetPropertyValue(propType), false);
                }
            }
        }

        /// <summary>
        /// Unlike SetPropertyValue there is no confirmation or read-only check. propType must be a
        /// boxed PropType for the cast.
        /// </summary>
        public void SetPropertyAsData(object propType)
        {
            var beforeChange = GetPropertyValue(propType);
            BaseList.ResetToAsData((PropType)propType);

            var strategy = GetStrategy<ISetPropertyData>(propType);
            if (strategy != null)
            {
                strategy.SetData(beforeChange, GetPropertyValue(propType), false);
            }
        }

        /// <summary>
        /// A strategy replaces the default entirely.
        /// </summary>
        public void BreakProperty(object propType)
        {
            IBreakProperty breakStrategy = GetStrategy<IBreakProperty>(propType);
            if (breakStrategy != null)
            {
                breakStrategy.BreakProperty();
            }
            else // default break behavior is identical to regular set property
            {
                // The raw list value is read, bypassing value strategies, and written back through
                // the list without any set hooks.
                object beforeChange = BaseList.GetPropertyValue(propType);
                BaseList.SetPropertyValue(propType, beforeChange);
            }
        }


        /// <summary>
        /// A name strategy wins; otherwise the line's name is used, and a missing line throws
        /// KeyNotFoundException.
        /// </summary>
        public virtual string GetPropertyName(object propType)
        {
            //Asks the strategy for the requested property value
            var strategy = GetStrategy<IPropertyName>(propType);
            if (strategy != null)
                return strategy.GetPropertyName();

            //otherwise return switch to defailt 
            return PropLines[propType].Name;
        }


        public virtual string GetPropertyDescription(object propType)
        {
            return PropLines[propType].Description;
        }

        public virtual string GetPropertyDisplayName(object propType)
        {
            return PropLines[propType].DisplayName;
        }

        /// <summary>
        /// The strategy receives the line's default group name and returns the group to use
        /// instead.
        /// </summary>
        public virtual string GetPropertyGroup(object propType)
        {
            var strategy = GetStrategy<IPropertyGroup>(propType);
            if (strategy != null) return strategy.GetPropertyGroupName(PropLines[propType].Group);

            return PropLines[propType].Group;
        }


        /// <summary>
        /// True only when the line allows inheritance, the value is not currently inherited, and
        /// the property is not read-only. An IAllowInherit strategy then gets the final say with
        /// that result; for example, an inherited property starts as false.
        /// </summary>
        public virtual bool CanResetPropertyValue(object propType)
        {
            bool retVal = true; //just show reset checkbox only if property is not disabled
            retVal = PropLines[propType].AllowInheritence && !BaseList.IsPropertyInherited(propType) && !IsPropertyReadOnly(propType);

            var restrictStrategy = GetStrategy<IAllowInherit>(propType);
            if (restrictStrategy != null) retVal = restrictStrategy.AllowInherit(retVal);

            return retVal;
        }


        /// <summary>
        /// Both conditions are required: the property must be editable here and the list must
        /// support as-data for it.
        /// </summary>
        public bool CanSetAsData(PropType propType)
        {
            return !IsPropertyReadOnly(propType) && BaseList.CanSetAsData(propType);
        }


        /// <summary>
        /// returns true if property value is currently inherited from its data (task element, component etc.)
        /// regardless of whether it can be set as data
        /// </summary>
        /// <param name="propType"></param>
        /// <returns></returns>
        public bool IsPropertyInheritedFromData(PropType propType)
        {
            return BaseList.IsPropertyInheritedFromData(propType);
        }

        /// <summary>
        /// Same pattern as CanSetAsData, using the list's break check.
        /// </summary>
        public bool CanBreak(object propType)
        {
            return !IsPropertyReadOnly(propType) && BaseList.CanBreakProperty(propType);
        }

        public bool IsAsDataCommandSupported(PropType propType)
        {
            return BaseList.IsAsDataCommandSupported(propType);
        }

        public virtual bool ShouldSerializeValue(object propType)
        {
            //return value to enable resetting property
            return !BaseList.IsPropertyInherited(propType);
        }

        /// <summary>
        /// The strategy receives the line's flag and may override it. The selection-wide IsReadOnly
        /// is not consulted here.
        /// </summary>
        public virtual bool IsPropertyReadOnly(object propType)
        {
            var strategy = GetStrategy<IPropertyReadOnly>(propType);
            var isReadOnly = PropLines[propType].IsReadOnly;
            if (strategy != null) return strategy.IsReadOnly(isReadOnly);

            return isReadOnly;

        }


        /// <summary>
        /// Without a strategy, zoom follows the line's EnableEdit flag.
        /// </summary>
        public virtual bool IsEnabledZoom(PropType propType)
        {
            var strategy = GetStrategy<IPropertyEnableZoom>(propType);
            if (strategy != null)
            {
                return strategy.EnableZoom();
            }
            return PropLines[propType].EnableEdit;
        }

        /// <summary>
        /// In model mode, properties without data, or marked not to show in the model, are hidden
        /// before any strategy is asked, so a strategy cannot show them.
        /// </summary>
        public virtual bool IsPropertyVisible(object propType)
        {
            if (IsModel && (!PropertyHasData(propType) || !GetMapDetails(propType).ShowInModel))
                return false;

            var strategy = GetStrategy<IPropertyVisible>(propType);
            var isVisible = PropLines[propType].IsVisible;
            if (strategy != null) return strategy.IsVisible(isVisible);

            return isVisible;
        }


        public int GetPropertyGroupLocation(object propType)
        {
            return GetMapDetails(propType).LocationInGroup;
        }
        #endregion

        #region TypeConverterStuff

        /// <summary>
        /// A type strategy wins; the result also drives converter choice and GetDefaultStorageType.
        /// </summary>
        public virtual Type GetPropertyType(object propType)
        {
            //Asks the strategy for the requested property type
            var strategy = GetStrategy<IGetPropertyType>(propType);
            if (strategy != null)
                return strategy.GetPropertyType();

            //if no strategy the property type in the epropline will be returned
            return  PropLines[propType].PropertyType;
        }

        public virtual DataTypes GetPropertyDataType(object propType)
        {
            return GetMapDetails(propType).DataType;
        }
        
        /// <summary>
        /// Order: the display strategy's converter, or the type's default converter if the strategy
        /// returns null; then a localized converter for an enum subset; then the data-type
        /// converter; then the type's default converter. Having a display strategy skips the
        /// enum-subset check.
        /// </summary>
        public virtual TypeConverter GetValueTypeConverter(object propType)
        {
            IPropertyDisplay strategy = GetStrategy<IPropertyDisplay>(propType);
            if (strategy != null)
            {
                var converter = strategy.GetConverter();
                if (converter != null) return converter;
                
                return TypeDescriptor.GetConverter(GetPropertyType(propType));
            }

            var enumSubset = GetEnumSubset(propType);
            if (enumSubset != null)
                return new LocalizationEnumConverter(GetPropertyType(propType), enumSubset);

            TypeConverter converterToReturn = DisplayConverterFactory(propType);

            if (converterToReturn == null)
                return TypeDescriptor.GetConverter(GetPropertyType(propType));

            return converterToReturn;
        }

        /// <summary>
        /// Requires Task to be non-null; for lists that are not task element lists, accessing
        /// ExpressionsCollection throws NullReferenceException.
        /// </summary>
        public virtual TypeConverter GetExpressionTypeConverter()
        {
            return new DataElementReferenceDisplayConverter(Task.ExpressionsCollection);
        }

        /// <summary>
        /// Expression converters ignore propType and always describe task expressions.
        /// </summary>
        public TypeConverter GetTypeConverter(PropType propType, bool forExpression)
        {
            TypeConverter converter;
            if (forExpression)
            {
                converter = GetExpressionTypeConverter();
            }
            else
            {
                converter = GetValueTypeConverter(propType);
            }
            return converter;
        }

        /// <summary>
        /// ComplexIsn properties get a reference converter for the matching object kind. Buffer and
        /// unlisted data types leave the converter null, so the caller falls back to the default
        /// converter.
        /// </summary>
        private TypeConverter DisplayConverterFactory(object propType)
        {
            TypeConverter converter = null;
            //handle task element reference
            if( GetPropertyType(propType) == typeof(ComplexIsn) )
            {
                converter = new ComponentElementReferenceDisplayConverter(PropListBase.PropertyTypeToMagicObject((PropType)propType), container);
            }
            else
            {
                switch (GetPropertyDataType(propType))
                {
                    case DataTypes.Buffer:
                        break;
                    case DataTypes.Typelib:
                        converter = new TypelibDisplayConverter();
                        break;
                    case DataTypes.ClassidEx:
                        converter = new ComClassDisplayConverter();
                        break;
                    case DataTypes.Placement:
                        converter = new PlacementDisplayConverter();
                        break;
                    case DataTypes.Trigger:
                        // The Trigger case casts BaseList to MagicPropListBase, which throws
                        // InvalidCastException for any other list type.
                        converter = new TriggerClassDisplayConverter(((MagicPropListBase) BaseList).Trigger as TriggerClass, Task);
                        break;
                }
            }
            return converter;
        }

        /// <summary>
        /// A strategy subset wins over the line's allowedEnumValues; a null result makes
        /// GetValueTypeConverter move on to other converters.
        /// </summary>
        public virtual IList GetEnumSubset(object propType)
        {
            IPropertyEnumSubset enumSubsetStrategy = GetStrategy<IPropertyEnumSubset>(propType);
            if (enumSubsetStrategy != null)
                return enumSubsetStrategy.GetEnumSubset();

            return PropLines[propType].allowedEnumValues;
        }

        #endregion
        
        #region UI Editor stuff


        /// <summary>
        /// The default code from the CLR type is handed to the storage strategy, which may replace
        /// it.
        /// </summary>
        public virtual char GetStorageType(PropType propType)
        {
            char storageType = GetDefaultStorageType(propType);

            IPropertyStorageType storageStrategy = GetStrategy<IPropertyStorageType>(propType);
            if (storageStrategy != null)
                return storageStrategy.GetStorageType(storageType);

            return storageType;
        }

        /// <summary>
        /// Null by default; derived classes return a value for properties that need a separate .NET
        /// type.
        /// </summary>
        public virtual string GetDotNetStorageType(PropType propType)
        {
            return null; //Returns a string with the storage type in magic but only if this property requires a seperate .net type
        }

        /// <summary>
        /// Examples: bool gives 'B', any enum or Int64 gives 'N', string gives 'A', and double
        /// falls through to ' '.
        /// </summary>
        private char GetDefaultStorageType(PropType propType)
        {
            Type t = GetPropertyType(propType);
            if (t == typeof(bool))
                return 'B';
            
            if (t.IsEnum || t == typeof(Int64) || t == typeof(UInt64) || t == typeof(short) || t == typeof(ushort) ||  t == typeof(char))
                return 'N';

            // IsAssignableFrom is true for ComplexIsn itself, for its base types and for its
            // interfaces, so a property typed as object also gets 'N'.
            if ( t.IsAssignableFrom(typeof(ComplexIsn))) //It's Task/component isn - need to set the storage type to number
                return 'N';

            if (t == typeof(string))
                return 'A';

            return ' ';
        }

        /// <summary>
        /// A strategy editor replaces the factory. A modal editor is then dropped for a read-only
        /// property, while drop-down editors stay.
        /// </summary>
        public virtual UITypeEditor GetUITypeEditor(object propType, TypeConverter valueTypeConverter,
                                                    bool forComplexValue)
        {
            UITypeEditor editor = null;

            var strategy = GetStrategy<IPropertyUIEditor>(propType);
            if (strategy != null)
            {
                editor = strategy.GetEditor();
            }
            else
            {
                editor = UIEditorFactory(propType, valueTypeConverter, forComplexValue);

            }

            if (editor != null && ((editor.GetEditStyle() == UITypeEditorEditStyle.Modal) && IsPropertyReadOnly(propType)) ) //If the editor is normal dlg we want to disabled it in ReadOnly Mode
                editor = null;
           
            return editor;
        }

        /// <summary>
        /// Complex values use the complex-value editor; other properties get an editor only for
        /// Placement, Proplist and Trigger data types, and null otherwise.
        /// </summary>
        private UITypeEditor UIEditorFactory(object propType, TypeConverter valueTypeConverter,
                                                    bool forComplexValue)
        {
            UITypeEditor editor = null;
            if (forComplexValue)
            {
                editor = GetComplexValueUIEditor(propType, valueTypeConverter);
            }
            else
            {
                switch (GetPropertyDataType(propType))
                {
                    case DataTypes.Placement:
                        editor = new PlacementUIEditor(container,(PropType) propType);
                        break;
                    case DataTypes.Proplist:
                        editor = new PropListDropDownEditor(valueTypeConverter,(PropType) propType);
                        break;
                    case DataTypes.Trigger:
                        editor = new TriggerClassUIEditor(container,(PropType) propType);
                        break;
                }
            }

            return editor;
        }

        /// <summary>
        /// Only Proplist properties get a composite converter; every other data type yields null.
        /// </summary>
        public CompositeValueConverter CompositeValueConverterFactory(PropType propType)
        {
            CompositeValueConverter converter = null;
            DataTypes type = GetPropertyDataType(propType);
            if (type == DataTypes.Proplist)
            {
                converter = new PropListValueConverter(container, propType);
            }
            return converter;
        }

        /// <summary>
        /// Returns the localized type name for integer-like, boolean and zero-terminated string
        /// data types; every other type, listed or not, returns an empty string.
        /// </summary>
        public string ValidDataType(PropType propType)
        {
            switch (GetPropertyDataType(propType))
            {
                    case DataTypes.Model:
                    case DataTypes.ListValue:
                    case DataTypes.ObjectIsn:
                    case DataTypes.Sshort:
                    case DataTypes.Ushort:
                    case DataTypes.Slong:
                    case DataTypes.Ulong:
                    case DataTypes.Schar:
                    case DataTypes.Uchar:
                    case DataTypes.NumType:
                    case DataTypes.PublicObject:
                        return Resources.Integer_s;

                    case DataTypes.Boolean:
                        return Resources.Boolean_s;

                    case DataTypes.ZString:
                        return Resources.String_s;
                    case DataTypes.None:
                    case DataTypes.LenString:
                    case DataTypes.Action:
                    case DataTypes.HyperData:
                    case DataTypes.Cookie:
                    case DataTypes.MergeData:
                    case DataTypes.MergeEvents:
                    case DataTypes.MgVar:
                    case DataTypes.ArgList:
                    case DataTypes.Placement:
                    case DataTypes.Value:
                    case DataTypes.PosLen:
                    case DataTypes.FldPhysical:
                    case DataTypes.Trigger:
                    case DataTypes.Buffer:
                    case DataTypes.Typelib:
                    case DataTypes.ClassidEx:
                    case DataTypes.UnicodeStr:
                    case DataTypes.TaskElementReference:
                    case DataTypes.TaskElementShortReference:
                    case DataTypes.CustomProperties:
                    default:
                        return "";
            }
        }

        /// <summary>
        /// Only ListValue and Boolean properties get a drop-down for complex values; otherwise null
        /// is returned.
        /// </summary>
        protected UITypeEditor GetComplexValueUIEditor(object propType, TypeConverter valueTypeConverter)
        { 
            UITypeEditor editor = null;
            MapDetails mapDetails = GetMapDetails(propType);
            if ( mapDetails.DataType == DataTypes.ListValue || 
                 mapDetails.DataType == DataTypes.Boolean)
            {
                editor = new ComplexValueDropDownEditor(valueTypeConverter);
            }
            return editor;
        }
        #endregion

        /// <summary>
        /// Outside model mode, the strategy receives the line's HasExpression flag and may override
        /// it; in model mode the answer is always false.
        /// </summary>
        public virtual bool PropertyHasExpression(object propType)
        {
            //properties from model definition file has no expressions
            if (!IsModel)
            {
                var strategy = GetStrategy<IPropertyHasExpression>(propType);
                var retVal = PropLines[propType].HasExpression;
                if (strategy != null)
                    return strategy.PropertyHasExpression(retVal);
                return retVal;
            }

            return false;
        }

        /// <summary>
        /// ObjectProperties is excluded even though its data type is Proplist.
        /// </summary>
        public virtual bool PropertyHasCompositeValue(PropType propType)
        {
            //by default - if the property has proplist type
            return ((GetPropertyDataType(propType) == DataTypes.Proplist)) && 
                   (propType != PropType.ObjectProperties); //Animation and BoundItems does not need special handling others need to override this
        }

        /// <summary>
        /// A data strategy replaces the line's HasData flag outright instead of adjusting it.
        /// </summary>
        public virtual bool PropertyHasData(object propType)
        {
            var strategy = GetStrategy<IPropertyHasData>(propType);
            if (strategy != null)
                return strategy.PropertyHasData();

            return PropLines[propType].HasData;
        }

        #endregion // implementation of ICustomTypeDescriptor


        


        /// <summary>
        /// TryGetValue leaves strategy null on a miss, and "as" gives null when the object does not
        /// implement T. Either way, callers take their default path. A null propType throws
        /// ArgumentNullException from the dictionary.
        /// </summary>
        public T GetStrategy<T>(object propType) where T : class
        {
            object strategy;
             strategies.TryGetValue(propType, out strategy);
            return strategy as T;
        }

        /// <summary>
        /// Task may be null here; the project manager receives it as is.
        /// </summary>
        protected bool BelongsToCurrentTask
        {
            get { return ProjectManager.Instance.IsCurrentTask(Task); }
        }

        /// <summary>
        /// Complex values return the whole value and expression pair; otherwise the validation id
        /// selects either the expression number or the plain value.
        /// </summary>
        public object GetPreviousValue(PropertyValidationId validationId, bool isComplexValue)
        {
            PropType propType = validationId.PropType;

            if (isComplexValue)
            {
                return GetPropertyComplexValue(propType);
            }
            else
            {
                return GetPropertyValueOrExpression(propType, validationId.IsForExpression);
            }
        }

        public object GetPropertyValueOrExpression(PropType propType, bool isForExpression)
        {
            return isForExpression ? GetPropertyExpression(propType) : GetPropertyValue(propType);
        }

        /// <summary>
        /// For expressions, newValue must be a boxed int, or the unboxing cast throws
        /// InvalidCastException; values go through the full set sequence as not coming from the
        /// grid.
        /// </summary>
        public void SetPropertyValueOrExpression(PropType propType, object newValue, bool isForExpression)
        {
            if (isForExpression)
            {
                SetPropertyExpression(propType, (int)newValue);
            }
            else 
            {
                SetPropertyValue(propType, newValue, false);
            }
        }


        /// <summary>
        /// Properties count as mergeable unless a strategy says otherwise.
        /// </summary>
        public virtual bool PropertyIsMergable(object propType)
        {
            IPropertyMergable strategy = GetStrategy<IPropertyMergable>(propType);
            return strategy == null || strategy.IsPropertyMergable();
        }

        internal string GetAsDataString(bool specialDisplay,object propType)
        {
            // The marker appears only when all of these hold: special display, model mode, an
            // ancestor value flagged as data, and a Data property in the model. The cast requires
            // BaseList to be a MagicPropList whenever the earlier conditions pass.
            if (specialDisplay && IsModel && (BaseList.GetPropertyFromAncestor(propType).IsAsData && ((MagicPropList)BaseList).IsPropertyExistsInModel(PropType.Data)))
            {
                return "[" + Resources.AsData_s + "]";
            }
            return null;
        }
    }
}
