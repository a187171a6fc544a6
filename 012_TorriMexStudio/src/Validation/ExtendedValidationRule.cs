/*
 * Passes grid validation to the edited row when that row implements IExtendedValidatableObject.
 */
using TorriMex.Common.Controls.DataGrid.DataGridValidation;

namespace TorriMex.Studio.Validation
{
    class ExtendedValidationRule : IExtendedValidationRule
    {
        #region Implementation of IValidationRule

        public ValidationResultPresenter Validate(object newValue, string path, object wholeItem)
        {
            IExtendedValidatableObject validatableData = wholeItem as IExtendedValidatableObject;


            if (validatableData != null)
            {
                return validatableData.Validate(newValue, path);
            }
            // Rows that do not implement the interface yield null, not
            // ValidationResultPresenter.Valid.
            return null;
        }

        #endregion



    }
}
