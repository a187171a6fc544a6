/*
 * Maps a ZoomType enum value to the DllObjectType named by the ZoomTypeAttribute on that enum
 * member, found by reflection. If the member has no attribute, or the lookup throws,
 * ZoomTypeAttribute.Default's related type is returned.
 */
namespace TorriMex.Studio.Utils
{
    using System.Reflection;
    using Project;
    using DataElement;

    public class ZoomTypeToDllObjectTypeConversion
    {
        public static DllObjectType GetRelatedDllObjectType(ZoomType enumValue)
        {
            ZoomTypeAttribute[] attr = null;
            try
            {
                FieldInfo fieldInfo = enumValue.GetType().GetField(enumValue.ToString());
                attr = (ZoomTypeAttribute[])fieldInfo.GetCustomAttributes(typeof(ZoomTypeAttribute), false);
            }
            catch { }

            if (attr == null || attr.Length == 0)
            {
                return ZoomTypeAttribute.Default.DllObjectTypeRelated;
            }

            return attr[0].DllObjectTypeRelated;
        }
    }
}
