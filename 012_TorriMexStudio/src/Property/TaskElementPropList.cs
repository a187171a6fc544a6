/*
 * A property list for a task's controls and fields that resolves properties through the variable
 * attached by the Data property. Writing Data runs SetVee again, which turns the referenced key
 * into a vee reference that Fld reads lazily. For properties that may be taken as data,
 * GetPropertyFromAncestor walks this list and its parents, then the variable's secondary list or
 * field list, and maps property ids to their as-data counterparts when it reaches a field list.
 * The class also builds Task-bound objects when unmarshalling merge data, argument lists, custom
 * properties, custom validators and triggers, and it gives secondary lists virtual trigger
 * properties.
 */
using System;
using System.Collections.Generic;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Picture;
using TorriMex.Studio.Program;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property
{
    public class TaskElementPropList : MagicPropList
    {
        #region Members

        /// <summary>
        /// Cached reference to the variable named by Data; it is null until SetVee finds one.
        /// </summary>
        TaskElementReference veeReference;
        /// <summary>
        /// One static property reused by every instance. Its value is overwritten on each
        /// GetDummyHorizontalAlignmentProperty call, so it always holds the alignment from the
        /// latest call.
        /// </summary>
        static PropertyBase dummyHorizontalAlignmentProperty = null;

        #endregion //Members

        #region Properties

        public Task Task { get; set; }

        #endregion // Properties

        #region Ctor

        public TaskElementPropList(Task task, ModelType model)
            : base(model)
        {
            Task = task;
        }

        public TaskElementPropList(Task task)
        {
            Task = task;
        }

        #endregion // Ctor

        #region Methods

        /// <summary>
        /// Typed reads go through GetPropertyFromAncestor, so as-data resolution applies to them as
        /// well.
        /// </summary>
        protected override T GetPropertyValue<T>(object propType)
        {
            return GetPropertyFromAncestor(propType).GetTypedValue<T>();
        }

        /// <summary>
        /// Gets "dummy" property containing alignment property.
        /// Used to force defualt data type alignment in case project is not Hebrew but
        /// property of field may be Hebrew. <see cref="dummyHorizontalAlignmentProperty"/>
        /// </summary>
        /// <returns></returns>
        PropertyBase GetDummyHorizontalAlignmentProperty()
        {
            // If the picture for this list's Attribute and Format has Hebrew details, the default
            // is RIGHT; otherwise it is LEFT.
            AlignmentTypeHori defaultAlignment = (new PictureData(Attribute, Format, Task, -1, false).PicDetails.Hebrew != 0) ? 
                AlignmentTypeHori.RIGHT : AlignmentTypeHori.LEFT;

            if (dummyHorizontalAlignmentProperty == null)
                dummyHorizontalAlignmentProperty = new Property(PropType.HorizontalAlignment);

            dummyHorizontalAlignmentProperty.SetValue<AlignmentTypeHori>(defaultAlignment);

            return dummyHorizontalAlignmentProperty;
        }

        /// <summary>
        /// Properties that are not as-data use the base lookup. For an as-data property, the loop
        /// returns the first property it finds that is not marked as-data. A missing property moves
        /// the search to the parent list; a property marked as-data, or a list with no parent,
        /// sends the search to the variable's lists.
        /// </summary>
        public override PropertyBase GetPropertyFromAncestor(object propType)
        {
            MagicPropListBase propListForPropValue = this;
            var prop = (PropType)propType;

            // True only until the first move to the variable's lists: that first move may try the
            // secondary property list, while later moves go straight to the field list.
            bool shouldStartLookInAsData = true;
            if (IsAsDataProp(prop))
            {
                do
                {
                    var propertyFromList = propListForPropValue.GetBrokenProperty(prop);
                    if (propertyFromList != null && !propertyFromList.IsAsData) 
                    {
                        #region Used to force defualt data type alignment in case project is not hebrew but property of field may be hebrew

                        // Applies only in a Hebrew environment, for an edit model reading from a
                        // field list whose attribute is ALPHA or UNICODE. In that case the
                        // horizontal alignment is replaced by the dummy default taken from the
                        // picture.
                        if (StudioEnvironment.IsHebrew && ModelType.IsEdit() && propListForPropValue.ModelType == ModelType.Field)
                        {
                            var fieldAttribute = Attribute;
                            if (fieldAttribute == StorageAttributeType.ALPHA ||
                                fieldAttribute == StorageAttributeType.UNICODE)
                                if (prop == PropType.HorizontalAlignment)
                                    propertyFromList = GetDummyHorizontalAlignmentProperty();
                        }

                        #endregion //Used to force defualt data type alignment in case project is not hebrew but property of field may be hebrew

                        return propertyFromList;
                    }

                    //if the property does not exist or explicitly specified as as data let the parent property list to handle this property
                    if (propertyFromList != null && propertyFromList.IsAsData)
                        shouldStartLookInAsData = false;

                    // A missing property climbs to the parent list first; the variable's lists are
                    // used only when there is no parent.
                    if (propertyFromList == null)
                    {
                        var parentList = (MagicPropListBase)propListForPropValue.ParentPropList;
                        if (parentList != null)
                        {
                            propListForPropValue = parentList;
                            continue;
                        }
                    }

                    // Example: for a control with Data attached and Model set, when the property
                    // is absent here and there is no parent, the search goes to the matching
                    // secondary list first. If that list also lacks the property and has no
                    // parent, the next move returns the field list.
                    propListForPropValue = GetPropertyListFromVariable(shouldStartLookInAsData);
                    shouldStartLookInAsData = false;
                    // With no variable, the last lookup result is returned, which can be null or a
                    // property marked as-data.
                    if (propListForPropValue == null)
                        return propertyFromList;
                    // On entering the field list, prop is switched to its as-data counterpart from
                    // the map, and later iterations keep using the switched id.
                    if (propListForPropValue.ModelType == ModelType.Field)
                    {
                        //in case the list is field list let's check first the property map as data
                        prop = GetMapDetails(prop).AsDataProp;
                    }
                }
                while (propListForPropValue != null);
                return null;
            }
            return base.GetPropertyFromAncestor(propType);
        }

        /// <summary>
        /// if lookInSecondaryPropertyList is true, everytime the method is called it will keep going up in the tree structure of the secondary proplist
        /// if lookInSecondaryPropertyList it will return only the field info
        /// </summary>
        /// <param name="lookInSecondaryPropertyList"></param>
        /// <returns></returns>
        private MagicPropListBase GetPropertyListFromVariable(bool lookInSecondaryPropertyList)
        {
            MagicPropListBase list = null;
            if (HasValidVariable)
            {
                if (lookInSecondaryPropertyList)
                {
                    if (Model != null)          //Control has model
                        list = GetSecondaryPropertyList();
                }

                if (list == null)
                    list = Fld.PropList;
            }
            return list;
        }

        /// <summary>
        /// Check the secondary property list of the variable and returns it if exists
        /// </summary>
        /// <returns></returns>
        private MagicPropListBase GetSecondaryPropertyList()
        {
            // Returns a secondary list only when its ModelType matches this list's; otherwise it
            // returns null, and callers fall back to the field list.
            if (Model.PropId != PropType.VeeFieldInfoModel) //veeFieldInfoModel has no secondaryPropertyList
            {
                // The field's data handle is opened before the field's property values are read.
                Fld.Dbh.Open();
                MagicPropListBase SecondaryPropertyList;

                // The secondary list is read from the field's own list or, when that property is
                // inherited, from the field list's parent.
                if (!(Fld.PropList.IsPropertyInherited(Model.PropId))) //If inherited, take from parent
                    SecondaryPropertyList = Fld.PropList.GetPropertyValue(Model.PropId) as MagicPropListBase;
                else
                    SecondaryPropertyList = Fld.PropList.ParentPropList.GetPropertyValue(Model.PropId) as MagicPropListBase;
                if (SecondaryPropertyList.ModelType == ModelType)
                    return SecondaryPropertyList;
            }
            
            return null;
        }

        bool HasValidVariable
        {
            get { return Fld != null; }
        }
        /// <summary>
        /// A control whose Model is single-line and that has a variable uses the variable's
        /// matching secondary list as its parent, so ordinary inheritance also flows from that
        /// list. Every other case uses the base parent.
        /// </summary>
        public override PropListBase ParentPropList
        {
            get
            {
                var model = GetBrokenProperty(PropType.Model);
                if (model != null)
                {
                    var mgModel = model.GetTypedValue<MgModel>();

                    //Description model type is single line or multi line
                    //Only when the description type is single line or multi line we get the secondary proplist of the descriptor
                    if (mgModel != null && mgModel.Type == MgModelType.TYPE_SINGLELINE && HasValidVariable)
                    {
                        var sourcePropList = GetSecondaryPropertyList();
                        if (sourcePropList != null)
                            return sourcePropList;
                    }
                }
                return base.ParentPropList;
            }
        }

        /// <summary>
        /// While no variable is cached, every read runs SetVee again. Null means there is no Data
        /// key, the key has no referenced element, or the referenced element is not a Vee.
        /// </summary>
        public Fld Fld
        {
            get
            {
                if (veeReference == null)
                {
                    SetVee();
                }

                var vee = veeReference != null ? veeReference.ReferencedElement as Vee : null;

                if (vee == null)
                {
                    return null;
                }

                return vee.VeeFld;
            }
        }

        /// <summary>
        /// checks if it is allowed to treat the property as-data
        /// </summary>
        public bool IsAsDataProp(PropType propType)
        {
            // Both conditions must hold: the property has a field relation, and this list is a
            // control with Data attached.
            return (PropFldRelated(propType) != 0) && IsAsDataList;
        }


        /// <summary>
        /// checks if it is allowed to treat the property list as-data
        /// </summary>
        bool IsAsDataList
        {
            get
            {
                if (ModelType.IsModelCtrl() && IsPropertyExistsInModel(PropType.Data))  //Control has data property
                {
                    // Only an Isn above zero counts as attached data.
                    if (Data != null && Data.Isn > 0) //Data is attached
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// The map's data type picks the conversion. The listed types are built for this list's
        /// Task, and every other type uses the base unmarshalling.
        /// </summary>
        public override Object UnmarshalValue(Property prop, IntPtr val)
        {
            switch (GetMapDetails(prop.propType).DataType)
            {
                case DataTypes.MergeData:
                    // The merge data manager is created once on DataProperties and then reused;
                    // later calls only initialise its data again.
                    if (DataProperties.MergeDataElementManager == null)
                    {
                        DataProperties.MergeDataElementManager = new Program.Forms.MergeDataMultipleElementManager(DataProperties.PrimaryIsn, DataProperties.ParentHandle, Task);
                    }
                    else
                    {
                        DataProperties.MergeDataElementManager.InitData();
                    }

                    return DataProperties.MergeDataElementManager;
                case DataTypes.ArgList:
                    // UnMarshalAndFreeConvertible is given a factory that creates the target
                    // object for Task, and it reads the native structure at val into that object.
                    return MarshalObject.UnMarshalAndFreeConvertible<StudioDllWrapper.ARGUMENT_LIST>((IntPtr _, object __) => new Program.Arguments.ArgumentList(Task), val);
                case DataTypes.CustomProperties:
                    return MarshalObject.UnMarshalAndFreeConvertible<StudioDllWrapper.CUSTOM_PROPERTIES_LIST>((_, __) => new Program.CustomProperties.CustomPropertiesList(Task), val);
                case DataTypes.CustomValidators:
                    return MarshalObject.UnMarshalAndFreeConvertible<StudioDllWrapper.CUSTOM_VALIDATORS_LIST>((_, __) => new Program.CustomValidators.CustomValidatorsList(Task), val);
                case DataTypes.Trigger:
                    return MarshalObject.UnMarshalAndFreeConvertible<StudioDllWrapper.TRIGGER_CLASS>((_, __) => new TriggerClass(Task), val);
                default:
                    return base.UnmarshalValue(prop, val);
            }
        }

        /// <summary>
        /// Secondary lists share this list's Task. If their model has a Trigger property,
        /// TriggerType and TriggerValue are added to them as virtual properties linked to this
        /// list.
        /// </summary>
        protected override object CreateSecondaryPropList(ModelType val)
        {
            var secondaryPropList = new TaskElementPropList(Task, val);
            if (secondaryPropList.IsPropertyExistsInModel(PropType.Trigger))
            {
                secondaryPropList.CreateVirtualProperties(this, new SecondaryListPropertyFactory(PropType.Trigger),
                    new HashSet<PropType> { PropType.TriggerType, PropType.TriggerValue });
            }
            return secondaryPropList;
        }
        
        /// <summary>
        /// Parameters, CustomProperties and CustomValidators are written here directly. Nothing
        /// happens if the model lacks the property or the value is unchanged. Otherwise the
        /// property is broken out, updated and stored, and a change event is raised unless the
        /// property is a PropertyWithBinding.
        /// </summary>
        protected override void SetPropertyValue<T>(object propType, T value)
        {
            if ((PropType)propType == PropType.Parameters || (PropType)propType == PropType.CustomProperties ||
                (PropType)propType == PropType.CustomValidators)
            {
                if (!IsPropertyExistsInModel((PropType)propType) || !PropValueChanged(propType, value))
                    return;

                var propertyInList = BreakProperty(propType);
                propertyInList.SetValue(value);

                brokenProperties.UpdateValue(propType, propertyInList);

                if (propertyInList != null && !(propertyInList is PropertyWithBinding))
                    OnPropertyChanged(this, new PropertyValueChangedEventArgs("PropertyValue", propType, propertyInList, null));
            }
            else
                base.SetPropertyValue(propType, value);

            // Changing Data resolves the variable again, so Fld and as-data lookups follow the new
            // data immediately.
            if ((PropType)propType == PropType.Data)
                SetVee();
        }

        private void SetVee()
        {
            // Cleared first, so a Data key that no longer resolves leaves no stale variable
            // behind.
            veeReference = null;
            PropertyBase prop = GetBrokenProperty(PropType.Data);

            ReferencedKey key = null;

            if (prop != null)
            {
                key = prop.GetTypedValue<ReferencedKey>();
            }

            if (key != null)
            {
                var reference = Task.CreateVariableReference(key);
                // Only a key that resolves to an element produces a vee reference, which is
                // pointed at that element's key.
                if (reference.HasReferencedElement)
                {
                    veeReference = Task.CreateVeeReference();
                    veeReference.ReferencedElementKey = (ReferencedKey)reference.GetReferencedElementKey();
                }
            }
        }

        public override object GetPropertyDefaultObject(PropType propType)
        {
            // A missing Trigger defaults to a new TriggerClass bound to this Task.
            if (propType == PropType.Trigger)
            {
                return new TriggerClass(Task);
            }

            return base.GetPropertyDefaultObject(propType);
        }

        public override bool CanSetAsData(PropType propType)
        {
            // Also requires Data to be set, in addition to the base rule.
            return base.CanSetAsData(propType) && (Data != null);
        }

        public override bool IsAsDataCommandSupported(PropType propType)
        {
            // The as-data command is offered exactly when IsAsDataProp allows the property.
            return IsAsDataProp(propType);
        }
        #endregion // Methods
    }
}
