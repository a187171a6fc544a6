using System;
using System.ComponentModel;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.ComplexValues;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    /// <summary>
    /// Wraps another editor. The inner dialog edits only the Value part, and the Expression of the
    /// original value is carried over.
    /// </summary>
    class ComplexValueUIEditor : UIEditorDialog
    {
        private UIEditorDialog uiEditorDialogValue;
        private ComplexValue orgComplexValue;

        public ComplexValueUIEditor(IPropertyListContainer container, object propType, UIEditorDialog uiEditorDialogValue)
            : base(container, propType)
        {
            this.uiEditorDialogValue = uiEditorDialogValue;
        }


        // .Net uses this method to create the ISelectionDialog object. This Dialog can later be call
        // in GetValue or in GetSelectedValue The Value parameter is the current value of the property as a string 
        // (for example for Title it will be the string Title)
        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            // Kept for GetSelectedValue. When it is null, the inner dialog gets null and the new
            // value's Expression is 0.
            orgComplexValue = (ComplexValue)value;
            return uiEditorDialogValue.CreateSelectionDialog(context, provider, orgComplexValue != null ? orgComplexValue.Value : null);
        }

        public override Object GetSelectedValue(ISelectionDialog selectionDialog)
        {
            return (new ComplexValue() { Expression = orgComplexValue != null ? orgComplexValue.Expression : 0,
                Value = uiEditorDialogValue.GetSelectedValue(selectionDialog)
            });
        }

        /// <summary>
        /// Only Value is validated, against the container's rules for this property type. The
        /// container must implement IValidatable.
        /// </summary>
        public override void ValidateSelectedValue(object value)
        {
            ComplexValue valueToValidate = (ComplexValue)value;
            Validator validator = new Validator(((IValidatable)container).ValidationRulesSet);
            ValidationResult result = validator.Validate(new PropertyValidationId() { PropType = (PropType)this.propType }, valueToValidate.Value);
            if (!result.IsValid)
            {
                // A failed result is thrown so the new value is not applied.
                throw new PropertyValidationException(result);
            }
        }
    }
}
