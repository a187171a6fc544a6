/*
 * Builds the mobile device pick list. It is a read-only grid with Name, Size and Resolution
 * columns over a MobileDeviceSelectionManager, and the current row starts on the device whose name
 * was passed in.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Builders;
using TorriMex.Common.ViewModel;

namespace TorriMex.Studio.Program.MobilePreview
{
    class MobileDeviceItemSelectionPresenter : PickListPresenter
    {
        public MobileDeviceItemSelectionPresenter(string mobileDeviceItem)
            : base(new ReadOnlyColumnBuilder(new []{"Name", "Size", "Resolution"}), false, HelpWindowId.MobilePreViewPane)
        {          
            DataContext = new MultipleElementManagerViewModel(new MobileDeviceSelectionManager());

            // The lookup returns null when no device has this exact name, and that null goes
            // straight to MoveCurrentTo.
            MobileDeviceItem itemToSelect = StudioEnvironment.MobileDeviceItemCollection.MobileDeviceItemByName(mobileDeviceItem);

            ((MultipleElementManagerViewModel)DataContext).MoveCurrentTo(itemToSelect);

           
        }
    }
}
