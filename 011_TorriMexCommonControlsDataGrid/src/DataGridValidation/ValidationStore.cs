/*
 * Keeps one validation result per property name, ordered by name. A null or empty name reads as
 * null and writes to it are ignored. An unknown name reads as null, and setting a name again
 * replaces its result.
 */
using System.Collections.Generic;

namespace TorriMex.Common.Controls.DataGrid.DataGridValidation
{
    public class ValidationStore
    {
        private readonly SortedDictionary<string, ValidationResultPresenter> validationResults = new SortedDictionary<string, ValidationResultPresenter>();

        public ValidationResultPresenter this[string property]
        {
            get
            {
                if (string.IsNullOrEmpty(property))
                    return null;
                ValidationResultPresenter result;
                if (validationResults.TryGetValue(property, out result))
                    return result;
                else
                    return null;
            }
            set
            {
                if (string.IsNullOrEmpty(property))
                    return;
                validationResults[property] = value;
            }
        }

        /// <summary>
        /// Only code in this assembly can set it; the store itself never changes it.
        /// </summary>
        public bool IsFirstValidationDone { get; internal set; }
    }
}
