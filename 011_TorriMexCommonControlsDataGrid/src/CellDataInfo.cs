/*
 * Bundles a validatable item with a binding path string; both readonly fields are set once, by the
 * constructor.
 */
using TorriMex.Common.Controls.DataGrid.DataGridValidation;

namespace TorriMex.Common.Controls.DataGrid
{
    public class CellDataInfo
    {
        public readonly IExtendedValidatableObject Item;
        public readonly string BindingPath;

        /// <summary>
        /// Stores both arguments as given, null included.
        /// </summary>
        public CellDataInfo(IExtendedValidatableObject item, string bindingPath)
        {
            this.Item = item;
            this.BindingPath = bindingPath;
        }
    }
}
