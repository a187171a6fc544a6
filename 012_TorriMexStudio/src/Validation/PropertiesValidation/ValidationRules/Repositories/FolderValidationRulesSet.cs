/*
 * Registers two rules on a folder's Name, a 30-character limit and the folder-name rule, both
 * bound to the set's container; the selector lambda casts the validated object to Folder.
 */
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Repositories
{
    class FolderValidationRulesSet : ValidationRulesSet
    {
       
        public FolderValidationRulesSet(IValidatable propListContainer)
            : base(propListContainer, true)
        {
            AddValidationRule((x) => ((Folder)x).Name, new TextLengthValidationRule(30) { DataElement = this.PropertyListContainer });
            AddValidationRule((x) => ((Folder)x).Name, new TorriMex.Studio.Validation.PropertiesValidation.Repositores.FolderNameValidationRule() { DataElement = this.PropertyListContainer });
        }     
     
    }
}
