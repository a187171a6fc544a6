/*
 * Grid row that lists a key by its description for selection. Name and Comment come straight from
 * its own properties, with no native struct conversion.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Builders;
using static TorriMex.Studio.Bridge.StudioDllWrapper;


namespace TorriMex.Studio.DataSource
{
    class KeySelectionColumns : TableElementAdapter, IComment, IItemName
    {
        public override int Isn { get; set; }

        [ColumnProperties(DisplayIndex = 1,
                          HeaderResourceKey = "Name_s",
                          MaxLength = 30)]      
        public string KeyDescription { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// Exposes the description as the item name, so the two always match.
        /// </summary>
        public string Name
        {
            get { return KeyDescription; }
        }

        public KeySelectionColumns()
        {
            
        }
    }
}
