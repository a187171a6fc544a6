/*
 * Builds the editor for a storage attribute. It first parses the picture into a PictureData, then
 * picks the editor class; Unicode, alpha and boolean share the alpha editor. An attribute with no
 * editor returns null, even though the PictureData and its native parse have already been created.
 */
using System.Windows;
using com.torrimex.util;
using TorriMex.Studio.Program;

namespace TorriMex.Studio.Picture
{
    public class PictureEditorFactory
    {
        public static PictureEditor GetPictureEditor(StorageAttributeType attribute, Task task, string picture)
        {
            var pictureData = new PictureData(attribute, picture, task);
            switch (attribute)
            {
                case StorageAttributeType.UNICODE:
                case StorageAttributeType.ALPHA:
                case StorageAttributeType.BOOLEAN:
                    return new AlphaPictureEditor(pictureData, attribute);
                case StorageAttributeType.DATE:
                    return new DatePictureEditor(pictureData);
                case StorageAttributeType.NUMERIC:
                    return new NumericPictureEditor(pictureData);
                case StorageAttributeType.TIME:
                    return new TimePictureEditor(pictureData);
                default:
                    return null;
            }
        }
    }
}
