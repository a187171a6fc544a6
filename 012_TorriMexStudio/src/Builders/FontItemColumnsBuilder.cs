/*
 * Column builder that shows only the properties whose names were passed to the constructor. It
 * reports ZoomType.Undefined for every column, whatever its attribute says, and always asks the
 * base to apply its column factory.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Builders
{
    public class FontItemColumnsBuilder : AttributeAwareColumnBuilder
    {
        private string[] visiblePickListColumns;

        public FontItemColumnsBuilder(params string[] visibleColumnNames)
        {
            visiblePickListColumns = visibleColumnNames;
        }

        protected override bool GetIsVisible(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            // The match against the stored names is ordinal and case-sensitive, and an empty list
            // hides all columns.
            return visiblePickListColumns.FirstOrDefault(str => str.Equals(propInfo.Name)) != null;
        }

        protected override ZoomType GetZoomInfo(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            return ZoomType.Undefined;
        }

        protected override bool GetShouldApplyColumnFactory()
        {
            return true;
        }
    }
}
