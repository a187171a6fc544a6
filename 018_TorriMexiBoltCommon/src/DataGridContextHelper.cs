/*
 * Changes WPF dependency property registrations once, so grid template columns share
 * DataContextProperty and the grid inherits its data context from its parent.
 */
using TorriMex.Common.Controls.DataGrid;
using System.Windows;

namespace Torrimex.iBolt.Common
{
    public class DataGridContextHelper
    {
        /// <summary>
        /// The class has no other members, so this runs only when an instance is first created.
        /// </summary>
        static DataGridContextHelper()
        {
            FrameworkElement.DataContextProperty.AddOwner(typeof(DataGridTemplateBaseColumn));

            TorriMex.Common.Controls.DataGrid.DataGrid.DataContextProperty.OverrideMetadata(
                typeof(TorriMex.Common.Controls.DataGrid.DataGrid),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, null));
        }
    }
}
