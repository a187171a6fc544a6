/*
 * Data source picker that works like the repository editor but keeps inner data sources out of the
 * selection.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Utils;
using System.Windows;
using System.Windows.Controls;
using com.torrimex.util;




namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    class DataSourceUIEditor : RepositoryUIEditor
    {
        public DataSourceUIEditor(IPropertyListContainer container, PropType propType, MagicObjects magicObject)
            : base(container, propType, magicObject)
        {
        }
        protected override bool IsElementSelectable(object element)
        {
            // An inner data source is never selectable; any other element, data source or not, is
            // judged by the base rule.
            if (element is DataSourceDefinition && ((DataSourceDefinition)element).IsInnerDataSource)
                return false;

            return base.IsElementSelectable (element);
        }
    }
}
