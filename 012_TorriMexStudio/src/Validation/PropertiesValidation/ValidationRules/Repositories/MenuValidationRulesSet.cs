/*
 * Registers length limits on a menu's Name (30), EntryName (30) and Comment (1000), each selected
 * by a lambda that casts the validated object to Menu and bound to the set's container.
 */
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Menus;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Repositories
{
    class MenuValidationRulesSet : ValidationRulesSet
    {
       
        public MenuValidationRulesSet(IValidatable propListContainer)
            : base(propListContainer, true)
        {
            AddValidationRule((x) => ((Menu)x).Name, new TextLengthValidationRule(30) { DataElement = this.PropertyListContainer });
            AddValidationRule((x) => ((Menu)x).EntryName, new TextLengthValidationRule(30) { DataElement = this.PropertyListContainer });
            AddValidationRule((x) => ((Menu)x).Comment, new TextLengthValidationRule(1000) { DataElement = this.PropertyListContainer });
        }     
     
    }
}
