/*
 * Handles a field's blob content property. It shows the property only for plain blobs, limits its
 * choices to the content options and recomputes storage when the content changes.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.Property;
using System.Collections;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
   class FieldContentStrategy : FieldStrategyBase,IPropertyVisible,ISetPropertyData, IPropertyEnumSubset
    {
        public FieldContentStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }
        
       
        #region IPropertyVisible
       
            /// <summary>
            /// Only blobs qualify, and blobs that are ActiveX, OLE, or of Dll or Routine style are
            /// hidden too. Non-blobs are hidden whatever the default.
            /// </summary>
            public bool IsVisible(bool defaultVisibility)
            {
                bool visible = false;
                if (list.Attribute == StorageAttributeType.Blob)
                {

                    visible = true;

                    if (list.IsFieldActiveX() || list.IsFieldOle() || (list.FieldStyle == FldStyle.Dll) ||
                        (list.FieldStyle == FldStyle.Routine))
                    {

                        visible = false;

                    }
                }
                return visible;
            }
        #endregion
        #region ISetPropertyData

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
          // Storage is derived from list.Content rather than from newValue, so this relies on the
          // content already being stored on the list.
          list.Storage =  FieldExtensions.GetBlobStorageFromContent(list.Content);
        }
        #endregion


        #region Implementation of IPropertyEnumSubset

        public IList GetEnumSubset()
        {
            // Each content option contributes its Val, boxed to object so the grid receives a
            // non-generic IList.
            return contentOptions.Select(n => n.Val).Cast<object>().ToList();            
            
        }
        #endregion
    }
}
