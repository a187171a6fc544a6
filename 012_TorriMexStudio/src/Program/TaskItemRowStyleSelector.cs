using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Program
{
	///  <summary>
	/// Allows to select the row style of a row in the grid, based on the type of the item that is shown in the row
	///  </summary>
	class TaskItemRowStyleSelector : StyleSelector
	{
		public override Style SelectStyle(object item, DependencyObject container)
		{
			Style retVal = null;

			// The item must be a HierarchyItemView, or the cast throws.
			if (((HierarchyItemView) item).Data is TaskHeader)
			{
				retVal = (Style) ((FrameworkElement)container).TryFindResource("PickListNameReadOnlyFolderStyle");
			}
			else
			{
				retVal =(Style) ((FrameworkElement)container).TryFindResource("RowLineStyle");
			}
            
			// Falls back to the default style when the resource is not found in the container's
			// scope.
			if (retVal != null)
			{
				return retVal;	
			}
			
			// no resource was found 
			return base.SelectStyle(item, container);
		}
	}
}
