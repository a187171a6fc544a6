/*
 * Holds the display and editing metadata of one property: its data type, allowed enum values,
 * resource keys for name, group and description, ordering, zoom and a set of flags. An instance is
 * filled all at once through the full constructor, or starts from the parameterless defaults. It
 * can also be partly refreshed from a native MAP_DETAIL record. Clone makes a shallow copy, so a
 * clone shares its EnumType and its allowedEnumValues list with the source.
 */
using log4net;
using System;
using System.Collections.Generic;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property
{
    [Serializable]
    public class MapDetails : ICloneable
    {

        #region Fields
        public DataTypes DataType { set; get; }
        public Type EnumType { get; set; }
        public List<Object> allowedEnumValues { get; set; }
        public PropType AsDataProp;
        public string NameKey { get; set; }
        public string GroupKey { get; set; }
        public string DescriptionKey { get; set; }
        public string ValidFormat { get; set; }
        public int OrderIndicator { get; set; }
        public PropZoom Zoom { get; set; }
        public bool HasExpression { get; set; }
        public bool VisibleInModel { get; set; }
        public bool IsInCtl { get; set; }
        public bool Enabled { get; set; } 
        public bool AllowInheritence { get; set; }
        public bool EnableEdit { get; set; }
        public bool ShowInModel { get; set; }
        public bool WithData { get; set; }
        public int LocationInGroup { get; private set; }
        #endregion

        /// <summary>
        /// The visible argument sets VisibleInModel and asDataType sets AsDataProp. The ShowInModel
        /// parameter has the same name as its property, so the assignment needs the this qualifier.
        /// </summary>
        public MapDetails(DataTypes dataType, Type enumType, string nameKey, string groupKey, string descriptionKey, string validFormat, int orderIndicator, PropZoom zoom, bool hasExpression, bool visible, bool isInCtl, bool enabled, bool allowInheritence, bool enableEdit,
                            bool ShowInModel, bool withData, PropType asDataType, int locationInGroup, List<object> allowedEnumValues)
        {
            DataType = dataType;
            EnumType = enumType;
            NameKey = nameKey;
            GroupKey = groupKey;
            DescriptionKey = descriptionKey;
            ValidFormat = validFormat;
            OrderIndicator = orderIndicator;
            Zoom = zoom;
            HasExpression = hasExpression;
            VisibleInModel = visible;
            IsInCtl = isInCtl;
            Enabled = enabled;
            AllowInheritence = allowInheritence;
            EnableEdit = enableEdit;
            this.ShowInModel = ShowInModel;
            this.allowedEnumValues = allowedEnumValues;
            WithData = withData;
            AsDataProp = asDataType;
            LocationInGroup = locationInGroup;
        }

        /// <summary>
        /// Any flag not set here stays false, DataType and OrderIndicator keep their zero values,
        /// and the string keys and the list stay null.
        /// </summary>
        public MapDetails()
        {        
            AsDataProp = PropType.None;
            Zoom = PropZoom.None;
            IsInCtl = true;
            Enabled = true;
            AllowInheritence = true;
            EnableEdit = true;
        }

        #region ICloneable
        public object Clone()
        {
            MapDetails ret = (MapDetails)this.MemberwiseClone();

            return ret;
        }
        #endregion

        /// <summary>
        /// Only the group, the location in the group and the flags come from the native record.
        /// Data type, name and description keys, order and zoom keep their current values.
        /// </summary>
        public void ConvertFromDllElement(Bridge.StudioDllWrapper.MAP_DETAIL dllElement)
        {
            LocationInGroup = dllElement.InGroupLoc ;
            GroupKey = Utils.MarshalObject.UnmarshalAndFreeAnsi(dllElement.Group);
            // Native flags are integers, and any nonzero value counts as true.
            WithData = dllElement.WithData != 0;
            ShowInModel = dllElement.ShowInModel != 0;
            HasExpression = dllElement.HasExpression != 0;
            // VisibleInModel is derived, not read. It is true when the record has data or an
            // expression, e.g. WithData 0 and HasExpression 1 gives true.
            VisibleInModel = WithData || HasExpression;
            Enabled = dllElement.IsEnabled != 0;
        }


    }
}
