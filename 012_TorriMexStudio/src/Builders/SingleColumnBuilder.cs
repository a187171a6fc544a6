/*
 * Implements IColumnBuilder by adding exactly one template column to the grid, whatever the row
 * type. The same TemplateResourceNameProvider is passed to that column and to the focus manager
 * provider attached to it.
 */
using log4net;
using TorriMex.Common.Controls;
using TorriMex.Common.Utils;
using System;
using System.Reflection;
using System.Windows.Controls;

namespace TorriMex.Studio.Builders
{
    /// <summary>
    /// This class generates a single template'ed column to be used in the multi datagrid popup
    /// </summary>
    public class SingleColumnBuilder : IColumnBuilder
    {
        /// <summary>
        /// The logger is named after the declaring type, found through reflection on the static
        /// initializer.
        /// </summary>
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// After the default constructor this stays null until assigned, and BuildColumns uses
        /// whatever value it holds at call time.
        /// </summary>
        public ITemplateResourceNameProvider TemplateResourceNameProvider { get; set; }

        public SingleColumnBuilder(ITemplateResourceNameProvider templateResourceNameProvider)
        {
            this.TemplateResourceNameProvider = templateResourceNameProvider;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public SingleColumnBuilder()
        {
        }

        public void BuildColumns(DataGrid mgDataGrid, Type rowType)
        {
            log.DebugLogMethod();

            // The grid is cast to MgDataGrid, so passing any other DataGrid throws
            // InvalidCastException.
            MgDataGridTemplateColumnSingleColumn column = new MgDataGridTemplateColumnSingleColumn(
                (MgDataGrid)mgDataGrid,
                this.TemplateResourceNameProvider);

            log.DebugFormat("Template column '{0}' of type {1}", column.Header, column.GetType().Name);

            // The focus manager provider is attached before the column is added to the grid.
            MgDataGrid.SetFocusManagerProvider(column, new TemplateFocusManagerProvider(this.TemplateResourceNameProvider));
            mgDataGrid.Columns.Add(column);
        }
    }
}
