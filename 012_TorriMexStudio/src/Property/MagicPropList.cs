/*
 * Combines two sources of broken (overridden) properties behind one composite dictionary. The
 * first is data-managed properties opened against a parent handle and primary isn; the second is
 * virtual properties created through a factory and fed by another object's change notifications.
 * CreateDataProperties and CreateVirtualProperties each add their dictionary to the composite, and
 * GetDictionaryForKey sends each key to the virtual dictionary when it is in the virtual set, else
 * to the data one. Setting a value or expression, or resetting to as-data, breaks the property,
 * writes it back through UpdateValue and raises PropertyValueChangedEventArgs carrying the new
 * property and a copy taken before the change. Close and Dispose release the data managers and the
 * change subscription.
 */
using System;
using System.Collections.Generic;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using System.ComponentModel;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using log4net;
using System.Reflection;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Property
{
    /// <summary>
    /// Property list whose broken properties can be split between a data-backed store and a virtual
    /// store; either store is optional and is attached after construction.
    /// </summary>
    public class MagicPropList : MagicPropListBase, IDisposable
    {
	    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType); 

        /// <summary>
        /// Virtual so that subclasses can log under their own logger.
        /// </summary>
        public virtual ILog Log
        {
            get { return log; }
        }

        /// <summary>
        /// Property name passed in the change event when only a property's expression changes, as
        /// opposed to its value.
        /// </summary>
        public const string PropertyExpression = "PropertyExpression";

        /// <summary>
        /// The name the list raises a property value change under: the form designer's controls
        /// listen to their model's list by it.
        /// </summary>
        public const string WEAK_EVENT_CONTROL_NAME = "PropertyValue";

        /// <summary>
        /// Holds a PropListInfo element manager and a data-backed broken-properties dictionary,
        /// both opened on the same parentHandle and primaryIsn. CreateBrokenProperties must run
        /// before BrokenProperties or Close are used, because Close dereferences the dictionary
        /// without a null check.
        /// </summary>
        protected class DataManagedProperties
        {
            private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType); 

            private SingleElementManager<PropListInfo> propListInfo;
            private PropertiesDataElementsDictionary brokenDataProperties;

            public virtual ILog Log
            {
                get { return log; }
            }

            public int Handle
            {
                get { return propListInfo.Handle; }
            }

            public event SetDirtyDelegate DirtyDataPropertiesEvent;
            public IPropertiesDictionary BrokenProperties { get { return brokenDataProperties; } }


            private int primaryIsn;
            public int PrimaryIsn { get { return primaryIsn; } }

            private int parentHandle;
            public int ParentHandle { get { return parentHandle; } }

            /// <summary>
            /// Assigned from outside; Close shuts it down only when the broken properties also
            /// contain MergeTags.
            /// </summary>
            public MergeDataMultipleElementManager MergeDataElementManager { get; set; }

            /// <summary>
            /// Opens and initialises the PropListInfo at once, so Handle and ModelType are usable
            /// straight after construction.
            /// </summary>
            public DataManagedProperties(int parentHandle, int primaryIsn)
            {
                this.parentHandle = parentHandle;
                this.primaryIsn = primaryIsn;
                propListInfo = new SingleElementManager<PropListInfo>(() => new PropListInfo(), DllObjectType.PropertyList, Log);
                propListInfo.Open(parentHandle, primaryIsn, DllObjectType.PropertyList);
                propListInfo.InitData();
            }

            /// <summary>
            /// The dictionary gets the owning list's GetDictionaryForKey and its IgnoreProperties
            /// set as they are at this moment.
            /// </summary>
            public void CreateBrokenProperties(MagicPropList propList)
            {
                brokenDataProperties = new PropertiesDataElementsDictionary((h, s) => new Property(),
                    Log, propList, propList.GetDictionaryForKey);
                brokenDataProperties.IgnoreProperties = propList.IgnoreProperties;

                brokenDataProperties.Open(parentHandle, primaryIsn, DllObjectType.Property);
                brokenDataProperties.InitData();
                // Subscribed only after InitData, so collection changes raised while the data
                // loads do not mark anything dirty.
                brokenDataProperties.CollectionChanged += brokenProperties_CollectionChanged;
            }

            public ModelType ModelType { get { return propListInfo.Element.ModelType; } }

            /// <summary>
            /// Any add, remove or replace in the data-backed dictionary is reported as dirty; the
            /// event args are not inspected.
            /// </summary>
            void brokenProperties_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
            {
                if (DirtyDataPropertiesEvent != null)
                {
                    DirtyDataPropertiesEvent();
                }
            }

            /// <summary>
            /// The handler is detached before the dictionary closes, so closing does not raise a
            /// dirty notification.
            /// </summary>
            public void Close()
            {
                propListInfo.Close();
                brokenDataProperties.CollectionChanged -= brokenProperties_CollectionChanged;
                if ((brokenDataProperties.ContainsKey(PropType.MergeTags)) &&
                    (MergeDataElementManager != null))
                {
                    MergeDataElementManager.Close();
                }
                brokenDataProperties.Close();
            }

        }

        /// <summary>
        /// Virtual-store counterpart of DataManagedProperties: an in-memory dictionary with no
        /// handle, whose properties come from the given factory.
        /// </summary>
        private class VirtualProperties
        {
            private BasicPropertiesDictionary brokenDataProperties;

            public BasicPropertiesDictionary BrokenProperties { get { return brokenDataProperties; } }

            public VirtualProperties(MagicPropList propList, IPropertyFactory propertyFactory)
            {
                brokenDataProperties = new BasicPropertiesDictionary(propList.GetDictionaryForKey, propertyFactory);
            }
        }

        private DataManagedProperties dataProperties;
        private VirtualProperties virtualBrokenProperties;
        private INotifyPropertyChanged notifiedObject;
        /// <summary>
        /// Starts empty so that, until CreateVirtualProperties replaces it, GetDictionaryForKey
        /// sends every key to the data dictionary.
        /// </summary>
        private HashSet<PropType> virtualProperties = new HashSet<PropType>();

        public HashSet<PropType> IgnoreProperties
        {
            get { return ignoreProperties; }
            set { ignoreProperties = value; }
        }

        private HashSet<PropType> ignoreProperties = new HashSet<PropType>();
        /// <summary>
        /// The cast holds as long as brokenProperties is the CompositePropertiesDictionary built by
        /// the CreateBrokenProperties override below.
        /// </summary>
        private CompositePropertiesDictionary BrokenProperties { get { return (CompositePropertiesDictionary)brokenProperties; } }

        protected DataManagedProperties DataProperties
        {
            get { return dataProperties; }
            set { dataProperties = value; }
        }

        /// <summary>
        /// Null until CreateDataProperties runs and again after Close.
        /// </summary>
        private IPropertiesDictionary BrokenDataProperties
        {
            get
            {
                if (dataProperties != null)
                {
                    return dataProperties.BrokenProperties;
                }
                return null;
            }
        }

        /// <summary>
        /// Null until CreateVirtualProperties runs and after ClearVirtualBrokenProperties or
        /// Dispose.
        /// </summary>
        private BasicPropertiesDictionary BrokenVirtualProperties
        {
            get
            {
                if (virtualBrokenProperties != null)
                {
                    return virtualBrokenProperties.BrokenProperties;
                }
                return null;
            }
        }

        private object ParentPropertyListContainer { get; set; }

        /// <summary>
        /// Throws NullReferenceException when no data properties exist, including after Close.
        /// </summary>
        public int Handle { get { return DataProperties.Handle; } }

        public MagicPropList()
            : base()
        {
        }

        public MagicPropList(ModelType model) :
            base(model)
        {
        }

        /// <summary>
        /// ParentPropList defaults are looked up only after DataProperties is assigned, so
        /// ModelType here is read from the loaded PropListInfo rather than from the modelType
        /// field.
        /// </summary>
        public void CreateDataProperties(int parentHandle, int primaryIsn, SetDirtyDelegate setDirtyDelegate)
        {
            DirtyPropertiesEvent += setDirtyDelegate;

            DataProperties = new DataManagedProperties(parentHandle, primaryIsn);
            DataProperties.CreateBrokenProperties(this);

            DataProperties.DirtyDataPropertiesEvent += DataProperties_DirtyDataPropertiesEvent;

            parentPropList = StudioSystem.DefaultPropLists[ModelType];

            BrokenProperties.AddPropertiesDictionary(dataProperties.BrokenProperties);
        }

        void DataProperties_DirtyDataPropertiesEvent()
        {
            OnDirtyPropertiesEvent();
        }

        /// <summary>
        /// The virtual dictionary is added to the composite, and virtualProperties is assigned,
        /// before the loop. That way any property broken during the loop is routed by
        /// GetDictionaryForKey into the virtual dictionary.
        /// </summary>
        public void CreateVirtualProperties(INotifyPropertyChanged obj, IPropertyFactory propertyFactory,
            HashSet<PropType> virtualProperties)
        {
            this.virtualBrokenProperties = new VirtualProperties(this, propertyFactory);
            BrokenProperties.AddPropertiesDictionary(this.virtualBrokenProperties.BrokenProperties);
            this.virtualProperties = virtualProperties;
            foreach (PropType propKey in virtualProperties)
            {
                if (propertyFactory.ShouldBreakOnCreation(propKey, this))
                {
                    BreakProperty(propKey);
                }
            }
            notifiedObject = obj;
            // Only one source object is tracked; a second call overwrites notifiedObject without
            // detaching the previous subscription.
            obj.PropertyChanged += container_VirtualPropertyChanged;
        }

        public void SetParentPropertyListContainer(object o)
        {
            ParentPropertyListContainer = o;
        }

        /// <summary>
        /// Makes every property key of the model virtual; it reads the modelType field directly
        /// rather than the ModelType property.
        /// </summary>
        public void CreateVirtualProperties(INotifyPropertyChanged obj, IPropertyFactory propertyFactory)
        {
            HashSet<PropType> allPropertiesForType = StudioSystem.GetAllModelsPropKeys(modelType);
            CreateVirtualProperties(obj, propertyFactory, allPropertiesForType);
        }

        /// <summary>
        /// Only PropertyValueChangedEventArgs for keys in the virtual set are re-raised; plain
        /// PropertyChangedEventArgs and other keys are dropped.
        /// </summary>
        void container_VirtualPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyValueChangedEventArgs valueEvArgs = e as PropertyValueChangedEventArgs;
            if ((valueEvArgs != null) && (virtualProperties != null) && (virtualProperties.Contains(valueEvArgs.PropType)))
            {
                OnPropertyChanged(sender, e);
            }
        }

        /// <summary>
        /// After this, Handle throws and ModelType falls back to the base value; a second call does
        /// nothing.
        /// </summary>
        public void Close()
        {
            if (dataProperties != null)
            {
                dataProperties.Close();
                dataProperties = null;
            }
        }

        public override ModelType ModelType
        {
            get
            {
                if (dataProperties != null)
                {
                    return dataProperties.ModelType;
                }
                else
                {
                    return base.ModelType;
                }
            }
            // Writes only the field, so while data properties exist the getter keeps returning the
            // loaded model type.
            set
            {
                modelType = value;
            }
        }

        /// <summary>
        /// Booleans become "1" or "0" and list values are printed as their integer, e.g. true gives
        /// "1". StringToValue reads these back: "1" is greater than 0, so it yields true.
        /// </summary>
        public string ValueToString(Property prop, object value)
        {
            MapDetails prop_details = GetMapDetails(prop.propType);
            if (prop_details.DataType == DataTypes.Boolean)
            {
                value = ((bool)value) ? 1 : 0;
            }
            else if (prop_details.DataType == DataTypes.ListValue)
            {
                value = (int)value;
            }
            return value.ToString();
        }

        /// <summary>
        /// For Proplist properties the pointer value is read as a ModelType number. TypeNone yields
        /// an empty list. Generic yields a DotNetPropList whose changes are forwarded. Any other
        /// model yields a secondary list opened under this list's Handle, with the property type as
        /// its primary isn.
        /// </summary>
        public override object UnmarshalValue(Property prop, IntPtr val)
        {
            object result = null;
            DataTypes currentValueType = GetMapDetails(prop.propType).DataType;
            if (currentValueType == DataTypes.Proplist)
            {
                switch ((ModelType)(int)val)
                {
                    case ModelType.TypeNone:
                        result = new MagicPropList((ModelType)(int)val);
                        break;
                    case ModelType.Generic:
                        result = new DotNetPropList(this.Handle, OnDirtyPropertiesEvent, this);
                        ((DotNetPropList)result).PropertyChanged += new PropertyChangedEventHandler(DotNetPropList_PropertyChanged);
                        break;
                    default:
                        result = CreateSecondaryPropList((ModelType)(int)val);
                        ((MagicPropList)result).CreateDataProperties(Handle, (int)prop.propType, prop.SetDirtyDelegate);
                        break;
                }
            }
            else
            {
                result = base.UnmarshalValue(prop, val);
            }
            return result;
        }

        /// <summary>
        /// When the new model has a Trigger property, TriggerType and TriggerValue become virtual
        /// on the secondary list. This list is the source of their change notifications.
        /// </summary>
        protected virtual object CreateSecondaryPropList(ModelType val)
        {
            var propList = new MagicPropList(val);
            if (propList.IsPropertyExistsInModel(PropType.Trigger))
            {
                propList.CreateVirtualProperties(this, new SecondaryListPropertyFactory(PropType.Trigger),
                    new HashSet<PropType>() { PropType.TriggerType, PropType.TriggerValue });
            }
            return propList;
        }

        void DotNetPropList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(sender, e);
        }

        /// <summary>
        /// Parse failures are not reported: TryParse leaves the default, so "abc" for a Sshort
        /// gives 0. For Boolean, "2" gives true and "0" or "-1" give false. An empty string for a
        /// char type gives '\0'. ListValue without an EnumType, and the reference, model, custom
        /// and None types, return null.
        /// </summary>
        public object StringToValue(Property prop, string str)
        {
            object result = null;
            MapDetails prop_details = GetMapDetails(prop.propType);
            DataTypes propDataType = prop_details.DataType;
            long longTmp;
            int intTmp;

            switch (propDataType)
            {
                case DataTypes.ListValue:
                    if (prop_details.EnumType != null)
                    {
                        int.TryParse(str, out intTmp);
                        result = Enum.ToObject(prop_details.EnumType, intTmp);
                    }
                    else
                    {
                        result = null;
                    }
                    break;
                case DataTypes.Sshort:
                    short shortTmp;
                    short.TryParse(str, out shortTmp);
                    result = shortTmp;
                    break;
                case DataTypes.Ushort:
                    ushort ushortTmp;
                    ushort.TryParse(str, out ushortTmp);
                    result = ushortTmp;
                    break;
                case DataTypes.Slong:
                case DataTypes.ObjectIsn:
                    long.TryParse(str, out longTmp);
                    result = longTmp;
                    break;
                case DataTypes.Ulong:
                    ulong ulongTmp;
                    ulong.TryParse(str, out ulongTmp);
                    result = ulongTmp;
                    break;
                case DataTypes.Schar:
                case DataTypes.Uchar:
                    char charTmp = '\0';
                    if (str.Length > 0)
                    {
                        charTmp = str[0];
                    }
                    result = charTmp;
                    break;
                case DataTypes.ZString:
                    result = str;
                    break;
                case DataTypes.Boolean:
                    int.TryParse(str, out intTmp);
                    result = (intTmp > 0);
                    break;
                case DataTypes.UnicodeStr:
                    result = str;
                    break;
                case DataTypes.None:
                case DataTypes.Model:
                case DataTypes.TaskElementReference:
                case DataTypes.TaskElementShortReference:
                case DataTypes.CustomProperties:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Nested property lists cannot be compared by value, so they are always treated as
        /// changed. The ancestor property is copied before the base setter runs, so the event
        /// carries the value as it was before the change.
        /// </summary>
        protected override void SetPropertyValue<T>(object propType, T value)
        {
            if (IsPropertyExistsInModel((PropType)propType))
            {
                bool shouldUpdate = false;
                if (this.GetMapDetails(propType).DataType == DataTypes.Proplist)
                {
                    shouldUpdate = true;
                }
                else
                {
                    shouldUpdate = PropValueChanged(propType, value);
                }
                if (shouldUpdate)
                {
                    PropertyBase originalProp = this.GetPropertyFromAncestor(propType);
                    PropertyBase originalPropCopy = CloneProperty(originalProp);
                    base.SetPropertyValue(propType, value);
                    // If the list was disposed by the time base.SetPropertyValue returns, the
                    // broken-properties update and the event are skipped.
                    if (disposed)
                    {
                        return;
                    }
                    PropertyBase brokenProp = GetBrokenProperty(propType);
                    // An explicit set clears the as-data flag.
                    brokenProp.IsAsData = false;
                    if (!IgnoreUpdate((PropType)propType))
                    {
                        brokenProperties.UpdateValue(propType, brokenProp);
                    }
                    // No event is raised when there is no ancestor property or when it is bound.
                    if ((originalProp != null) && !(originalProp is PropertyWithBinding))
                    {
                        OnPropertyChanged(this, new PropertyValueChangedEventArgs("PropertyValue", propType, brokenProp, originalPropCopy));
                    }
                }
            }
        }

        /// <summary>
        /// A column's Width set while events can be raised is not pushed into the dictionary; the
        /// change event is still raised.
        /// </summary>
        private bool IgnoreUpdate(PropType propType)
        {
            return (CanRaiseEvents && propType == PropType.Width && ModelType.IsColumn());
        }

        /// <summary>
        /// An inherited value is read before BreakProperty and copied into the broken property, so
        /// overriding the expression keeps the value the list showed. Nothing is updated or raised
        /// when the expression is already equal.
        /// </summary>
        public override void SetPropertyExpression(object propType, int expression)
        {
            bool isInherited = IsPropertyInherited(propType) || IsPropertyInheritedFromData(propType);
            object originalVal = null;
            if (isInherited)
            {
                originalVal = GetPropertyValue(propType);
            }
            PropertyBase broken = this.BreakProperty(propType);
            broken.IsAsData = false;
            if (isInherited)
            {
                broken.SetValue<object>(originalVal);
            }
            if (broken.Expression != expression)
            {
                PropertyBase brokenOriginal = CloneProperty(broken);
                broken.Expression = expression;
                brokenProperties.UpdateValue(propType, broken);
                if ((broken != null) && !(broken is PropertyWithBinding))
                {
                    OnPropertyChanged(this, new PropertyValueChangedEventArgs(PropertyExpression, propType, broken, brokenOriginal));
                }
            }
        }

        public override IPropertiesDictionary CreateBrokenProperties()
        {
            return new CompositePropertiesDictionary();
        }

        /// <summary>
        /// Keys outside the virtual set go to the data dictionary, which is null when no data
        /// properties exist.
        /// </summary>
        private IPropertiesDictionary GetDictionaryForKey(object key)
        {
            if (virtualProperties.Contains((PropType)key))
            {
                return BrokenVirtualProperties;
            }
            return BrokenDataProperties;
        }

        /// <summary>
        /// A container set through SetParentPropertyListContainer must be a
        /// VariableOperationCommon, or the cast throws. Its field's property list takes precedence
        /// over the base parent when the field is non-null.
        /// </summary>
        public override PropListBase ParentPropList
        {
            get
            {
                if (ParentPropertyListContainer != null)
                {
                    Fld parentFld = ((VariableOperationCommon)ParentPropertyListContainer).Fld;
                    if (parentFld != null)
                    {
                        return parentFld.PropList;
                    }
                }
                return base.ParentPropList;
            }
        }

        bool disposed = false;

        /// <summary>
        /// Unlike Close, this keeps the dataProperties reference; repeated calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                if (dataProperties != null)
                {
                    dataProperties.Close();
                }
                if (notifiedObject != null)
                {
                    notifiedObject.PropertyChanged -= container_VirtualPropertyChanged;
                }
                if (virtualBrokenProperties != null)
                {
                    virtualBrokenProperties = null;
                }
            }
            disposed = true;
        }


        /// <summary>
        /// Only Trigger has a default object; every other type returns null.
        /// </summary>
        public virtual object GetPropertyDefaultObject(PropType propType)
        {
            if (propType == PropType.Trigger)
            {
                return new TriggerClass(null);
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Afterwards GetDictionaryForKey returns null for keys in the virtual set.
        /// </summary>
        public void ClearVirtualBrokenProperties()
        {
            virtualBrokenProperties = null;
        }

        /// <summary>
        /// True only when the model has a Data property and its key's Parent is non-zero.
        /// </summary>
        public bool DataIsFromDifferentTask
        {
            get
            {
                ReferencedKey dataKey = null;
                if (IsPropertyExistsInModel(PropType.Data))
                    dataKey = this.Data;

                return dataKey != null && dataKey.Parent != 0;
            }
        }

        /// <summary>
        /// Pushes the current broken property back into the dictionary, for changes made to the
        /// property object directly.
        /// </summary>
        internal void UpdateValue(PropType propType)
        {
            PropertyBase prop = GetBrokenProperty(propType);
            brokenProperties.UpdateValue(propType, prop);
        }

        /// <summary>
        /// Returns the linked as-data property type, or None when the type has no map details or is
        /// not in this model.
        /// </summary>
        public PropType PropFldRelated(PropType propType)
        {
            MapDetails details = GetMapDetails(propType);
            if ((details != null) && (IsPropertyExistsInModel(propType)))
            {
                return details.AsDataProp;
            }
            else
            {
                return PropType.None;
            }
        }

        public override bool IsAsDataCommandSupported(PropType propType)
        {
            return (PropFldRelated(propType) != PropType.None);
        }

        /// <summary>
        /// Allowed when the type supports as-data and is either not broken or not already as-data.
        /// </summary>
        public override bool CanSetAsData(PropType propType)
        {
            PropertyBase brokenProperty = GetBrokenProperty(propType);
            return IsAsDataCommandSupported(propType) && ((brokenProperty == null) || (!brokenProperty.IsAsData));
        }

        /// <summary>
        /// The current value is saved before anything is removed. A property that is not inherited
        /// is unbroken and then broken afresh with IsAsData set. When an ancestor property existed,
        /// the event is raised only if the value now differs from the saved one; otherwise it is
        /// always raised.
        /// </summary>
        public override void ResetToAsData(PropType propType)
        {
            // backup the broken value if exists and unbreak the property            
            object backup = GetPropertyValue(propType);

            PropertyBase originalProp = this.GetPropertyFromAncestor(propType);
            if (!IsPropertyInherited(propType))
            {
                brokenProperties.Remove(propType);
            }

            PropertyBase originalPropCopy = CloneProperty(originalProp);
            bool shouldUpdate = true;
            PropertyBase brokenProp = BreakProperty(propType);
            brokenProp.IsAsData = true;
            brokenProperties.UpdateValue(propType, brokenProp);

            if (originalPropCopy != null)
            {
                shouldUpdate = PropValueChanged(propType, backup);
            }
            if (shouldUpdate && (brokenProp != null) && !(brokenProp is PropertyWithBinding))
            {
                OnPropertyChanged(this, new PropertyValueChangedEventArgs("PropertyValue", propType, brokenProp, originalPropCopy));
            }
        }
    }
}
