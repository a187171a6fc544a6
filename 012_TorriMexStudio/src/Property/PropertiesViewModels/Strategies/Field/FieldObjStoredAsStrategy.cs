/*
 * Gives the "stored as" property of ActiveX and OLE fields its lock, visibility and group. The
 * rules resemble the instantiation strategy but start from the caller's default and add more
 * locks.
 */
using com.torrimex.util;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldObjStoredAsStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible, IPropertyGroup
    {

        public FieldObjStoredAsStrategy(DataElement.IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {

        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool returnVal = defaultReadOnly;

            if (ForceReadOnly)
                return true;

            if (list.IsFieldActiveX() || list.IsFieldOle())
            {
                if (!list.IsFieldActiveX() && list.OleWithoutTypeLib())
                    returnVal = true;
                if ((list.ComClass == null) || list.ComClsIdIsZero())
                    returnVal = true;
                if (list.ObjSubPathLen() > 0)
                    returnVal = true;
                // An ActiveX default value already set locks the property.
                if (list.ActivexDefault != null)
                    returnVal = true;
                if (!list.TypeLibIsEmpty() && !list.ClsIdExIsEmpty() && !((ClsidEx)list.ComClass).CanCreate)
                    returnVal = true;


                // Inside the COM block, fields that are neither model nor virtual are locked.
                if (!IsModel && !IsVirtual)
                    returnVal = true;

                // The environment switch clears every lock set earlier in this block.
                if (StudioEnvironment.EnvironmentItem.SpecialComChangeProps)
                    returnVal = false;
            }

            // This check sits after the COM block, so it holds even when the environment switch is
            // on. A non-model field with a non-null meta tree is always locked.
            if (!IsModel && !MetaTreeNull)
                returnVal = true;

            return returnVal;
        }
        public bool IsVisible(bool defaultVisibility)
        {
            bool returnVal = false;

            if (list.IsActiveXOROLEBlob())
                returnVal = true;

            return returnVal;
        }

        public string GetPropertyGroupName(string defaultGroupName)
        {
            if (list.IsFieldActiveX())
                return Resources.ActiveX_s;

            return defaultGroupName;
        }
    }
}
