/*
 * Validates a repository folder name. Validate trims the name, rejects commas and ampersands,
 * rejects an empty result, and otherwise compares it with the names of all other folders in the
 * repository that owns this folder. CheckerValidate runs the same check on the folder's stored
 * name.
 */
using System.Collections.Generic;
using System.Linq;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories;

namespace TorriMex.Studio.Validation.PropertiesValidation.Repositores
{
    internal class FolderNameValidationRule : ValidationRuleBase
    {
        public override ValidationResult Validate(object value)
        {
            ValidationResult result = new ValidationResult();

            Folder folderElement = (Folder)this.DataElement;
            // The repository is found from the folder's MagicObjects and is only needed for the
            // duplicate-name check.
            RepositoryBase repository = ProjectManager.Instance.MainComponent.GetRepositoryByMagicObject(folderElement.MagicObjects, true);

            string name = (string)value;
            // Trimming happens before every check, so "  " counts as empty and " A" clashes with a
            // folder named "A".
            name = name.Trim();


            // The branches exclude each other: a name with bad characters is not also checked for
            // emptiness or duplicates.
            if (name.Contains(',') || name.Contains('&'))
            {
                result.AddError(StudioDllWrapper.MESSAGE_CODE.ErrorFolderValidation);
            }

            else if (name.Length == 0)
            {
                result.AddError(StudioDllWrapper.MESSAGE_CODE.ErrorFolderNameEmpty);
            }

            else
            {
                // The folder itself is left out by Isn so that keeping its own name is not
                // reported as a clash.
                IEnumerable<ITableElement> folders = repository.FolderCollection.Items.Where((ITableElement f) => { return f.Isn != folderElement.Isn; });
                foreach (Folder Otherfolder in folders)
                {
                    // The comparison is ordinal and case-sensitive, and each other folder with the
                    // same name adds one error.
                    if (Otherfolder.Name.Equals(name))
                    {
                        result.AddError(StudioDllWrapper.MESSAGE_CODE.ErrorFolderNameExist);
                    }
                }
            }
            return result;
        }

        public override ValidationResult CheckerValidate()
        {
            return Validate((this.DataElement as Folder).Name);
        }
    }
}
