using com.torrimex.util;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    /// <summary>
    /// The PartOfDataView setting is shown only for model fields or virtual fields.
    /// </summary>
    class FieldPartOfDataViewStrategy : FieldStrategyBase, IPropertyVisible
    {

        public FieldPartOfDataViewStrategy(DataElement.IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        #region IPropertyVisible
        /// <summary>
        /// Field's PartOfDataView property is relevant only if this is MODEL field (MODEL fields are those fields that under MAIN PROGRAM of SUB FORM. Model fields are parent 
        /// of each DATAVIEW and new fields added under DATAVIEWS), or non_MODEL field that is connected to DaseView
        /// </summary>
        /// <returns>true if field is MODEL field or NON_MODEL that is connected to DaseView</returns>
        public bool IsVisible(bool defaultVisibility)
        {
            bool returnVal = defaultVisibility;

            // Visible only when the field is a model field or a virtual field.
            if (!IsModel && !IsVirtual)
                returnVal = false;

            return returnVal;
        }
        #endregion
    }
}
