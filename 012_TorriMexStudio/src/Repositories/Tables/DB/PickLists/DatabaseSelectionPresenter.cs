/*
 * Sets up the database pick list. It builds a view model over a DatabaseSelectionManager
 * restricted by the given filter, applies a second filter made by the factory, and then moves the
 * current row to the database named by the argument so the list opens on that choice.
 */
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.Filters;
using com.torrimex.util;

namespace TorriMex.Studio.Repositories.Tables.DB.PickLists
{
    class DatabaseSelectionPresenter : PickListPresenter
    {
        public DatabaseSelectionPresenter(string database, DatabaseFilters filter, IFilterFactory filterFactory)
            : base(new AttributeAwareColumnBuilder(), false, HelpWindowId.None)
        {
            
            MultipleElementManagerViewModel viewModel = new MultipleElementManagerViewModel(new DatabaseSelectionManager(filter));
            viewModel.SetFilter(filterFactory.CreateFilter()); 
            
            DataContext = viewModel;

            EnvironmentDatabase element = StudioEnvironment.EnvironmentDatabaseCollection.EnvironmentDatabaseByName(database);
            ((MultipleElementManagerViewModel) DataContext).MoveCurrentTo(element);
        }
    }
}
