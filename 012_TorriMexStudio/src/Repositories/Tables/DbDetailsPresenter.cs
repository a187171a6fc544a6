/*
 * Shows a data source's details as tabs for columns, the view tree, indexes and foreign keys. The
 * constructor builds all four and starts with the view tree hidden. Update then chooses the
 * visible tabs from whether the data source's database is an XML database, and only after that
 * passes the object to the base presenter. Deactivate clears the DB context only when the base
 * presenter agrees to deactivate.
 */
using System.Windows;
using TorriMex.Studio.Repositories.Tables.DB.Columns;
using TorriMex.Studio.Repositories.Tables.DB.ForeignKeys;
using TorriMex.Studio.Repositories.Tables.DB.Keys;
using TorriMex.Studio.Repositories.Tables.XmlViews;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using com.torrimex.util;
using TorriMex.Studio.Environment;
using System.Windows.Controls;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Repositories.Tables
{
    internal class DbDetailsPresenter : TabbedPresenter
    {
        private readonly DbColumnsPresenter dbColumnsPresenter;
        private readonly DbIndexPresenter dbIndexPresenter;
        private readonly DbForKeyPresenter dbForKeyPresenter;
        private readonly MetaTreeView metaTreeView;

        public DbDetailsPresenter()
        {
            dbColumnsPresenter = new DbColumnsPresenter();
            dbIndexPresenter = new DbIndexPresenter();
            dbForKeyPresenter = new DbForKeyPresenter();
            metaTreeView = new MetaTreeView();

            // Tabs are added in this order, and the view tree tab stays hidden until Update finds
            // an XML database.
            AddPresenter(Properties.Resources.Columns_s, dbColumnsPresenter);
            AddPresenter(Properties.Resources.View_s, metaTreeView);
            AddPresenter(Properties.Resources.Indexes_s, dbIndexPresenter);
            AddPresenter(Properties.Resources.ForeignKeys_s, dbForKeyPresenter);
            HidePresenter(metaTreeView);

        }

        public override void Update(object dataObject)
        {
            // When the input is null or not a DataSourceDBH, isXml stays false, so the column and
            // foreign key tabs are shown.
            var dbh = dataObject as DataSourceDBH;
            var isXml = false;
            if (dbh != null)
            {
                isXml = StudioEnvironment.EnvironmentDatabaseCollection.IsXmlDatabase(dbh.Element.Database);
            }
            // An XML database shows the tree and hides the columns and foreign keys. The index tab
            // is never hidden or shown by this method.
            if (isXml)
            {
                ShowPresenter(metaTreeView);
                HidePresenter(dbColumnsPresenter);
                HidePresenter(dbForKeyPresenter);
            }
            else
            {
                HidePresenter(metaTreeView);
                ShowPresenter(dbColumnsPresenter);
                ShowPresenter(dbForKeyPresenter);
            }
            // Visibility is set first, and the base presenter gets the original object even when
            // it was not a DataSourceDBH.
            base.Update(dataObject);
        }

        public override bool Deactivate()
        {
            // When the base presenter refuses to deactivate, false is returned and the current DB
            // context is left as it is.
            if (base.Deactivate())
            {
                DBContextManager.Instance.SetCurrentContext(TorriMex.Studio.DesignPatterns.State.ContextManager.NoContext);
                return true;
            }
            return false;
        }
    }
}
