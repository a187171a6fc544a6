/*
 * Tells CreateLine and CreateHeader whether to insert after or before the current item.
 */
namespace TorriMex.Studio.DataElement
{
	public enum InsertLocation
	{
        AfterCurrentItem,
        BeforeCurrentItem
    }
}
