/*
 * Handles the object sub-path of ActiveX and OLE fields. Besides the lock, visibility and group,
 * it supplies a custom editor and a read-only display converter, and it limits inheritance.
 * SetData is where setting a sub-path changes related properties: it forces the GETOBJECT
 * instantiation mode and resets the ActiveX default and the model GUI interface properties. A
 * non-empty sub-path is also what locks the instantiation and stored-as properties in their own
 * strategies.
 */
using com.torrimex.util;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldObjSubPathStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible, ISetPropertyData, IPropertyGroup, IPropertyUIEditor, IPropertyDisplay, IAllowInherit
    {
        public FieldObjSubPathStrategy(DataElement.IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        #region IPropertyReadOnly

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool returnVal = defaultReadOnly;

            if (ForceReadOnly)
                return true;

            // Non-COM fields keep the default, or are read-only when forced.
            if (list.IsFieldActiveX() || list.IsFieldOle())
            {
                if (!list.IsFieldActiveX() && list.OleWithoutTypeLib())
                    returnVal = true;
                if ((list.ComClass == null) || list.ComClsIdIsZero())
                    returnVal = true;

                // ComLock comes from the base class and locks the sub-path while it is set.
                if (ComLock)
                    returnVal = true;

                if (!IsModel && !IsVirtual)
                    returnVal = true;

                // This override must come after every lock in the block, because it clears them
                // all.
                if (StudioEnvironment.EnvironmentItem.SpecialComChangeProps)
                    returnVal = false;
            }

            return returnVal;
        }
        #endregion

        #region IPropertyVisible

        public bool IsVisible(bool defaultVisibility)
        {
            bool returnVal = false;

            if (list.IsActiveXOROLEBlob())
                returnVal = true;

            return returnVal;
        }
        #endregion

        #region ISetPropertyData

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // Only a non-empty sub-path triggers these changes. Clearing the sub-path to length 0
            // leaves the related properties untouched.
            if (list.ObjSubPathLen() > 0)
            {
                // With a sub-path the object is obtained, not allocated, so the instantiation mode
                // is forced to GETOBJECT.
                list.ObjInstansiation = FieldComAlloc.FIELD_COM_ALLOC_GETOBJECT;

                // ActiveX fields drop their default value outright, while OLE fields fall back to
                // the inherited ActivexDefault.
                if (list.IsFieldActiveX())
                    list.ActivexDefault = null;
                else
                    list.ReInherit(PropType.ActivexDefault);

                // Both model GUI interface properties go back to their inherited values so they
                // stay in line with the new sub-path.
                list.ReInherit(PropType.ModelGuiInt);
                list.ReInherit(PropType.ModelGuiIntTbl);
            }
        }
        #endregion

        #region Implementations.IPropertyGroup

        public string GetPropertyGroupName(string defaultGroupName)
        {
            if (list.IsFieldActiveX())
                return Resources.ActiveX_s;

            return defaultGroupName;
        }
        #endregion

        #region IPropertyUIEditor

        /// <summary>
        /// Editing goes through ObjectSubPathUIEditor, which is given the property list, the
        /// container and the ObjSubPath property type.
        /// </summary>
        public UITypeEditor GetEditor()
        {
            return new ObjectSubPathUIEditor(list, propertyListContainer, PropType.ObjSubPath);
        }
        #endregion

        #region IPropertyDisplay

        public TypeConverter GetConverter()
        {
            // The grid shows the value through ReadOnlyDisplayConverter, while changes come
            // through the editor above.
            return new ReadOnlyDisplayConverter();
        }
        #endregion

        #region IAllowInherit

        public bool AllowInherit(bool defaultValue)
        {
            bool returnVal = defaultValue;

            // Once ComClass is overridden locally rather than inherited, the sub-path cannot be
            // inherited either, whatever the default.
            if (!list.IsPropertyInherited(PropType.ComClass))
                returnVal = false;

            return returnVal;
        }
        #endregion
    }
}
