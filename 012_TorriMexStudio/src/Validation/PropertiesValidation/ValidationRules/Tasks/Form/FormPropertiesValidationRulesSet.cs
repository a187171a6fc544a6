/*
 * Registers the property validation rules for a form. It sets ranges for scale factors and state
 * version, and text lengths for file paths, default button and form name. It also sets checks for
 * fonts and colors.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Form
{
    public class FormPropertiesValidationRulesSet : ValidationRulesSet
    {
        #region Ctor
        /// <summary>
        /// This is NOT the same as FormValidationRules which handles the data model of the form.
        /// </summary>
        /// <param name="propListContainer">The form that needs to be validated</param>
        public FormPropertiesValidationRulesSet(IValidatable propListContainer) : base(propListContainer, true)
        {
            // Both scale factors must lie between 1 and 99999.
            AddValidationRule(PropType.HorizontalFactor  , new LegalRangeValidationRule(1, 99999), false);
            AddValidationRule(PropType.VerticalFactor, new LegalRangeValidationRule(1, 99999), false);

            // Wallpaper and template file paths are limited to 259 characters.
            AddValidationRule(PropType.Wallpaper        , new TextLengthValidationRule(259), false);
            AddValidationRule(PropType.TemplateFile, new TextLengthValidationRule(259), false);

            AddValidationRule(PropType.DefaultButton, new TextLengthValidationRule(30), false);
            // FormName gets two rules: web-client character checks and a 100-character length
            // limit.
            AddValidationRule(PropType.FormName, new FormFormNameValidationRule(), false);
            AddValidationRule(PropType.FormName, new TextLengthValidationRule(100), false);

            AddValidationRule(PropType.Font, new FontValidationRule(), false);
            AddValidationRule(PropType.Color, new ColorValidationRule(), false);
            AddValidationRule(PropType.GradientColor, new ColorValidationRule(), false);
            AddValidationRule(PropType.TitleBarColor, new ColorValidationRule(), false);

            // The persistent form state version must lie between 0 and 999.
            AddValidationRule(PropType.PersistentFormStateVersion, new LegalRangeValidationRule(0, 999), false);
        }
        #endregion
    }
}
