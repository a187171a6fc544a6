/*
 * Direction of a search, from first to last or reversed.
 */
namespace TorriMex.Common.Utils
{
	public enum SearchOrder 
	{
		FirstToLast,
		LastToFirst,
	}
}
