/*
 * Governs a field's COM class property for ActiveX and OLE fields and, after the class changes,
 * realigns the dependent COM properties. SetData calls FldRealSetComClass, which re-inherits or
 * clears the object sub-path and the ActiveX default and may switch instantiation to static.
 * Static instantiation in turn locks the ActiveX default value in FieldActivexDefaultStrategy.
 */
using TorriMex.Studio.DataElement;
using com.torrimex.util;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using System.Drawing.Design;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldComClassStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible, ISetPropertyData, IPropertyGroup
        , IPropertyUIEditor
    {
        public FieldComClassStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {

        }

        /// <summary>
        /// When the class itself is inherited, the sub-path and ActiveX default simply follow
        /// inheritance and nothing else changes.
        /// </summary>
        private void FldRealSetComClass()
        {
            if (list.IsPropertyInherited(PropType.ComClass))
            {
                list.ReInherit(PropType.ObjSubPath);
                list.ReInherit(PropType.ActivexDefault);
                return;
            }

            // A model re-inherits its sub-path while a real field loses it. Likewise, a non-model
            // ActiveX field loses its ActiveX default, and every other case re-inherits it.
            if (IsModel)
            {
                list.ReInherit(PropType.ObjSubPath);
            }
            else
            {
                list.ObjSubPath = null;
            }

            if (list.IsFieldActiveX() && (IsModel == false))
            {
                list.ActivexDefault = null;
            }
            else
            {
                list.ReInherit(PropType.ActivexDefault);
            }

            if (!list.TypeLibIsEmpty() && !list.ClsIdExIsEmpty())
            {
                list.ObjInstansiation = FieldComAlloc.StaticInstance;
            }
        }
        #region IPropertyReadOnly
        /// <summary>
        /// Order matters here. A null model locks, and a data view variable's ComLock then
        /// overwrites that result either way. OLE without a type library locks again, and the
        /// SpecialComChangeProps environment setting unlocks everything; only ForceReadOnly beats
        /// it. Non-COM fields keep the default.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
         bool isReadOnly = defaultReadOnly;
         if (ForceReadOnly)
         {
             return true;
         }
            if (list.IsFieldActiveX() || list.IsFieldOle())
            {

                if (list.IsModelNull())
                {
                    isReadOnly = true;
                }
                if (propertyListContainer is DataViewVariableOperation)
                {
                    isReadOnly = ((DataViewVariableOperation)propertyListContainer).ComLock;
                }
                if (!list.IsFieldActiveX() && list.OleWithoutTypeLib())
                {
                    isReadOnly = true;
                }
                    if (StudioEnvironment.EnvironmentItem.SpecialComChangeProps)
                    {
                        isReadOnly = false;
                    }
            }
            return isReadOnly;
        }

        #endregion
        #region IPropertyVisible
        /// <summary>
        /// Shown only for ActiveX or OLE blobs, whatever the default.
        /// </summary>
        public bool IsVisible(bool defaultVisibility)
        {
            bool visible = false;
            if (list.IsActiveXOROLEBlob())
            {
             
                visible= true;

            }
            
            return visible;
        }

        #endregion

        #region ISetPropertyData
        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            FldRealSetComClass();
        }

        #endregion

        #region Implementation of IPropertyGroup

        public string GetPropertyGroupName(string defaultGroupName)
        {
            if (list.IsFieldActiveX())
            {
                return TorriMex.Studio.Properties.Resources.ActiveX_s;
            }
           
            return defaultGroupName;
        }
        #endregion

        #region IPropertyUIEditor
        public UITypeEditor GetEditor()
        {
          // PropType.ComClass tells the shared dialog editor which property to open.
          return new ZoomOldDialogWindowBaseUIEditor(list, propertyListContainer, PropType.ComClass);
        }
        #endregion
    }
}
