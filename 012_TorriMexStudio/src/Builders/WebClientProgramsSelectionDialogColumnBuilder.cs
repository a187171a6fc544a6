/*
 * Builds the columns for a selection dialog. Only the IsSelected and Name properties are visible.
 * CheckBox columns keep their checkbox and every other control becomes a TextBlock. The builder
 * also reports that checkbox multi-selection is allowed.
 */
using TorriMex.Common.Controls;
using System.Reflection;

namespace TorriMex.Studio.Builders
{
    internal class WebClientProgramsSelectionDialogColumnBuilder : AttributeAwareColumnBuilder, IAllowCheckBoxMultiSelectionBuilder
    {
        public bool AllowCheckBoxMultiSelection => true;

        protected override bool GetIsVisible(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            // Names are compared exactly and case-sensitively, and the attribute is ignored for
            // visibility.
            if (propInfo.Name.Equals("IsSelected") || propInfo.Name.Equals("Name"))
            {
                return true;
            }

            return false;
        }
        protected override ControlTypes GetControlType(PropertyInfo propInfo, ColumnPropertiesAttribute attr) => attr.ControlType == ControlTypes.CheckBox
            ? ControlTypes.CheckBox
            : ControlTypes.TextBlock;
    }
}
