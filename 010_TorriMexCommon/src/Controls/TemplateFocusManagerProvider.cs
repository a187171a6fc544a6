/*
 * Hands out one TemplateFocusManager per row-data type through a static table shared by all
 * providers. A DataGrid cell is traced up to its row, the row's item is unwrapped from
 * HierarchyItemView if needed, and the item's runtime type keys the table. Each lookup points the
 * shared manager at the cell that asked, so the latest caller's cell is the one it holds.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;


namespace TorriMex.Common.Controls
{
	public class TemplateFocusManagerProvider : IFocusManagerProvider
	{
		#region Implementation

		/// <summary>
		/// Static, so managers are shared across provider instances; entries are added here and
		/// never removed.
		/// </summary>
		static Dictionary<Object, TemplateFocusManager> focusManagerTable = new Dictionary<object, TemplateFocusManager>();

		ITemplateResourceNameProvider templateResourceNameProvider;

		#endregion // Implementation
		
		#region Construction

		public TemplateFocusManagerProvider(ITemplateResourceNameProvider templateResourceNameProvider)
		{
			this.templateResourceNameProvider = templateResourceNameProvider;
		}

		#endregion // Construction

		#region Public Methods

		/// <summary>
		/// Creates the manager for a key on first request; later calls return the same instance
		/// with TemplatedControl overwritten.
		/// </summary>
		IFocusManager GetFocusManager(Object key, Control templatedControl)
		{
            log.DebugFormat("Retrieving focus manager for template {0}", key.GetHashCode());
			
			if (!focusManagerTable.ContainsKey(key))
            {
                log.DebugFormat("    Creating a new focus manager.");
                focusManagerTable.Add(key, new TemplateFocusManager(key));
            }
			
			TemplateFocusManager result = focusManagerTable[key];
			result.TemplatedControl = templatedControl;

			return result;
		}

		#endregion // Public Methods

		#region IFocusManagerProvider Members

		public IFocusManager GetFocusManager(FrameworkElement cellElement)
		{
			// The cast throws InvalidCastException if the element is not a DataGridCell.
			DataGridCell cell = (DataGridCell)cellElement;
			DataGridRow row = UIUtils.GetAncestor<DataGridRow>(cell);
			Object item = row.Item;

			if (item is TorriMex.Common.ViewModel.HierarchyItemView)
			{
				item = ((TorriMex.Common.ViewModel.HierarchyItemView)item).Data;
			}

			if (item == null)
			{
				// Should not happen.
				return null;
			}

			// The runtime type, not the item itself, is the key, so all rows holding one data type
			// share a manager.
			Type itemType = item.GetType();
			return GetFocusManager(itemType, cell);
		}
        #endregion // IFocusManagerProvider Members

        #region Fields
        static log4net.ILog log = log4net.LogManager.GetLogger(
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
