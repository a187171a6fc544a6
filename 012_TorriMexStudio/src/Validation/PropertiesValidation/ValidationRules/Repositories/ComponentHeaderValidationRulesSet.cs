/*
 * Registers length limits for a component header: Name up to 30 and Comment up to 1000. Each rule
 * is bound to the set's container through a selector lambda that casts the validated object to
 * ComponentHeader.
 */
using TorriMex.Studio.Repositories.CRR;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Repositories
{
    class ComponentHeaderValidationRulesSet : ValidationRulesSet
    {
       
        public ComponentHeaderValidationRulesSet(IValidatable propListContainer)
            : base(propListContainer, true)
        {
            AddValidationRule((x) => ((ComponentHeader)x).Name, new TextLengthValidationRule(30) { DataElement = this.PropertyListContainer });
            AddValidationRule((x) => ((ComponentHeader)x).Comment, new TextLengthValidationRule(1000) { DataElement = this.PropertyListContainer });
        }     
     
    }
}
