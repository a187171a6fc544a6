using com.torrimex.util;

namespace TorriMex.Studio.DataElement
{
    /// <summary>
    /// Storage codes of variables as the Studio's editors take them.
    /// </summary>
    public static class VariableBase
    {
        /// <summary>
        /// The storage code of a blob vector by its blob type: a GUI blob is stored as a vector
        /// (BLOB_VECTOR storage, 'V'); the typed XML and JSON blobs are stored as blobs ('O'), as
        /// FieldExtensions.GetBlobStorageFromContent stores them.
        /// </summary>
        public static char AttrGuiCharFromBlobType(BlobContent blobType)
        {
            if (blobType == BlobContent.BLOB_TYPE_GUI)
            {
                return (char)StorageAttributeType.BLOB_VECTOR;
            }
            return (char)StorageAttributeType.BLOB;
        }
    }
}
