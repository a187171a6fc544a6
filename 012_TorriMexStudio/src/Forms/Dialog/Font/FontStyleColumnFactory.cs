/*
 * Supplies the font style column: every call returns a new ToggleButtonsColumn, whatever grid and
 * property are passed in.
 */
using System.Reflection;
using System.Windows.Controls;

namespace TorriMex.Studio.Forms.Dialog.Font
{
    class FontStyleColumnFactory : Builders.IColumnFactory
    {
        #region Method
        public DataGridColumn CreateColumn(DataGrid columnOwner, PropertyInfo propertyInfo)
        {
            return new ToggleButtonsColumn();
        }
        #endregion Method
    }
}
