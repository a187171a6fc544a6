/*
 * Governs the type library property of ActiveX and OLE fields: when it is shown and editable,
 * which group it appears under, which editor edits it, and what happens to the dependent COM
 * properties after it changes. A change either re-inherits those properties or, for a field that
 * may be modified and is not COM locked, clears or re-inherits them.
 */
using System.Drawing.Design;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldTypeLibStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible, ISetPropertyData, IPropertyGroup, IPropertyUIEditor
    {
        public FieldTypeLibStrategy(IPropertyListContainer propertyListContainer) : base(propertyListContainer)
        {

        }
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = defaultReadOnly;
            if (ForceReadOnly)
                return true;

            // Fields other than ActiveX or OLE keep defaultReadOnly. Within this branch, a set
            // model locks the property, and so does an ActiveX field with no COM class or a zero
            // class id. The SpecialComChangeProps environment switch is checked last and unlocks
            // it regardless of both.
            if (list.IsFieldActiveX() || list.IsFieldOle())
            {
                if (!list.IsModelNull())
                    isReadOnly = true;
                 
                if (list.ComClass == null || list.ComClsIdIsZero())
                {
                    if (list.IsFieldActiveX())
                    {
                        isReadOnly = true;
                    }
                }
                if (StudioEnvironment.EnvironmentItem.SpecialComChangeProps)
                    isReadOnly = false;	
            }
            return isReadOnly;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            bool isVisiblity = false;
            // Ignores defaultVisibility: only ActiveX or OLE BLOB fields show the property.
            if (list.IsActiveXOROLEBlob())
                isVisiblity = true;
            return isVisiblity;
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // When the type library is inherited, the class, sub path and ActiveX default are
            // re-inherited so they match it.
            if (list.IsPropertyInherited(PropType.Typelib))
            {
                list.ReInherit(PropType.ComClass);
                list.ReInherit(PropType.ObjSubPath);
                list.ReInherit(PropType.ActivexDefault);
            }
            else
            {
                bool comLock = false;

                if (propertyListContainer is Program.DataView.Operation.DataViewVariableOperation)
                    comLock = ((Program.DataView.Operation.DataViewVariableOperation)propertyListContainer).ComLock;

                // A model re-inherits class and sub path, while a field clears them to null; in
                // both cases the ActiveX default is re-inherited afterwards.
                if (!comLock && list.FldCanBeModified())
                {
                    if (IsModel)
                    {
                        list.ReInherit(PropType.ComClass);
                        list.ReInherit(PropType.ObjSubPath);
                    }
                    else
                    {
                        list.ComClass = null;
                        list.ObjSubPath = null;
                    }

                    list.ReInherit(PropType.ActivexDefault);
                }
            }
        }

        public UITypeEditor GetEditor()
        {
            // A new editor is created on each call, bound to the current list and container.
            return new TypeLibUIEditor(list, propertyListContainer, PropType.Typelib);
        }

        public string GetPropertyGroupName(string defaultGroupName)
        {
            // Only ActiveX fields move to the ActiveX group; OLE fields keep the default group.
            if (list.IsFieldActiveX())
                return Resources.ActiveX_s;
            return defaultGroupName;
        }
    }
}
