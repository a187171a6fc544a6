/*
 * Derives field attributes from a field's storage attribute, picture and style, keeping
 * type-specific rules out of the field class. FieldPictureFill parses the picture into PictureData
 * and writes length, flip and numeric parts back to the property list. SetDefaultPicture supplies
 * a picture for some types whose picture is empty. GetBlobStorageFromContent and
 * GetDisplayAttribute are pure mappings: from blob content to storage, and from blob field style
 * to the attribute shown.
 */
using System;
using TorriMex.Studio.DataSource;
using com.torrimex.util;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Picture;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.Enums;
using TorriMex.Studio.Program;

namespace TorriMex.Studio.DataSource
{
    /// <summary>
    /// Extends the DBA of the class Fld with capabilities that are different for different types of fields.
    /// The purpose is to leave class Fld clean of type specific code
    /// </summary>
    static class FieldExtensions
    {

        /// <summary>
        /// fills the attributes that are based on calculations from the picture field
        /// </summary>
        public static void FieldPictureFill(this MagicPropListBase propList, DBHBase Dbh)
        {
            PictureData pic = null;
            // Only task-scoped property lists pass a task to the picture parser; all others parse
            // with null.
            Task task = (propList is TaskElementPropList ? ((TaskElementPropList)propList).Task : null);

            switch (propList.Attribute)
            {
                case StorageAttributeType.ALPHA:  // text, flipped when the picture is hebrew
                    FMInfo info = null;
                    pic = new PictureData(propList.Attribute, propList.Picture, task); //length and hebrew only
                    propList.Length = pic.PicDetails.Size;
                    // The FMInfo is looked up only when a handler is given. The condition order
                    // below checks Dbh before touching info, so a null handler simply leaves Flip
                    // false.
                    if (Dbh != null)
                        info = (FMInfo)ProjectManager.Instance.FMInfoManager.FMInfoCollection[(Int32)Dbh.Db]; //length and hebrew only
                    propList.Flip = ((pic.PicDetails.Hebrew != 0) && Dbh != null && info.IsFlipHebrew);
                    break;
                case StorageAttributeType.NUMERIC:
                    pic = new PictureData(propList.Attribute, propList.Picture, task);
                    // Whole, Dec and Negative are rewritten when the field has a model (model Isn
                    // above zero) or when the stored whole-digit count no longer matches the
                    // picture. Otherwise the stored values are kept.
                    if ((propList.Model.Model.Isn > 0) || (propList.Whole != pic.PicDetails.Whole))
                    {
                        // type numeric
                        propList.Whole = pic.PicDetails.Whole;      // not zero if numeric
                        propList.Dec = pic.PicDetails.Dec;          // not zero if numeric
                        propList.Negative = pic.PicDetails.Negative;// not zero if numeric
                    }
                    break;
                case StorageAttributeType.BLOB:
                    // type blob
                    pic = new PictureData(propList.Attribute, propList.Picture, task);
                    propList.Length = pic.PicDetails.SizeofBlobType; //blob specific attributes
                    break;
                case StorageAttributeType.UNICODE:
                    pic = new PictureData(propList.Attribute, propList.Picture, task);
                    // Unicode length is in bytes: a picture of 10 characters with a wide char size
                    // of 2 gives Length 20.
                    propList.Length = pic.PicDetails.Size * pic.PicDetails.SizeofWchar;
                    break;
                default:
                    break;	// no need for extra picture related processing
            }
        }

        public static void SetDefaultPicture(MagicPropListBase list)
        {
            // Blob fields and fields that already have a picture are left untouched; of the rest,
            // only boolean, date and time get a default.
            if (list.Attribute != StorageAttributeType.BLOB && list.Picture.Length == 0)
            {
                switch (list.Attribute)
                {
                    case StorageAttributeType.BOOLEAN:
                        list.Picture = "5"; // default length for Boolean: 5
                        break;
                    case StorageAttributeType.DATE:
                        // Date order follows the environment setting: year last gives ##/##/####,
                        // otherwise ####/##/##.
                        list.Picture = StudioEnvironment.EnvironmentItem.DateYearLast == true ? @"##/##/####" : @"####/##/##";
                        break;
                    case StorageAttributeType.TIME:
                        list.Picture = "HH:MM:SS";
                        break;
                    default:
                        break;// nothing special for all the rest
                }
            }
        }

        public static Storage GetBlobStorageFromContent(this BlobContent ContentType)
        {
            switch (ContentType)
            {
                case BlobContent.BLOB_TYPE_GUI:
                    return Storage.BLOB_VECTOR;
                case BlobContent.BLOB_TYPE_OPEN_XML:
                    return Storage.BLOB_TYPED;
                case BlobContent.BLOB_TYPE_OPEN_JSON:
                    return Storage.BLOB_JSON;
                // Content types not listed above map to typed blob storage, the same as the XML
                // content type.
                default:
                    return Storage.BLOB_TYPED;
            }
        }


        /// <summary>
        /// Non-blob attributes are returned as stored. Blob fields are refined by field style into
        /// bitmap, icon, vector, button or menu, and any other style keeps BLOB.
        /// </summary>
        public static StorageAttributeType GetDisplayAttribute(this MagicPropList propList)
        {
            StorageAttributeType attrib = propList.Attribute;
            if (propList.Attribute == StorageAttributeType.BLOB)
            {
                switch (propList.FieldStyle)
                {
                    case FldStyle.BLOB_BMP:
                        attrib = StorageAttributeType.BITMAP;
                        break;
                    case FldStyle.BLOB_ICON:
                        attrib = StorageAttributeType.ICON;
                        break;
                    case FldStyle.BLOB_VECTOR:
                        attrib = StorageAttributeType.WVECTOR;
                        break;
                    case FldStyle.BLOB_VECTOR_E:
                        attrib = StorageAttributeType.EVECTOR;
                        break;
                    case FldStyle.BLOB_VECTOR_B:
                        attrib = StorageAttributeType.BUTTON;
                        break;
                    case FldStyle.BLOB_VECTOR_M:
                        attrib = StorageAttributeType.MENU;
                        break;
                    default:
                        break;
                }
            }
            return attrib;
        }
    }
}
