/*
 * The description-pane view model for the font picklist. It shows fixed sample text under a sample
 * header and exposes the item passed to Update as the selected font.
 */
namespace TorriMex.Studio.Forms.Dialog.Font
{
    public class FontSampleViewModel:Forms.Dialog.PickListWithDescription.DescriptionViewModel
    {
        Environment.FontItem selectedFontItem;

        public Environment.FontItem SelectedFontItem
        {
            get { return selectedFontItem; }
            set { selectedFontItem = value; OnPropertyChanged("SelectedFontItem"); }
        }

        public FontSampleViewModel()
        {
            Description = Properties.Resources.FontSampleText_s;
            Header = Properties.Resources.Sample_s;
        }

        public override void Update(object item)
        {
            // Items that are not a FontItem set the property to null.
            SelectedFontItem = item as Studio.Environment.FontItem;
        }
    }
}
