/*
 * Converts between the index shown in a property grid and a ComplexIsn key that refers to a
 * component element of the kind given at construction. ConvertFrom accepts either a numeric
 * string, which is range-checked against the reference's MaxDisplayIndex, or a table element,
 * whose Isn is copied into the key. ConvertTo turns a ComplexIsn back into its display index
 * string. For Key and Field kinds, both directions first attach a parent key from GetParent, which
 * picks it according to which data source property the container's property list holds.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Repositories.Helps;
using TorriMex.Studio.Repositories.Menus;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation.PropertiesValidation;
using TorriMex.Studio.Bridge;
using System;
using System.ComponentModel;
using System.Globalization;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
    public class ComponentElementReferenceDisplayConverter : TypeConverter
    {
        /// <summary>
        /// Kind of element referenced; it selects the label used in range errors and whether a
        /// parent key is attached.
        /// </summary>
        private MagicObjects type;
        /// <summary>
        /// Supplies the property list and view model that GetParent inspects.
        /// </summary>
        private IPropertyListContainer container;

        public ComponentElementReferenceDisplayConverter(MagicObjects type, IPropertyListContainer container)
        {
            this.type = type;
            this.container = container;
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Strings plus the fixed repository types listed in IsValidSourceType are accepted;
            // every other type is left to the base converter.
            if (sourceType == typeof(String) || IsValidSourceType(sourceType))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }


        public override Object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            var reference = new ComponentElementReference(type);
            // Keys and fields are located within a parent data source, so the parent is attached
            // before any index is assigned.
            if (type == MagicObjects.Key|| type==MagicObjects.Field)
            {
                reference.ReferencedElementKey.Parent = GetParent();
            }
            // Stays 0 for empty or whitespace text, so blank input selects index 0.
            int intValue = 0;
            if (value is string)
            {

                // Non-numeric text fails with an invalid-type error naming the kind; blank text
                // passes and keeps 0.
                if (!String.IsNullOrWhiteSpace((string)value) && !Int32.TryParse((string)value, out intValue))
                    throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ErrorInvalidtype, type.ToString());

                // Used only as the label in the range error; kinds not listed here, such as Field,
                // leave it empty.
                String typeName = "";
                switch (type)
                {
                    case MagicObjects.Model:
                        typeName = Properties.Resources.Model_s;
                        break;
                    case MagicObjects.File:
                        typeName = Properties.Resources.DataSource_s;
                        break;
                    case MagicObjects.Help:
                        // The help label is prefixed by the edited property's name: "Prompt" gives
                        // "Prompt " plus the label, "HelpScr" gives a single space plus the label,
                        // and other names are joined with no space.
                        var propertyName = context.PropertyDescriptor.Name;
                        switch (propertyName)
                        {
                            case "HelpScr":
                                propertyName = " ";
                                break;
                            case "Prompt":
                            case "Tooltip":
                                propertyName += " ";
                                break;
                        }
                        typeName = propertyName + Properties.Resources.Helpscreen_s;
                        break;
                    case MagicObjects.Menu:
                        typeName = Properties.Resources.Menus_s;
                        break;
                    case MagicObjects.Right:
                        typeName = Properties.Resources.Right_s;
                        break;
                    case MagicObjects.Key:
                        typeName = Properties.Resources.Index_s;
                        break;
                }

                // DisplayIndex is set before the range check, so an out-of-range value is assigned
                // first and then rejected by the throw.
                reference.DisplayIndex = intValue;

                // Valid range is 0 to MaxDisplayIndex inclusive; with a maximum of 10, "12" throws
                // while "10" passes.
                Utils.ErrorUtils.PropertyCheckRangeValidation(intValue, 0, reference.MaxDisplayIndex, typeName.ToLower());
            }
            else if (value is ITableElement)
            {
                // A table element is taken by its Isn; items exposed by a component also record
                // which component they belong to.
                reference.ReferencedElementKey.Isn = (value as ITableElement).Isn;
                if (value is IComponentExposedItem)
                    reference.ReferencedElementKey.ComponentGlobalIsn = (value as IComponentExposedItem).ComponentGlobalIsn;                    
            }            

            // The inner key is returned, not the wrapper; values that are neither strings nor
            // table elements return the key as constructed.
            return reference.ReferencedElementKey;
        }

        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value,
            Type destinationType)
        {
            // Null is shown as "0", matching the blank-input case of ConvertFrom.
            if (value == null)
                return "0";
            if (value is ComplexIsn)
            {
                // The parent is set on the passed key itself, so the caller's object is changed as
                // well.
                if (type == MagicObjects.Key || type == MagicObjects.Field)
                {
                    (value as ComplexIsn).Parent = GetParent();
                }
                // Wrapping the key yields its display index, which is the text the grid shows.
                return new ComponentElementReference(value as ComplexIsn).DisplayIndex.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Checked in a fixed order: DataSrcNum, then SourceTable, then the data source key,
        /// position or locate-index properties, which require the container to be a
        /// DataSourceDefinition, then the foreign key property, which requires a ForeignKey.
        /// Returns null when none of these properties exist.
        /// </summary>
        public ComplexIsn GetParent()
        {
            if (container.PropList.IsPropertyExistsInModel(PropType.DataSrcNum))
            {
                return (ComplexIsn)container.PropertiesViewModel.GetPropertyValue(PropType.DataSrcNum);
            }
            else if (container.PropList.IsPropertyExistsInModel(PropType.SourceTable))
            {
                return (ComplexIsn)container.PropertiesViewModel.GetPropertyValue(PropType.SourceTable);
            }
            else if (container.PropList.IsPropertyExistsInModel(PropType.DatasourceKey) || container.PropList.IsPropertyExistsInModel(PropType.DatasourceDefaultPosition) || container.PropList.IsPropertyExistsInModel(PropType.DatasourceParentLocateIndex))
            {
                return ((DataSourceDefinition)container).CurrentDbhAsComplexIsn;
            }
            else if (container.PropList.IsPropertyExistsInModel(PropType.DatasourceforeignkeyPrimarykey))
            {
                return ((ForeignKey)container).ReferencedDbh.ReferencedElementKey;
            }
            return null;
        }

        public bool IsValidSourceType(Type item)
        {
            // Only exact type matches count; a subclass of one of these types is not accepted
            // here.
            return  item == typeof(Repositories.Helps.Help) || item == typeof(TaskHeader) || item == typeof(Menu) || item == typeof(DataSourceDefinition) || item == typeof(Fld) || item == typeof(Model) || item == typeof(Key)|| item== typeof(KeySelectionColumns);
        }
    }
}
