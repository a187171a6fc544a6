/*
 * Checks that an IO form's Color value, read as a print attribute, is between 1 and the highest
 * display index of the print attribute collection.
 */
using System;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program;
using TorriMex.Studio.Validation.PropertiesValidation;


namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.IOForms
{
    class PrintAttributeValidationRule : ValidationRuleBase
    {
        public override ValidationResult Validate(object value)
        {
            // The value is converted to a char, and its code is the number that is range-checked.
            char propertyValue = System.Convert.ToChar(value);
            DataElementReference printAttributeReference = new DataElementReference(PrintAttributeCollection.Instance.PrintAttributeSelectionManager.DataElementCollection);
            // The upper limit is read from the print attribute collection on each call.
            return CheckInRange(propertyValue, 1, printAttributeReference.MaxDisplayIndex);
        }

        public override ValidationResult CheckerValidate()
        {
            return Validate(PropList.GetPropertyValue(Property.PropType.Color));
        }
    }

}
