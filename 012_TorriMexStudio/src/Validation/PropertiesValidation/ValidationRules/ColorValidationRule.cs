/*
 * Checks that a color property holds an index into the application color table. The lower bound
 * depends on which color property is being checked, and the upper bound is the table's highest
 * display index. CheckerValidate reads the current value of this rule's PropType.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules
{
    internal class ColorValidationRule : ValidationRuleBase
    {
        public override ValidationResult Validate(object value)
        {
            DataElementReference colorReference =
                new DataElementReference(ApplicationColorTable.Instance.ColorSelectionManager.DataElementCollection);

            long longValue = System.Convert.ToInt64(value);
            // The lower bound is 0 for focus, divider and hint colors and for any property kind
            // not listed below.
            int minValue = 0;
            switch (base.PropType)
            {
                case PropType.FocusColor:
                case PropType.DividerColor:
                case PropType.HintColor:
                    minValue = 0;
                    break;
                case PropType.Color:
                    // A plain Color must be at least 1, except on a button, where 0 is accepted.
                    if ((PropList).IsButton() == false)
                        minValue = 1;
                    break;
                case PropType.GradientColor:
                    minValue = 1;
                    break;
            }
            // For example, with 20 colors displayed and PropType GradientColor, the accepted range
            // is 1 to 20.
            return this.CheckInRange(longValue, minValue, colorReference.MaxDisplayIndex);
        }

        public override ValidationResult CheckerValidate()
        {
            return Validate(this.PropList.GetPropertyValue(PropType));
        }
    }
}
