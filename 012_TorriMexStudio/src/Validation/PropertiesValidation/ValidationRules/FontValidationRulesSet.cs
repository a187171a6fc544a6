/*
 * Builds the validation rules for one entry in the font options. The font size must be between 1
 * and 999, and the name may be at most 30 characters.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules
{
    /// <summary>
    /// Set of validation rules for the font fields in options/font
    /// </summary>
    internal class FontValidationRulesSet : ValidationRulesSet
    {
        public FontValidationRulesSet(IValidatable font)
            : base(font, true)
        {
            // Both bounds are inclusive, so a size of 999 passes and 1000 fails.
            AddValidationRule(x => ((FontItem)x).Size, new LegalRangeValidationRule(1, 999));
            AddValidationRule(x => ((FontItem)x).Name, new TextLengthValidationRule(30));
        }
    }
}
