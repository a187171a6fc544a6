using TorriMex.Studio.Bridge;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Property;
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules
{
    /// <summary>
    /// Set of validation rules for the color fields in options/colors
    /// </summary>
    internal class ColorValidationRulesSet : ValidationRulesSet
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public ColorValidationRulesSet(IValidatable color)
            : base(color, true)
        {
            // Color names are limited to 30 characters.
            AddValidationRule(x => ((ColorItem)x).Name, new TextLengthValidationRule(30));
        }
    }
}
