/*
 * Checks that a font property holds an index into the application font table, from 1 up to the
 * table's highest display index.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules
{
    internal class FontValidationRule : ValidationRuleBase
    {
        public override ValidationResult Validate(object value)
        {
            long longValue = System.Convert.ToInt64(value);
            var fontReference = new DataElementReference(ApplicationFontTable.Instance.FontSelectionManager.DataElementCollection);
            // Value 0 is never accepted, so every font property must point at a real table entry.
            return this.CheckInRange(longValue, 1, fontReference.MaxDisplayIndex);
        }

        public override ValidationResult CheckerValidate()
        {
            // The checker always reads the Font property, whatever PropType the rule was created
            // with.
            return this.Validate(this.PropList.GetPropertyValue(PropType.Font));
        }
     }
}
