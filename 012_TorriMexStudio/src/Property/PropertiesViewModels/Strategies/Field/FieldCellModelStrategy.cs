/*
 * Shows a field's cell model only for vector blobs, edits it with ModelUIEditor and displays it by
 * its name.
 */
using TorriMex.Studio.DataElement;
using com.torrimex.util;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Field;
using System.ComponentModel;
using System.Drawing.Design;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldCellModelStrategy : FieldStrategyBase, IPropertyVisible,IPropertyUIEditor,IPropertyDisplay
    {
        public FieldCellModelStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        /// <summary>
        /// Starts hidden and ignores the grid's default. The .NET blob check runs last, so it hides
        /// the property even when the vector check matched.
        /// </summary>
        public bool IsVisible(bool defaultVisibility)
        {
            bool visible = false;
            if (list.IsVectorBlob())
            {
                visible = true;
            }
            if ((list.IsDotNetBlob()))
            {
                visible = false;

            }
          return visible;
        }

        public UITypeEditor GetEditor()
        {
         // PropType.CellModel tells the shared model editor which property it is editing.
         return   new ModelUIEditor(propertyListContainer,PropType.CellModel);
        }

        public TypeConverter GetConverter()
        {
            return new CellModelToCellModelNameConverter(propertyListContainer);
        }

    }
}
