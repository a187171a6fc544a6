using System.Windows;

namespace TorriMex.Common.Utils {
    /// <summary>
    /// Simple interface for return property info of the specified editable property. 
    /// Used in the Clone method of the ItemsControl and DataGrid editable columns.
    /// </summary>
	public interface IProvideEditablePropertyInfo 
    {
        /// <summary>
        /// Get the DependencyProperty of the specified column
        /// </summary>
        /// <returns>The DependencyProperty of the specified property</returns>
        DependencyProperty GetEditableProperty();
    }
}
