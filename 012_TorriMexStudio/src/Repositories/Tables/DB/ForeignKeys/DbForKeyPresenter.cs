using TorriMex.Common.Utils;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Repositories.Tables.DB.ForeignKeys
{
    /// <summary>
    /// The foreign keys tab of a table: its foreign keys with their segments, the counterpart of
    /// DbIndexPresenter.
    /// </summary>
    public class DbForKeyPresenter : MultipleElementsManagerPresenterBase
    {
        protected override bool NotifyOtherPresenters
        {
            get { return true; }
        }

        public DbForKeyPresenter()
            : base(new AttributeAwareColumnBuilder())
        {
            UIUtils.AddDictionary(this, "pack://application:,,,/Torrimex.Studio;component/Themes/DataRepositoryStyles.xaml");

            DataContext = new DbForKeyViewModel(new DbForKeyManager());

            SetEditMode(DataGridEditMode.Single);
        }

        /// <summary>
        /// Points the manager at the foreign keys and segments of a DataSourceDBH, or at empty
        /// collections when dbh is null, then installs a fresh DbForKeyViewModel.
        /// </summary>
        public override void Update(object dbh)
        {
            ((DbForKeyViewModel)DataContext).UnregisterEventHandlers();

            var manager = (DbForKeyManager)MultipleElementManager;
            var dataSourceDbh = dbh as DataSourceDBH;
            if (dataSourceDbh != null)
            {
                manager.DbhReference = new ComponentElementReference(new ComplexIsn(MagicObjects.File, dataSourceDbh.Isn, dataSourceDbh.Element.ComponentGlobalIsn));
                manager.DataElementCollection = dataSourceDbh.ForKeySegCollection;
                manager.ForKeyCollection = dataSourceDbh.ForKeyCollection;
            }
            else
            {
                manager = new DbForKeyManager();
            }

            var viewModel = new DbForKeyViewModel(manager);
            DataContext = viewModel;

            viewModel.Refresh();
        }

        public override bool Activate()
        {
            if (IsActive)
            {
                return true;
            }
            if (!base.Activate())
            {
                return false;
            }

            DBContextManager.Instance.SetCurrentContext(
                DBContextManager.CreateDbForeignKeysContext(((DbForKeyManager)MultipleElementManager).ForKeyCollection.Handle));

            return true;
        }

        /// <summary>
        /// The segment columns are picked from the columns of the table shown.
        /// </summary>
        protected override object GetZoomExtraData(ZoomType zoomType)
        {
            switch (zoomType)
            {
                case ZoomType.SelectDataSourceColumns:
                    return ((DbForKeyManager)MultipleElementManager).DbhReference.ReferencedElementKey;
                default:
                    return null;
            }
        }
    }
}
