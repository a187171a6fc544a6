using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using com.torrimex.util;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Program.Logic.Operation;

namespace TorriMex.Studio.Program.TaskItem
{
    public class TaskLineMarginConverter : IValueConverter
    {
        public int DefaultMargin { get; set; }
        public TaskLineMarginConverter()
        {
            // 15 device-independent units per hierarchy level.
            DefaultMargin = 15;
        }


        #region IValueConverter Members

        /// <summary>
        /// Value converter for the task line, returns a thickness
        /// according to the DefaultMargin * depth.
        /// 
        /// End block is with depth -1, so for block and end block to be in
        /// the same margin, one is subtracted from the depth for the 
        /// Calculation of the Thickness.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int extraMargin = 0;
            int depth = 0;
            // Any value that is not a HierarchyItemView gets a zero margin.
            if (value is HierarchyItemView)
            {
                HierarchyItemView vHierarchyItem = (HierarchyItemView)value;
                TaskLine vTaskLine = (TaskLine)vHierarchyItem.Data;
                depth = vHierarchyItem.Depth;

                // !!! Note that the End block is with depth -1, so for block
                // and end block to be in the same margin, one is subtracted
                // from the depth for the Calculation of the Thickness
                if (vTaskLine is LogicEndBlockOperation)
                {
                    // Moves an end block back one level to line up with its block, but never below
                    // depth 2. Example: depth 5 becomes 4, giving a margin of 60. Depth 2 stays 2,
                    // giving 30.
                    depth = Math.Max(2, depth-1);

                }
                else if (vTaskLine is LogicBeginBlockOperation)
                {
                    // An else block is pulled back one level, the same way as an end block.
                    if (((LogicBeginBlockOperation)vTaskLine).Mode == BlockTypes.EOT_BLOCK_ELSE)
                    {
                        depth = Math.Max(2, depth-1);
                    }
                    //for condition, move back
                    extraMargin = 50;
                }
            }

            // Every begin block loses 50 units. Example: depth 3 gives 3 * 15 - 50 = -5, a
            // negative left margin.
            return new Thickness(depth * DefaultMargin - extraMargin, 0, 0, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        #endregion
 
    }
}
