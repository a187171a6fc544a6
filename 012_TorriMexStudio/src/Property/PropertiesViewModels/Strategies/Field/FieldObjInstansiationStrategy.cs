/*
 * Gives the object-instantiation property of ActiveX and OLE fields its lock, visibility and
 * group. A series of COM conditions is checked in order, and a global environment switch can
 * unlock the property after all of them.
 */
using com.torrimex.util;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldObjInstansiationStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible, IPropertyGroup
    {
        public FieldObjInstansiationStrategy(DataElement.IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Fields that are neither ActiveX nor OLE skip the block, so they stay editable unless
            // ForceReadOnly is set.
            bool returnVal = false;

            if (ForceReadOnly)
                return true;

            if (list.IsFieldActiveX() || list.IsFieldOle())
            {
                // This is an OLE field (not ActiveX) that has no type library.
                if (!list.IsFieldActiveX() && list.OleWithoutTypeLib())
                    returnVal = true;
                if ((list.ComClass == null) || list.ComClsIdIsZero())
                    returnVal = true;

                // A non-empty object sub-path locks this property. FieldObjSubPathStrategy.SetData
                // sets ObjInstansiation to GETOBJECT in that case.
                if (list.ObjSubPathLen() > 0)
                    returnVal = true;

                // Short-circuit order matters here: ComClass is cast to ClsidEx only after both
                // the type library and the extended class id are known to be non-empty.
                if (!list.TypeLibIsEmpty() && !list.ClsIdExIsEmpty() && !((ClsidEx)list.ComClass).CanCreate)
                    returnVal = true;

                if (list.IsFieldActiveX() && propertyListContainer is LogicVariableOperation)
                    returnVal = true;

                // This check has to stay last inside the block, because it overrides every lock
                // set above.
                if (StudioEnvironment.EnvironmentItem.SpecialComChangeProps)
                    returnVal = false;
            }

            return returnVal;
        }
        public bool IsVisible(bool defaultVisibility)
        {
            // The caller's default is ignored. The property is shown only for ActiveX or OLE
            // blobs.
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
