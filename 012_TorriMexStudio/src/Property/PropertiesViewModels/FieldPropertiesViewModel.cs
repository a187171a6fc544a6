/*
 * Holds the field property strategies and applies edits to a field's properties. The constructor
 * fills the inherited strategies table with one strategy per PropType, all built on the same
 * property list container. SetPropertyValue writes the new value into the container's
 * MagicPropListBase and then passes the old and new values to the strategy for that key. Editing
 * Model or DefaultStorage makes the method call itself again to push dependent values. The class
 * and component names come from casting the container to Model or DataSource.Fld, depending on the
 * IsModel flag of the container's own view model.
 */
using System.ComponentModel;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels
{
    internal class FieldPropertiesViewModel : PropertiesViewModel
    {
        /// <summary>
        /// Hides the base member of the same name. The as-cast yields null when BaseList is not a
        /// MagicPropListBase, so every use below depends on the container supplying that list type.
        /// </summary>
        private new MagicPropListBase list => BaseList as MagicPropListBase;
        private IPropertyListContainer propertyListContainer;
        /// <summary>
        /// Is passed only to the Picture and Attribute strategies. GetClassName and
        /// GetComponentName read the IsModel flag on the container's view model instead.
        /// </summary>
        private bool isModel;

        public FieldPropertiesViewModel(IPropertyListContainer propertyListContainer, bool isModel) : base(propertyListContainer)
        {
            this.propertyListContainer = propertyListContainer;
            this.isModel = isModel;
            // Each indexer assignment replaces any strategy already stored under the key. After
            // the constructor, any PropType set here resolves to the instance assigned last for
            // it.
            strategies[PropType.Tooltip] = new FieldTooltipStrategy(propertyListContainer);
            strategies[PropType.Prompt] = new FieldPromptStrategy(propertyListContainer);
            strategies[PropType.HelpScr] = new FieldHelpScrStrategy(propertyListContainer);
            strategies[PropType.AllowNull] = new FieldAllowNullStrategy(propertyListContainer);
            strategies[PropType.NullValue] = new FieldNullValueStrategy(propertyListContainer);
            strategies[PropType.NullDisplay] = new FieldNullDisplayStrategy(propertyListContainer);
            strategies[PropType.DefaultNull] = new FieldDefaultNullStrategy(propertyListContainer);
            strategies[PropType.DefaultValue] = new FieldDefaultValueStrategy(propertyListContainer);
            strategies[PropType.DbDefaultValue] = new FieldDbDefaultValueStrategy(propertyListContainer);
            strategies[PropType.Translation] = new FieldTranslationStrategy(propertyListContainer);
            strategies[PropType.DefaultStorage] = new FieldDefaultStorageStrategy(propertyListContainer);
            strategies[PropType.DatabaseDefinition] = new FieldDatabaseDefinitionStrategy(propertyListContainer);
            strategies[PropType.Modifiable] = new FieldModifiableStrategy(propertyListContainer);
            strategies[PropType.Length] = new FieldLengthStrategy(propertyListContainer);
            strategies[PropType.Storage] = new FieldStorageStrategy(propertyListContainer);
            strategies[PropType.DiffUpdate] = new FieldDiffUpdateStrategy(propertyListContainer);
            strategies[PropType.DbType] = new FieldDbTypeStrategy(propertyListContainer);
            strategies[PropType.UserType] = new FieldUserTypeStrategy(propertyListContainer);
            strategies[PropType.Typelib] = new FieldTypeLibStrategy(propertyListContainer);
            strategies[PropType.ComClass] = new FieldComClassStrategy(propertyListContainer);
            strategies[PropType.ObjSubPath] = new FieldObjSubPathStrategy(propertyListContainer);
            strategies[PropType.ObjStoredAs] = new FieldObjStoredAsStrategy(propertyListContainer);
            strategies[PropType.ObjInstansiation] = new FieldObjInstansiationStrategy(propertyListContainer);
            strategies[PropType.ActivexDefault] = new FieldActivexDefaultStrategy(propertyListContainer);
            strategies[PropType.Model] = new FieldModelStrategy(propertyListContainer);
            strategies[PropType.PartOfDatetime] = new FieldPartOfDateTimeStrategy(propertyListContainer);
            strategies[PropType.PartOfDataview] = new FieldPartOfDataViewStrategy(propertyListContainer);
            strategies[PropType.DisplayName] = new FieldDisplayNameStrategy(propertyListContainer);
            strategies[PropType.TaskVarDisplayName] = new FieldTaskVarDisplayNameStrategy(propertyListContainer);
            strategies[PropType.DbName] = new FieldDbNameStrategy(propertyListContainer);
            strategies[PropType.DbInfo] = new FieldDbInfoStrategy(propertyListContainer);
            strategies[PropType.ComRemoteHost] = new FieldComRemoteHostStrategy(propertyListContainer);
            strategies[PropType.CellModel] = new FieldCellModelStrategy(propertyListContainer);
            strategies[PropType.Content] = new FieldContentStrategy(propertyListContainer);
            strategies[PropType.ObjectType] = new FieldObjectTypeStrategy(propertyListContainer);
            strategies[PropType.Dec] = new FieldDecStrategy(propertyListContainer);
            strategies[PropType.Negative] = new FieldNegativeStrategy(propertyListContainer);
            strategies[PropType.Whole] = new FieldWholeStrategy(propertyListContainer);
            strategies[PropType.Flip] = new FieldFlipStrategy(propertyListContainer);
            strategies[PropType.SrngNoQuote] = new FieldSrngNoQuoteStrategy(propertyListContainer);
            strategies[PropType.ModelBrowserTbl] = new FieldModelBrowserTblStrategy(propertyListContainer);
            strategies[PropType.ModelBrowser] = new FieldModelBrowserStrategy(propertyListContainer);
            strategies[PropType.ModelTextbase] = new FieldModelTextBaseStrategy(propertyListContainer);
            strategies[PropType.ModelHtml] = new FieldModelHtmlStrategy(propertyListContainer);
            // Picture and Attribute are the only strategies built with the isModel flag. Both are
            // also the values re-applied when Model changes.
            strategies[PropType.Picture] = new FieldPictureStrategy(propertyListContainer, isModel);
            strategies[PropType.Range] = new FieldRangeStrategy(propertyListContainer);
            strategies[PropType.ModelGuiInt] = new FieldModelGuiIntStrategy(propertyListContainer);
            strategies[PropType.ModelGuiIntTbl] = new FieldModelGuiIntTblStrategy(propertyListContainer);
            strategies[PropType.ModelGuiNi] = new FieldModelGuiNiStrategy(propertyListContainer);
            strategies[PropType.ModelGuiNiTbl] = new FieldModelGuiNiTblStrategy(propertyListContainer);
            strategies[PropType.ModelRichClient] = new FieldModelRichClientStrategy(propertyListContainer);
            strategies[PropType.ModelRichClientTbl] = new FieldModelRichClientTblStrategy(propertyListContainer);
            strategies[PropType.SelectMode] = new FieldSelectModeStrategy(propertyListContainer);
            // Prompt was already assigned above. This indexer write replaces that instance with a
            // new FieldPromptStrategy.
            strategies[PropType.Prompt] = new FieldPromptStrategy(propertyListContainer);
            strategies[PropType.FldNum] = new FieldFldNumStrategy(propertyListContainer);
            strategies[PropType.FldDesc] = new FieldFldDescStrategy(propertyListContainer);
            strategies[PropType.Init] = new FieldInitStrategy(propertyListContainer);
            strategies[PropType.UpdateStyle] = new FieldUpdateStyleStrategy(propertyListContainer);
            strategies[PropType.FlowMode] = new FieldFlowModeStrategy(propertyListContainer);
            strategies[PropType.FlowDirection] = new FieldFlowDirectionStrategy(propertyListContainer);
            strategies[PropType.LocateFrom] = new FieldLocateFromStrategy(propertyListContainer);
            strategies[PropType.LocateTo] = new FieldLocateToStrategy(propertyListContainer);
            strategies[PropType.RangeFrom] = new FieldRangeFromStrategy(propertyListContainer);
            strategies[PropType.RangeTo] = new FieldRangeToStrategy(propertyListContainer);
            strategies[PropType.XsdPath] = new FieldXsdPathStrategy(propertyListContainer);
            strategies[PropType.XsdOrgType] = new FieldXsdOrgTypeStrategy(propertyListContainer);
            strategies[PropType.XsdName] = new FieldXsdNameStrategy(propertyListContainer);
            strategies[PropType.XsdIsAttribute] = new FieldXsdIsAttributeStrategy(propertyListContainer);
            strategies[PropType.XsdMaxoccurs] = new FieldXsdMaxoccursStrategy(propertyListContainer);
            strategies[PropType.XsdOptional] = new FieldXsdOptionalStrategy(propertyListContainer);
            strategies[PropType.Attribute] = new FieldAttributeStrategy(propertyListContainer, isModel);
            strategies[PropType.SelectProgram] = new FieldSelectProgramStrategy(propertyListContainer);
        }

        /// <summary>
        /// Both branches cast the container without checking it, so a container of another type
        /// throws InvalidCastException. The result is the attribute's localized description, a
        /// space, then the ColumnProperties resource text.
        /// </summary>
        public override string GetClassName()
        {
            if (propertyListContainer.PropertiesViewModel.IsModel)
            {
                // In model mode the Attribute value is cast to StorageAttributeType before its
                // localized description is read.
                StorageAttributeType modelAttrField = (StorageAttributeType)((Model) propertyListContainer).Attribute;
                return $"{modelAttrField.GetLocalizedDescription()} {Resources.ColumnProperties}";
            }
            else
            {
                return $"{((DataSource.Fld)propertyListContainer).Attr.GetLocalizedDescription()} {Resources.ColumnProperties}";
            }
        }

        /// <summary>
        /// Returns no name for a model. Otherwise it returns the field's Name.
        /// </summary>
        public override string GetComponentName()
        {
            if (propertyListContainer.PropertiesViewModel.IsModel)
            {
                return null;
            }
            return ((DataSource.Fld)propertyListContainer).Name;
        }

        /// <summary>
        /// Reads the old value before the list is overwritten, so the strategy gets the real before
        /// and after pair. If no strategy for the key implements ISetPropertyData, only the list
        /// changes and no cascade runs.
        /// </summary>
        public override void SetPropertyValue(object propType, object val, bool originatedFromPropertyGrid)
        {
            object oldValue = GetPropertyValue(propType);
            list.SetPropertyValue(propType, val);

            // The cast to PropType below sits inside this null check. A key of another type is
            // therefore only unboxed when a matching strategy exists.
            ISetPropertyData strategy = GetStrategy<ISetPropertyData>(propType);
            if (strategy != null)
            {
                // The strategy is always told false for the third argument, whatever
                // originatedFromPropertyGrid holds.
                strategy.SetData(oldValue, val, false);
                // Example: setting Model first stores the new value and notifies the Model
                // strategy. Picture is then re-set from list.Picture, as read after that write,
                // and Attribute from list.Attribute. Each of those inner calls reads its own old
                // value, writes the list and notifies its strategy. Neither key cascades further,
                // so the recursion stops after one level.
                if ((PropType)propType == PropType.Model)
                {
                    SetPropertyValue(PropType.Picture, list.Picture, false);
                    // Runs after Picture, so the Attribute strategy sees any changes the Picture
                    // strategy made.
                    SetPropertyValue(PropType.Attribute, list.Attribute, false);
                }

                // A DefaultStorage change re-applies only Picture. Attribute is left as it is.
                if ((PropType) propType == PropType.DefaultStorage)
                {
                    SetPropertyValue(PropType.Picture, list.Picture, false);                    
                }
            }
        }
    }
}
