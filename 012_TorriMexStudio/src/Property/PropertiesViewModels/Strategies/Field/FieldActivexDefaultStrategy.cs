/*
 * Answers the property grid's questions about a field's ActiveX default value: whether it may be
 * edited, whether it is shown, which group it sits under, how it is displayed and which dialog
 * edits it. The read-only, visibility and group answers read the shared list from
 * FieldStrategyBase on each call, so they follow the field's current COM settings.
 */
using TorriMex.Studio.DataElement;
using com.torrimex.util;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Field;
using System.ComponentModel;
using System.Drawing.Design;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldActivexDefaultStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible, IPropertyGroup, IPropertyDisplay, IPropertyUIEditor
    {
        public FieldActivexDefaultStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        /// <summary>
        /// ForceReadOnly wins outright. Otherwise the grid's default stands unless the field is
        /// ActiveX or OLE. For those, each check below can only lock the value and never unlock it,
        /// so any single match makes it read-only.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            var isReadOnly = defaultReadOnly;
            if (ForceReadOnly)
            {
                return true;
            }
            if ((list.IsFieldActiveX() || list.IsFieldOle()))
            {
                // Applies to OLE fields only: an OLE object with no type library is locked.
                if ((list.IsFieldActiveX() == false) && list.OleWithoutTypeLib())
                {
                    isReadOnly = true;
                }
                if (((ClsidEx)list.ComClass == null) || list.ComClsIdIsZero())
                {
                    isReadOnly = true;
                }
                if (list.ObjSubPathLen() > 0)
                {
                    isReadOnly = true;
                }
                if (list.ObjInstansiation == FieldComAlloc.StaticInstance)
                {
                    isReadOnly = true;
                }
                // Locked when both the type library and the class id are present but the class
                // reports that it cannot be created.
                if ((!list.TypeLibIsEmpty() && !list.ClsIdExIsEmpty()) && !((ClsidEx)list.ComClass).CanCreate)
                {
                    isReadOnly = true;
                }
            }
            return isReadOnly;
        }


        public bool IsVisible(bool defaultVisibility)
        {
            return list.IsFieldActiveX();
        }

        #region Implementation of IPropertyGroup

        public string GetPropertyGroupName(string defaultGroupName)
        {
            if (list.IsFieldActiveX())
            {
                return TorriMex.Studio.Properties.Resources.ActiveX_s;
            }

            return defaultGroupName;
        }

        public TypeConverter GetConverter()
        {
            return new FieldActivexDefaultConverter();
        }

        #endregion

        #region Implementation of IPropertyUIEditor

        UITypeEditor IPropertyUIEditor.GetEditor()
        {
            return new ZoomOldDialogWindowBaseUIEditor(list, propertyListContainer, PropType.ActivexDefault);
        }
        #endregion
    }
}
