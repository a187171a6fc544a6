using TorriMex.Common.ViewModel;
using TorriMex.Common.Utils;
using TorriMex.Studio.Program.TaskItem;
using System.Linq.Expressions;

namespace TorriMex.Studio.Program
{
	/// <summary>
	///  ItemHierarchyBuilder to specific use of Tasks (Main tasklines table in program editor)
	/// </summary>
	class TaskLineEditorHierarchyBuilder : TaskItemHierarchyBuilder
	{
		/// <summary>
		///  TaskLineEditorHierarchyBuilder ctor 
		/// </summary>
		/// <param name="sourceCollection"> Source collection is needed for creating the different HierarchyItemView according to item type</param>
		public TaskLineEditorHierarchyBuilder(IEnumerableHierarchy sourceCollection) :
			base(sourceCollection, o => true, 1, false)
		{}

		/// <summary>
		///  Method to create HierarchyItemView of Tasklines, This implemantation creates dynamic typed ones.
		/// </summary>
		/// <param name="item"> Source collection item </param>
		protected override HierarchyItemView CreateHierarchyItem(object item)
		{
			// Items are assumed to be TaskLine; any other item throws an InvalidCastException.
			var taskLine = (TaskLine)item;
            Expression <System.Func<object, object>> expr;
            // Headers and operation lines expose their selected value through different
            // properties, so the typed view is bound to the property matching the line kind.
            if (item is TaskLineHeader) {
                expr = x => ((TaskLineHeader)x).HeaderLineSelectedValue;
            }
            else
            {
                expr = x => ((TaskLineOperation)x).OperationLineSelectedValue; ;
            }
            // The expression is only used to obtain the PropertyInfo; it is never compiled or
            // invoked.
            var propInfo = LambdaExpressionsUtils.GetPropertyInfo(expr);
            return  new TypedTaskLineView(taskLine, propInfo)
			{
				OwningCollectionView = ItemsOwner
			};
			
		}		
    }
}
