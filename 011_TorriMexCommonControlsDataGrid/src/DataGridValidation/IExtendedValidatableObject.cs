using System;

namespace TorriMex.Common.Controls.DataGrid.DataGridValidation
{
    /// <summary>
    /// hold and control validation result
    /// </summary>
    public interface IExtendedValidatableObject
    {
        /// <summary>
        /// Gets or sets the result of a cell validation.
        /// </summary>
        ValidationResultPresenter this[string propertyName] { get; set; }

        /// <summary>
        /// The store of the validation result
        /// </summary>
        ValidationStore ValidationResultStore { get; }

        /// <summary>
        /// Applying validation to this Validatable Object.
        /// </summary>
        ValidationResultPresenter Validate(object newValue, string path);
    }
}
