/*
 * Wraps a data item as a hierarchy row and exposes validation by forwarding to that data. The
 * indexer and ValidationResultStore pass through when the data implements
 * IExtendedValidatableObject, and otherwise give null or ignore the set. Validate strips the
 * "Data." prefix from the grid path, calls IValidatable.Validate on the data, and merges its
 * errors into one presenter. ExtendedValidationRule reaches this class through the interface.
 */
using System.Collections.Generic;
using TorriMex.Common.Controls.DataGrid.DataGridValidation;
using TorriMex.Common.ViewModel;

namespace TorriMex.Studio.Validation
{
    public class ValidatableItemView : HierarchyItemView, IExtendedValidatableObject
    {
        #region Constructors

        public ValidatableItemView(object data)
            : this(data, null)
        {
        }

        public ValidatableItemView(object data, System.Predicate<object> isHeader)
            : base(data, isHeader)
        {
        }

        #endregion
        #region Implementation of IEditableValidationResult
        public ValidationResultPresenter this[string propertyName]
        {
            get
            {
                // When the data does not implement the interface, the getter gives null and the
                // setter below drops the value without error.
                if (Data is IExtendedValidatableObject)
                {
                    return ((IExtendedValidatableObject) Data)[propertyName];
                }
                return null;
            }
            set
            {
                if (Data is IExtendedValidatableObject)
                {
                    ((IExtendedValidatableObject)Data)[propertyName] = value;                  
                }
            }
        }

        public ValidationStore ValidationResultStore
        {
            get
            {
                if (Data is IExtendedValidatableObject)
                {
                    return ((IExtendedValidatableObject)Data).ValidationResultStore;
                }
                return null;
            }
        }

        public ValidationResultPresenter Validate(object newValue, string path)
        {
            // Grid paths point through this wrapper, for example "Data.Name". Removing the prefix
            // gives "Name", which is the path the data itself understands.
            if (path != null && path.StartsWith("Data."))
            {
                int startIndex = "Data.".Length;
                             
                path = path.Substring(startIndex);
                if (Data is IValidatable)
                {
                  
                    ValidationResult validationResult = ((IValidatable)Data).Validate(path, newValue, false);
                    return ValidationResultToExtendedValidationResult(validationResult);

                }
            }

            // Paths that are null or lack the prefix, and data that is not IValidatable, all count
            // as valid.
            return ValidationResultPresenter.Valid;
        }
        #endregion

        private ValidationResultPresenter ValidationResultToExtendedValidationResult(ValidationResult validationResult)
        {
            List<ValidationResultPresenter> validationErrors = new List<ValidationResultPresenter>();
            foreach (ValidationError error in validationResult.Errors)
            {
                // Each error becomes its own Error presenter offering both Commit and Revert, and
                // the list is then merged into one result.
                validationErrors.Add(ValidationResultPresenter.Error(error.ToString(),ValidationActions.Commit | ValidationActions.Revert));
            }
            
            return
                ValidationResultPresenter.MergeResults(validationErrors);
            
        }
    }
}
