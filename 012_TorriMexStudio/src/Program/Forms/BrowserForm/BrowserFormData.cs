/*
 * Presents one control of a browser form as a row in a table editor, reading and writing
 * everything through the wrapped ControlData instead of keeping its own copy. The row's name, type
 * and Isn come from the control's property list. Three references are bound to the control's Name
 * and Data properties, and the row reports which of them can be edited. Equality uses the Isn, so
 * rows that are rebuilt for the same control still match. Validation and the checker both use a
 * BrowserFormValidationRuleSet, which is built anew on every access.
 */
using System;
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Bindings;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.CheckerResults;
using TorriMex.Studio.Validation.DataValidation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Form;
using System.Collections.Generic;
using TorriMex.Studio.Navigation;

namespace TorriMex.Studio.Program.Forms.BrowserForm
{
    /// <summary>
    /// One instance wraps one ControlData; BrowserFormMultipleElementManager creates these rows
    /// whenever it refills its collection.
    /// </summary>
    public class BrowserFormData : PropertyListContainer<BrowserFormItem>, ITableElement, IValidatable
    {
        #region Fields

        /// <summary>
        /// Public because BrowserFormMultipleElementManager.DeleteLine reads it to find the control
        /// to delete.
        /// </summary>
        public ControlData controlData;

        #endregion // Fields

        #region C'Tors

        /// <summary>
        /// Each reference is created by the control's task and bound to the control's property
        /// list: the name expression to PropType.Name, and both the variable expression and the
        /// variable to PropType.Data. The expressions pass true as the binding flag and the
        /// variable passes false.
        /// </summary>
        public BrowserFormData(ControlData ControlData)
        {
            controlData = ControlData;

            NameExpression = ControlData.Task.CreateExpressionReference();
            NameExpression.ReferencedElementKeyBinding =
                new PropertyListBinding(ControlData, PropType.Name, true);

            VariableExpression = ControlData.Task.CreateExpressionReference();
            VariableExpression.ReferencedElementKeyBinding =
                new PropertyListBinding(ControlData, PropType.Data, true);

            Variable = ControlData.Task.CreateVariableReference();
            Variable.ReferencedElementKeyBinding =
                new PropertyListBinding(ControlData, PropType.Data, false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter writes only when the value differs, so assigning the same name leaves the
        /// property list untouched.
        /// </summary>
        [ColumnProperties(DisplayIndex = 1, IsVisible = true)]
        public string Name
        {
            get { return controlData.PropList.Name; }
            set { if (controlData.PropList.Name != value) { controlData.PropList.Name = value; } }
        }

        [ColumnProperties(HeaderResourceKey = "Exp_s",
                            zoomType = ZoomType.SelectExpression,
                            ColumnFactoryType = typeof(ElementReferenceZoomableColumnFactory),
                            DisplayIndex = 2, IsVisible = true)]
        public DataElementReference NameExpression { get; private set; }

        /// <summary>
        /// Derived on every read from the control's ModelType; the setter ignores the value, so
        /// picking an entry in the combo box never changes the control's kind.
        /// </summary>
        [ColumnProperties(DisplayIndex = 3, ControlType = ControlTypes.ComboBox, ItemsSourceBindingPath = "Data.TypeOptions")]
        public DitType Type
        {
           get
            {
           
                return getDitTypeFromModelType(controlData.PropList.ModelType);
            }
 
            set { return; }
        }

        [ColumnProperties(IsVisible = true, zoomType = ZoomType.SelectVariable, DisplayIndex = 4)]
        public MgVar Variable { get; private set; }

        [ColumnProperties(HeaderResourceKey = "Exp_s",
                            zoomType = ZoomType.SelectExpression,
                            ColumnFactoryType = typeof(ElementReferenceZoomableColumnFactory),
                            DisplayIndex = 5, IsVisible = true)]
        public DataElementReference VariableExpression { get; private set; }

        /// <summary>
        /// True for subform, table, browser iframe and opaque controls, whose data variable cannot
        /// be edited in this row.
        /// </summary>
        public bool IsVariableReadOnly
        {
            get
            {
                return controlData.IsSubForm || controlData.IsTable || controlData.IsBrowserIFrame || controlData.IsOpaque;
            }
        }

        /// <summary>
        /// The expression is also locked once a variable is chosen; for example, after a variable
        /// is set, IsKeyEmpty is false and this returns true.
        /// </summary>
        public bool IsExpressionReadOnly
        {
            get
            {
                return IsVariableReadOnly || !Variable.IsKeyEmpty;
            }
        }

        /// <summary>
        /// The setter discards its value; the Isn always comes from the control.
        /// </summary>
        public int Isn
        {
            get { return controlData.Isn; }
            set { return; }
        }

        public int HeaderIsn { get; set; }

        #endregion // Properties

        #region Private Methods

        /// <summary>
        /// Maps each browser control model type to its display type; any model type not listed,
        /// such as a non-browser control, yields DitUnknown.
        /// </summary>
        private DitType getDitTypeFromModelType(ModelType modelType)
        {
            switch (modelType)
            {
                case ModelType.CtrlBrowserCheckbox:
                    return DitType.CheckBox;
                case ModelType.CtrlBrowserCombobox:
                    return DitType.ComboBox;
                case ModelType.CtrlBrowserEdit:
                    return DitType.Edit;
                case ModelType.CtrlBrowserHyperText:
                    return DitType.Hypertext;
                case ModelType.CtrlBrowserIframe:
                    return DitType.Iframe;
                case ModelType.CtrlBrowserImage:
                    return DitType.Image;
                case ModelType.CtrlBrowserListbox:
                    return DitType.ListBox;
                case ModelType.CtrlBrowserRadio:
                    return DitType.Radio;
                case ModelType.CtrlBrowserTable:
                    return DitType.Table;
                case ModelType.CtrlBrowserPushButton:
                    return DitType.PushButton;
                case ModelType.CtrlBrowserSubform:
                    return DitType.Subform;
                case ModelType.CtrlBrowserOpaque:
                    return DitType.Opaque;
                default:
                    return DitType.DitUnknown;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Two rows are equal when they have the same runtime type and the same Isn, so a fresh
        /// wrapper built for the same control matches the one already in the collection.
        /// </summary>
        public override bool Equals(object o)
        {
            if (o == null)
                return false;
            if (this.GetType() != o.GetType())
                return false;

            return this.Isn == ((ITableElement)o).Isn;
        }

        /// <summary>
        /// Stays consistent with Equals because it uses only the type and the Isn; the addition
        /// wraps rather than throwing, because C# arithmetic is unchecked by default.
        /// </summary>
        public override int GetHashCode()
        {
            return GetType().GetHashCode() + Isn;
        }

        public ValidationRulesSet ValidationRulesSet
        {
            get
            {
                return new BrowserFormValidationRuleSet(this);
            }
        }

        /// <summary>
        /// A new executor is built for each call, so no validation state carries over between
        /// calls.
        /// </summary>
        public ValidationResult Validate(string path, object value, bool isForPicklist)
        {
            var validationExecutor = new ValidationExecutor(this);
            return validationExecutor.Validate(path, value, isForPicklist);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Walks the dotted property path in the validation id from this row down to the object
        /// that owns the last property. If that owner supplies converters, its converter is used;
        /// otherwise the standard TypeDescriptor converter for the property's declared type is
        /// used.
        /// </summary>
        private System.ComponentModel.TypeConverter GetTypeConverterForDataProperty(DataValidationId validationId)
        {
            object parent;
            string propertyName;

            ReflectionUtils.FindLastInvokedProperty(this, validationId.Name, out parent, out propertyName);

            if (parent is ITypeConverterProvider)
                return ((ITypeConverterProvider)parent).GetConverter(validationId);

            return System.ComponentModel.TypeDescriptor.GetConverter(ReflectionUtils.GetPropInfo(parent, propertyName).PropertyType);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns the control's existing property list rather than a new one, so edits in the
        /// property pane go straight to the control.
        /// </summary>
        public override PropListBase CreatePropList()
        {
            return controlData.PropList;
        }

        public override PropertiesViewModel CreatePropertiesViewModel()
        {
            return controlData.PropertiesViewModel;
        }

        public override string PropertyListTitle
        {
            get { return controlData.PropertyListTitle; }
        }

        /// <summary>
        /// Nothing is copied in either direction, because every value is already read from and
        /// written to controlData directly.
        /// </summary>
        protected override void ConvertToDllElement(BrowserFormItem dllElement)
        {
        }

        protected override void ConvertFromDllElement(BrowserFormItem dllElement)
        {
        }
        #endregion

        #region Validation Methods

        public void ExecuteChecker(ICheckerResultNode currentResultsNode, List<NavigationHintBase> navigationHints)
        {
            // The checker uses the same rule set as per-property validation; each error gets its
            // node in the results tree.
            var v = new Validator(ValidationRulesSet);
            foreach (ValidationError error in v.CheckerValidate(this, navigationHints).Errors)
                currentResultsNode.Children.Add(new CheckerErrorNode(error));
        }


        public System.ComponentModel.TypeConverter GetTypeConverter(IValidationId validationId)
        {
            // The cast requires a DataValidationId; any other IValidationId throws
            // InvalidCastException.
            return GetTypeConverterForDataProperty((DataValidationId)validationId);
        }

        #endregion // Validation Methods
    }
}
