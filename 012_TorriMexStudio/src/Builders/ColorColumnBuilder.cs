/*
 * Column builder that shows only the properties named in a list given at construction, and always
 * asks the base to apply its column factory.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Builders
{
    internal class ColorColumnBuilder : AttributeAwareColumnBuilder
    {
        private string[] visiblePickListColumns;

        public ColorColumnBuilder(params string[] visibleColumnNames)
        {
            visiblePickListColumns = visibleColumnNames;
        }

        protected override bool GetIsVisible(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            // The match is exact and case-sensitive: with the list "Name", a property called
            // "name" stays hidden. An empty list hides every column.
            return visiblePickListColumns.FirstOrDefault(str => str.Equals(propInfo.Name)) != null;
        }

        protected override bool GetShouldApplyColumnFactory()
        {
            return true;
        }
    }
}
