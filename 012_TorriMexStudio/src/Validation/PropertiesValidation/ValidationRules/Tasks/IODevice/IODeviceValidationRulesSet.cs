/*
 * Registers the rules for an I/O device's properties: range checks on copies and rows, the header
 * and footer forms, the variable, and a 20-character limit on the description.
 */
using System.Linq.Expressions;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.IODevice
{
    public class IODeviceValidationRulesSet : ValidationRulesSet
    {
        public IODeviceValidationRulesSet(IValidatable propListContainer)
            : base(propListContainer, true)
        {
			this.AddValidationRule(Property.PropType.Copies, new IODeviceCopiesValidationRule());
			this.AddValidationRule(Property.PropType.Rows, new IODeviceRowsValidationRule());
			// The header and footer each get their own instance of the same rule type.
			this.AddValidationRule(Property.PropType.HeaderForm, new IODeviceFormValidationRule());
			this.AddValidationRule(Property.PropType.FooterForm, new IODeviceFormValidationRule());
			this.AddValidationRule(Property.PropType.Var, new IODeviceVarValidationRule());
            this.AddValidationRule<Program.IODevices.IODevice>(x => x.Description, new TextLengthValidationRule(20) { DataElement = this.PropertyListContainer });
        }
    }
}
