/*
 * Builds a read-only grid column that shows a property's value next to a description read from a
 * sub-property of that value. Subclasses supply only the sub-property name, through
 * GetDescriptionPropertyName.
 */
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Project;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;

namespace TorriMex.Studio.Utils.ColumnFactories
{
    abstract internal class ReadOnlyColumnWithDescriptionFactoryBase : IColumnFactory
    {
        #region IColumnFactory implementation

        public DataGridColumn CreateColumn(DataGrid columnOwner, PropertyInfo propertyInfo)
        {
            var descriptionColumn = new TextBlockWithDescriptionColumn();

            // Row items expose the edited object under Data, so a property named Name becomes the
            // path Data.Name before any translation.
            var bindingPath = "Data." + propertyInfo.Name;

            // The element reference translator may rewrite the value path according to the
            // property type, but the description binding below is still built from the
            // untranslated Data.Name form.
            bindingPath = 
                ProjectManager.ElementReferenceTranslator.ComputeDisplayIdProperty(
                    propertyInfo.PropertyType,
                    bindingPath);

            descriptionColumn.Binding = new Binding(bindingPath);
            var propertyName = GetDescriptionPropertyName();
            var descriptionBinding = new Binding("Data." + propertyInfo.Name + "." + propertyName);
            // The description is always shown here, and no attribute is consulted to decide it.
            descriptionColumn.IsDescriptionVisible = true;
            BindingOperations.SetBinding(descriptionColumn, TextBlockWithDescriptionColumn.DescriptionProperty,
                descriptionBinding);
            return descriptionColumn;
        }

        #endregion

        #region Abstract Members

        /// <summary>
        ///     Computes the binding string for the column's Description property
        /// </summary>
        public abstract string GetDescriptionPropertyName();

        #endregion
    }
}
