/*
 * Makes every column read-only by overriding the hooks of AttributeAwareColumnBuilder. A column is
 * visible only if its property name is in the given list. The control is a TextBlock unless the
 * attribute asks for a ComboBox. Zoom is undefined and no column factory is applied. The
 * width-limit rule depends on the visible column count taken during Initialize.
 */
using System;
using System.Linq;
using System.Reflection;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Builders
{
    /// <summary>
    /// This class is similar to <see cref="RegularColumnBuilder"/> but returns a readonly columns to use
    /// in pickers and read only grids.
    /// </summary>
    public class ReadOnlyColumnBuilder : AttributeAwareColumnBuilder
    {
        /// <summary>
        /// Property names are matched exactly and case-sensitively against these entries.
        /// </summary>
        private string[] visiblePickListColumns;
        private int visibleColumnsCount;

        public ReadOnlyColumnBuilder() 
            : this(new[] { "Name", "Description" })
        {

        }

        public ReadOnlyColumnBuilder(params string[] visibleColumnNames)
        {
            visiblePickListColumns = visibleColumnNames;
        }
        protected override void Initialize(Type rowType)
        {
            base.Initialize(rowType);

            // The count must be taken after base.Initialize has filled ColumnsList, because
            // ShouldApplyColumnWidthLimit reads it later.
            visibleColumnsCount = ColumnsList.Where(c => c.IsVisible).Count();
        }

        protected override bool GetIsVisible(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            return visiblePickListColumns.FirstOrDefault<string>(str => str.Equals(propInfo.Name)) != null;
        }

        protected override ControlTypes GetControlType(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            var controlType = attr.ControlType;

            controlType = attr.ControlType == ControlTypes.ComboBox ? controlType : ControlTypes.TextBlock;

            return controlType;
        }

        protected override ZoomType GetZoomInfo(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            return ZoomType.Undefined;
        }

        protected override bool GetShouldApplyColumnFactory()
        {
            return false;
        }

        protected override bool ShouldApplyColumnWidthLimit(ColumnInfo columnInfo)
        {
            // With three visible columns, only a column whose DisplayIndex is 3 skips the width
            // limit.
            return columnInfo.DisplayIndex != visibleColumnsCount;
        }
    }
}
