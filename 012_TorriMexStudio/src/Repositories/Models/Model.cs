/*
 * Wraps one model record from the native model table as an editable, validatable row for the
 * Models browser. ConvertFromDllElement and ConvertToDllElement copy fields between this object
 * and the MODEL struct. The model's Class then decides several things: which attribute choices are
 * offered, which properties view model is built, and which validation rules set is built. The
 * Class and Attribute setters clear the cached rules set so that the next read of
 * ValidationRulesSet rebuilds it. UpdateFieldEditableBindings sets the read-only flags that the
 * class and attribute combo boxes bind to.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using TorriMex.Studio.DataElement;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property;
using System.Collections.ObjectModel;
using TorriMex.Studio.Builders;
using com.torrimex.util;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Field;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Repositories;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Control;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Form;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form;

namespace TorriMex.Studio.Repositories.Models
{
    public class Model : RepositoryItem<MODEL>, IItemName, IPublicNameProperty, IPickListName
    {
        #region Members

        /// <summary>
        /// Holds the rules set most recently returned by CreateValidationRulesSet, as read through
        /// the ValidationRulesSet property.
        /// </summary>
        private ValidationRulesSet modelValidationRulesSet;

        #region IItemName

        private string name;

        /// <summary>
        ///     The model name which is visible in the Models browser table
        /// </summary>
        [ColumnProperties(LayoutWeight = 1, IsVisible = false, HeaderResourceKey = "Name_s", MaxLength = 30)]
        public string PickListName
        {
            // The display name comes from the component that owns this model (looked up by
            // ComponentGlobalIsn) combined with the model's Name.
            get { return ProjectManager.Instance.MainComponent.GetNameWithComponent(ComponentGlobalIsn, Name); }
        }

        /// <summary>
        /// model's name
        /// </summary>
        [ColumnProperties(DisplayIndex = 1, IsVisible = true, MaxLength = 30)]
        [PropertyUsedInHashCode]
        public string Name
        {
            get { return name; }

            set
            {
                string oldName = Name;
                // Trailing blanks are trimmed before the comparison, so a name that differs only
                // by trailing spaces raises no change events; a null value throws here.
                string newName = value.TrimEnd();
                if (!newName.Equals(oldName))
                {
                    name = newName;
                    // PropList is announced as changed before Name.
                    this.OnPropertyChanged("PropList");
                    this.OnPropertyChanged("Name", value);
                }                
            }
        }

        #endregion
        
        #region Class

        private com.torrimex.util.ModelClass modelClass;

        /// <summary>
        /// the dialog/control/field class
        /// </summary>
        [ColumnProperties(DisplayIndex = 2, ControlType = ControlTypes.ComboBox, IsVisible = true)]
        [PropertyUsedInHashCode]
        public com.torrimex.util.ModelClass Class
        {
            get
            {
                return modelClass;
            }

            set
            {
                if (modelClass != value)
                {
                    // The new class changes the list of valid attributes and the validation rules,
                    // so Options is announced and the cached rules are dropped.
                    modelClass = value;
                    this.OnPropertyChanged("Class", value);
                    this.OnPropertyChanged("Options");
                    validationRulesSet = null;
                    // The properties presenter is refreshed because CreatePropertiesViewModel
                    // chooses a different view model per class.
                    this.RefreshPropertiesPresenter();
                }
            }
        }

        #endregion

        #region Attribute

        private char attribute;
         
        /// <summary>
        /// property for the model attribute
        /// </summary>
        [ColumnProperties(DisplayIndex = 3, ControlType = ControlTypes.ComboBox, IsVisible = true, ItemsSourceBindingPath = "Data.Options", InitialLength = 12)]
        [PropertyUsedInHashCode]
        public char Attribute
        {
            get
            {
                return attribute;
            }

            set
            {
                if (attribute != value)
                {
                    attribute = value;
                    this.OnPropertyChanged("Attribute", value);
                    // The validation rules may depend on the attribute, so the cached set is
                    // cleared and rebuilt on the next read of ValidationRulesSet.
                    validationRulesSet = null;
                }
            }
        }
        #endregion

        #region PublicName

        /// <summary>
        ///     the public name of the model
        /// </summary>
        /// <value>The public name.</value>
        /// 
        [ColumnProperties(DisplayIndex = 4, IsVisible = true, MaxLength = 30)]
        [PropertyUsedInHashCode]
        public string PublicName { get; set; }

        #endregion

        #region HeaderIsn

        /// <summary>
        ///     the folder in which the data will be saved
        /// </summary>
        /// <value>The header isn.</value>
        public override int HeaderIsn { get; set; }

        #endregion

        #region Comment

        /// <summary>
        ///     model's comment
        /// </summary>
        /// <value>The comment.</value>
        [ColumnProperties(DisplayIndex = 5, IsVisible = true, LayoutWeight = 3, MaxLength = 1000)]
        [PropertyUsedInHashCode]
        public override string Comment { get; set; }

        #endregion
        
        #region propertiesParentHandle

        public override int? PropertiesParentHandle
        {
            get
            {
                // The properties parent is the handle of the Models repository of the component
                // that owns this model, not a handle of the model itself.
                return ProjectManager.Instance.GetComponent(ComponentGlobalIsn).ModelsRepository.Handle;
            }
        }

        #endregion
        #region IsClassReadOnly

        /// <summary>
        ///     is the comboBox that holds the model class readonly
        /// </summary>
        /// <value><c>true</c> if [is class readonly]; otherwise, <c>false</c>.</value>
        public bool IsClassReadOnly { get; set; }

        #endregion
        #region IsAttributeReadOnly

        /// <summary>
        ///     is the field name comboBox readonly
        /// </summary>
        /// <value>
        ///     <c>true</c> if [is field read only]; otherwise, <c>false</c>.
        /// </value>
        public bool IsAttributeReadOnly { get; set; }

        #endregion
        #region ModelAttributeList
        /// <summary>
        /// model attribute list
        /// </summary>
        public ObservableCollection<ChoiceOption> Options
        {
            get
            {
                // Recomputed on every read from the current Class, so the combo box follows class
                // changes once Options is announced.
                Array validValuesArray = null;
                Type optionType = AttributeType(Class, out validValuesArray);
                return ChoiceFactory.GetChoiceOptions(optionType, validValuesArray, true);
            }
        }

        /// <summary>
        /// A model's attribute is a storage attribute. A field model picks one of the field
        /// attributes; the other classes list them all, as their attribute is shown read only.
        /// </summary>
        private static Type AttributeType(ModelClass modelClass, out Array validValues)
        {
            // A Field model is limited to these ten storage types; for any other class validValues
            // is null, and the full type is passed to ChoiceFactory unrestricted.
            validValues = modelClass == ModelClass.Field
                ? new[] { StorageAttributeType.ALPHA, StorageAttributeType.NUMERIC, StorageAttributeType.DATE, StorageAttributeType.TIME,
                          StorageAttributeType.BOOLEAN, StorageAttributeType.MEMO, StorageAttributeType.BLOB, StorageAttributeType.BLOB_VECTOR,
                          StorageAttributeType.UNICODE, StorageAttributeType.DOTNET }
                : null;
            // The returned type is StorageAttributeType whatever the class; only the restricting
            // array varies.
            return typeof(StorageAttributeType);
        }
        #endregion

        #region PropertyListTitle

        public override string PropertyListTitle
        {
            get
            {
                return Name;
            }
        }

        #endregion

        #region CreatePropertiesViewModel

        public override PropertiesViewModel CreatePropertiesViewModel()
        {
            PropertiesViewModel propertiesViewModel = null;
            // The view model depends on Class. Help and Field get dedicated models, and the
            // container and control classes are split by whether the prop list's model type is a
            // form. Any other class falls back to the base implementation.
            switch (Class)
            {
                case ModelClass.Help:
                    propertiesViewModel = new HelpPropertiesViewModel(this);
                    break;
                case ModelClass.Field:
                    propertiesViewModel = new FieldPropertiesViewModel(this, true);
                    break;
                case ModelClass.Root:
                case ModelClass.Window:
                case ModelClass.Menu:
                case ModelClass.Line:
                case ModelClass.Strip:
                case ModelClass.DataView:
                case ModelClass.SubForm:
                case ModelClass.Table:
                case ModelClass.Column:
                    // For example, a Window model whose PropList.ModelType reports IsForm gets
                    // form properties; otherwise it gets control properties.
                    if (PropList.ModelType.IsForm())
                    {
                        propertiesViewModel = new FormPropertiesViewModel(this);
                    }
                    else
                    {
                        propertiesViewModel = new ControlPropertiesViewModel(this);
                    }
                    break;
                default:
                    propertiesViewModel = base.CreatePropertiesViewModel();
                    break;
            }

            // Every branch, including the base fallback, is marked as a model before it is
            // returned.
            propertiesViewModel.IsModel = true;
            return propertiesViewModel;
        }

        #endregion
        #endregion
       
        #region Virtual Methods Region

        #region ConvertFromDllElement

        protected override void ConvertFromDllElement(MODEL Model)
        {
            this.Isn = Model.Isn_;
            this.Name = Model.Name_;
            this.PublicName = Model.public_name_;
            this.HeaderIsn = Model.IsnFolder_;
            // The backing fields are assigned directly, bypassing the Class and Attribute setters,
            // so loading raises no change events and clears no cached rules set.
            attribute = Model.ModelAttr_;
            // The native struct stores the class as a char, which is cast straight to the
            // ModelClass enum; ConvertToDllElement casts it back the same way.
            modelClass = (ModelClass)Model.ModelType_;
            // The native comment is a char array; it is turned into a string and passed through
            // StringUtils.GetUnicodeString.
            this.Comment = StringUtils.GetUnicodeString(new string(Model.Comment_));
            ComponentGlobalIsn = Model.ComponentGlobalIsn;
        }

        #endregion

        #region ConvertToDllElement

        protected override void ConvertToDllElement(MODEL Model)
        {             
            Model.Isn_ = Isn;
            Model.Name_ = Name;
            Model.public_name_ = PublicName;
            Model.IsnFolder_ = HeaderIsn;
            Model.ModelAttr_ = attribute;
            Model.ModelType_ = (char)modelClass;
            // The comment characters are copied into the existing native buffer starting at index
            // 0; the buffer is not cleared first.
            Comment.CopyTo(0, Model.Comment_, 0, Comment.Length);
        }
        #endregion

        #region Validations
        
        #region ValidationRulesSet
        
        public override ValidationRulesSet ValidationRulesSet
        {
            get {
                // The check reads validationRulesSet, the field that the Class and Attribute
                // setters clear. The result is stored in modelValidationRulesSet.
                if (validationRulesSet == null) {
                    modelValidationRulesSet = CreateValidationRulesSet();
                }
                return modelValidationRulesSet;
            }
        }

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            // The class-specific set is chosen like the view model in CreatePropertiesViewModel.
            // Field, Help, and the container and control classes get dedicated sets, split again
            // by IsForm. Any other class uses the base set.
            switch (Class)
            {
                case ModelClass.Field:
                    validationRulesSet = new FieldValidationRulesSet(this);
                    break;
                case ModelClass.Root:
                case ModelClass.Window:
                case ModelClass.Menu:
                case ModelClass.Line:
                case ModelClass.Strip:
                case ModelClass.SubForm:
                case ModelClass.Table:
                case ModelClass.Column:
                    if (PropList.ModelType.IsForm())
                    {
                        validationRulesSet = new FormPropertiesValidationRulesSet(this);
                    }
                    else
                    {
                        validationRulesSet = new ControlPropertiesValidationRulesSet(this);
                    }
                    break;
                case ModelClass.Help:
                    validationRulesSet = new HelpValidationRulesSet(this);
                    break;
                default:
                    validationRulesSet = base.CreateValidationRulesSet();
                    break;
            }
            // The model-level rules are appended to whichever class-specific set was chosen, so
            // they take part for every class.
            validationRulesSet.AddValidationRulesSet(new ModelValidationRulesSet(this, false));
            return validationRulesSet;
        }
        
        #endregion
      
        public void UpdateFieldEditableBindings()
        {
            // The class combo box is editable only when LM_lan_is_running is true and the class is
            // Root or Strip; every other case makes it read-only.
            if (!ProjectManager.LM_lan_is_running || (Class != ModelClass.Root && Class != ModelClass.Strip))
            {
                this.IsClassReadOnly = true;
            }
            else
            {
                this.IsClassReadOnly = false;
            }
            
            // The attribute follows the same Root/Strip rule, except for a Field whose attribute
            // is neither 'I' nor 'H', which is always editable. For example, a Field with
            // attribute 'A' gets IsAttributeReadOnly false, while a Field with 'I' gets true,
            // since Field is not Root or Strip.
            if (Class != ModelClass.Field ||
                (Class == ModelClass.Field && (Attribute == 'I' || Attribute == 'H')))
            {
                if (!ProjectManager.LM_lan_is_running || (Class != ModelClass.Root && Class != ModelClass.Strip))
                {
                    this.IsAttributeReadOnly = true;
                    return;
                }
                this.IsAttributeReadOnly = false;
            }
            else
            {
                this.IsAttributeReadOnly = false;
            }
        }

        #endregion

        #region Property Factory
        /// <summary>
        /// the button data has partial properties from ModelType
        /// </summary>
        public override PropertyWithBindingFactory PropertyFactory
        {
            get
            {
                // A new factory is created on every read, built for the Trigger property.
                return new ButtonDataPropertyFactory(PropType.Trigger);
            }
        }
        /// <summary>
        /// Only TriggerType and TriggerValue from the trigger are split out as virtual properties
        /// on the model; one shared set serves all instances.
        /// </summary>
        private static HashSet<PropType> buttonPropertiesToBreak = new HashSet<PropType> {PropType.TriggerType, PropType.TriggerValue};
        protected override HashSet<PropType> VirtualPropertiesPartialCollection
        {
            get
            {
                return buttonPropertiesToBreak;
            }
        }
        /// <summary>
        /// used to create the porplist of a model - add virtual properties (of trigger) to model - for buttons
        /// </summary>
        /// <returns></returns>
        public override PropListBase CreatePropList()
        {
            // The base prop list is cast to MagicPropList; if the cast fails, the next line throws
            // on null.
            MagicPropList modelPropList = base.CreatePropList() as MagicPropList;
            // Virtual trigger properties are added only when the model's property definitions
            // contain a Trigger.
            if (modelPropList.IsPropertyExistsInModel(PropType.Trigger))
            {
                modelPropList.CreateVirtualProperties(this, PropertyFactory, VirtualPropertiesPartialCollection);
            }
            return modelPropList;
        }
        #endregion

        #region propListPropertyChanged
        /// <summary>
        /// react to property list property changed(picture property changed)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void propListPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyValueChangedEventArgs propertyEventArgs = e as PropertyValueChangedEventArgs;
            if (propertyEventArgs != null)
            {
                PropType changedPropType = propertyEventArgs.PropType;
                // Only Picture changes are passed on, carrying both the new and old values; other
                // property types and other event argument kinds are ignored.
                switch (changedPropType)
                {
                    case PropType.Picture:
                        this.OnPropertyChanged("Picture", propertyEventArgs.NewValue, propertyEventArgs.OldValue);
                        break;
                }
            }
        }
        #endregion
        #endregion
    }
}
