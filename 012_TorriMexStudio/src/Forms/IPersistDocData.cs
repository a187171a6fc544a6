/*
 * Document save, reload and dirty tracking; SaveDocData reports cancellation through an out int.
 */
namespace TorriMex.Studio.Forms
{
	public interface IPersistDocData
	{
		bool IsDocDataDirty();
		void ReloadDocData(bool isClosing);
		void SaveDocData(out int saveCanceled);
        void MarkAsDirty();
	}
}
