/*
 * A ResourceDictionary subclass whose only constructor is empty, so the class adds no behaviour
 * beyond the dictionary it derives from.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace TorriMex.Common.Controls.DataGrid.Styles
{
    /// <summary>
    /// Interaction logic for DataGridDefaultRowStyles.xaml
    /// </summary>
    public partial class DataGridDefaultRowStyles : ResourceDictionary
    {
        public DataGridDefaultRowStyles()
        {
            
        }
    }
}
