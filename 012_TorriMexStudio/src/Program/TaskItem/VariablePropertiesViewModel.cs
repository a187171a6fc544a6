/*
 * Sets up the property panel for a task variable by mapping each property kind to a field strategy
 * object. The base constructor runs first with the container. The constructor then fills the
 * inherited strategies table in three groups: the common field properties, the variable-specific
 * ones, and last the task line attribute. Every strategy is built from the same container, so they
 * all read and write through one shared source. Only the picture and attribute strategies take a
 * second argument, which is passed as false in both cases.
 */
using System;
using TorriMex.Studio.Property;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field;

namespace TorriMex.Studio.Program.TaskItem
{
    /// <summary>
    /// Derives from the shared properties view model, which supplies the strategies table keyed by
    /// PropType. This class only fills that table.
    /// </summary>
    class VariablePropertiesViewModel : PropertiesViewModel
    {
        /// <summary>
        /// Reference to the container the strategies work on, kept here as well as handed to the
        /// base constructor.
        /// </summary>
        IPropertyListContainer propertyListContainer;

        /// <summary>
        /// The base constructor runs before this body, so the strategies table it provides already
        /// exists when the registrations below index into it.
        /// </summary>
        public VariablePropertiesViewModel(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
            this.propertyListContainer = propertyListContainer;

            #region Common field properties
            // Each registration creates a new strategy object for this view model, so separate
            // view models never share strategy instances. All strategies within one view model
            // share the same container.
            this.strategies[PropType.Tooltip]                    = new FieldTooltipStrategy(propertyListContainer);
            this.strategies[PropType.Prompt]                     = new FieldPromptStrategy(propertyListContainer);
            this.strategies[PropType.HelpScr]                    = new FieldHelpScrStrategy(propertyListContainer);
            this.strategies[PropType.SelectProgram]              = new FieldSelectProgramStrategy(propertyListContainer);
            // DisplayName and TaskVarDisplayName are separate keys with separate strategies. The
            // variable property factory binds TaskVarDisplayName to Variable.VariableDisplayName
            // and gives DisplayName no binding path.
            this.strategies[PropType.DisplayName]                = new FieldDisplayNameStrategy(propertyListContainer);
            this.strategies[PropType.TaskVarDisplayName]         = new FieldTaskVarDisplayNameStrategy(propertyListContainer);
            // AllowNull, NullValue, NullDisplay and DefaultNull are four independent keys. Nothing
            // here links their strategies, so any rule between them must come from the strategies
            // or the container.
            this.strategies[PropType.AllowNull]                  = new FieldAllowNullStrategy(propertyListContainer);
            this.strategies[PropType.NullValue]                  = new FieldNullValueStrategy(propertyListContainer);
            this.strategies[PropType.NullDisplay]                = new FieldNullDisplayStrategy(propertyListContainer);
            this.strategies[PropType.DefaultNull]                = new FieldDefaultNullStrategy(propertyListContainer);
            // DefaultValue and DbDefaultValue are registered under different keys, each with its
            // own strategy.
            this.strategies[PropType.DefaultValue]               = new FieldDefaultValueStrategy(propertyListContainer);
            this.strategies[PropType.DbDefaultValue]             = new FieldDbDefaultValueStrategy(propertyListContainer);
            this.strategies[PropType.Translation]                = new FieldTranslationStrategy(propertyListContainer);
            this.strategies[PropType.DefaultStorage]             = new FieldDefaultStorageStrategy(propertyListContainer);
            this.strategies[PropType.DatabaseDefinition]         = new FieldDatabaseDefinitionStrategy(propertyListContainer);
            this.strategies[PropType.Modifiable]                 = new FieldModifiableStrategy(propertyListContainer);
            this.strategies[PropType.Length]                     = new FieldLengthStrategy(propertyListContainer);
            this.strategies[PropType.Storage]                    = new FieldStorageStrategy(propertyListContainer);
            this.strategies[PropType.DiffUpdate]                 = new FieldDiffUpdateStrategy(propertyListContainer);
            this.strategies[PropType.DbType]                     = new FieldDbTypeStrategy(propertyListContainer);
            this.strategies[PropType.UserType]                   = new FieldUserTypeStrategy(propertyListContainer);
            this.strategies[PropType.Typelib]                    = new FieldTypeLibStrategy(propertyListContainer);
            this.strategies[PropType.ComClass]                   = new FieldComClassStrategy(propertyListContainer);
            this.strategies[PropType.ObjSubPath]                 = new FieldObjSubPathStrategy(propertyListContainer);
            this.strategies[PropType.ObjStoredAs]                = new FieldObjStoredAsStrategy(propertyListContainer);
            this.strategies[PropType.ObjInstansiation]           = new FieldObjInstansiationStrategy(propertyListContainer);
            this.strategies[PropType.ActivexDefault]             = new FieldActivexDefaultStrategy(propertyListContainer);
            // The variable property factory binds the Model key to Variable.ModelIndex, so this
            // strategy sees the model as an index value.
            this.strategies[PropType.Model]                      = new FieldModelStrategy(propertyListContainer);
            this.strategies[PropType.PartOfDatetime]             = new FieldPartOfDateTimeStrategy(propertyListContainer);
            this.strategies[PropType.PartOfDataview]             = new FieldPartOfDataViewStrategy(propertyListContainer);
            this.strategies[PropType.DbName]                     = new FieldDbNameStrategy(propertyListContainer);
            this.strategies[PropType.DbInfo]                     = new FieldDbInfoStrategy(propertyListContainer);
            this.strategies[PropType.ComRemoteHost]              = new FieldComRemoteHostStrategy(propertyListContainer);
            this.strategies[PropType.CellModel]                  = new FieldCellModelStrategy(propertyListContainer);
            this.strategies[PropType.Content]                    = new FieldContentStrategy(propertyListContainer);
            this.strategies[PropType.ObjectType]                 = new FieldObjectTypeStrategy(propertyListContainer);
            this.strategies[PropType.Dec]                        = new FieldDecStrategy(propertyListContainer);
            this.strategies[PropType.Negative]                   = new FieldNegativeStrategy(propertyListContainer);
            this.strategies[PropType.Whole]                      = new FieldWholeStrategy(propertyListContainer);
            this.strategies[PropType.Flip]                       = new FieldFlipStrategy(propertyListContainer);
            this.strategies[PropType.SrngNoQuote]                = new FieldSrngNoQuoteStrategy(propertyListContainer);
            this.strategies[PropType.ModelBrowserTbl]            = new FieldModelBrowserTblStrategy(propertyListContainer);
            this.strategies[PropType.ModelBrowser]               = new FieldModelBrowserStrategy(propertyListContainer);
            this.strategies[PropType.ModelTextbase]              = new FieldModelTextBaseStrategy(propertyListContainer);
            this.strategies[PropType.ModelHtml]                  = new FieldModelHtmlStrategy(propertyListContainer);
            // Besides PropType.Attribute, this is the only registration with a second constructor
            // argument, passed here as false. The variable property factory binds Picture to
            // Variable.Picture.
            this.strategies[PropType.Picture]                    = new FieldPictureStrategy(propertyListContainer, false);
            // Range is its own key, separate from RangeFrom and RangeTo below. The factory gives
            // binding paths only to the two bound keys.
            this.strategies[PropType.Range]                      = new FieldRangeStrategy(propertyListContainer);
            this.strategies[PropType.ModelGuiInt]                = new FieldModelGuiIntStrategy(propertyListContainer);
            this.strategies[PropType.ModelGuiIntTbl]             = new FieldModelGuiIntTblStrategy(propertyListContainer);
            this.strategies[PropType.ModelGuiNi]                 = new FieldModelGuiNiStrategy(propertyListContainer);
            this.strategies[PropType.ModelGuiNiTbl]              = new FieldModelGuiNiTblStrategy(propertyListContainer);
            this.strategies[PropType.ModelRichClient]            = new FieldModelRichClientStrategy(propertyListContainer);
            this.strategies[PropType.ModelRichClientTbl]         = new FieldModelRichClientTblStrategy(propertyListContainer);
            this.strategies[PropType.SelectMode]                 = new FieldSelectModeStrategy(propertyListContainer);

            // Variable properties
            this.strategies[PropType.FldNum]                     = new FieldFldNumStrategy(propertyListContainer);
            // FldNum and FldDesc pair with the factory's value paths Variable.VariableIndex and
            // Variable.VariableName, so the number and the name come from different properties of
            // the same variable.
            this.strategies[PropType.FldDesc]                    = new FieldFldDescStrategy(propertyListContainer);
            // Unlike the plain value keys, Init is bound in the factory through an expression path
            // ending at Variable.Vee.Assg.ReferencedElementKey.
            this.strategies[PropType.Init]                       = new FieldInitStrategy(propertyListContainer);
            // UpdateStyle is bound in the factory straight to Variable.UpdateStyle as a plain
            // value.
            this.strategies[PropType.UpdateStyle]                = new FieldUpdateStyleStrategy(propertyListContainer);
            this.strategies[PropType.FlowMode]                   = new FieldFlowModeStrategy(propertyListContainer);
            this.strategies[PropType.FlowDirection]              = new FieldFlowDirectionStrategy(propertyListContainer);
            this.strategies[PropType.LocateFrom]                 = new FieldLocateFromStrategy(propertyListContainer);
            this.strategies[PropType.LocateTo]                   = new FieldLocateToStrategy(propertyListContainer);
            // RangeFrom and RangeTo are bound through expression paths to Variable.Vee.RangeMin
            // and Variable.Vee.RangeMax, each ending at ReferencedElementKey.
            this.strategies[PropType.RangeFrom]                  = new FieldRangeFromStrategy(propertyListContainer);
            this.strategies[PropType.RangeTo]                    = new FieldRangeToStrategy(propertyListContainer);
            // The six Xsd keys each get their own strategy, and none of them has a binding path in
            // the variable property factory.
            this.strategies[PropType.XsdPath]                    = new FieldXsdPathStrategy(propertyListContainer);
            this.strategies[PropType.XsdOrgType]                 = new FieldXsdOrgTypeStrategy(propertyListContainer);
            this.strategies[PropType.XsdName]                    = new FieldXsdNameStrategy(propertyListContainer);
            this.strategies[PropType.XsdIsAttribute]             = new FieldXsdIsAttributeStrategy(propertyListContainer);
            this.strategies[PropType.XsdMaxoccurs]               = new FieldXsdMaxoccursStrategy(propertyListContainer);
            this.strategies[PropType.XsdOptional]                = new FieldXsdOptionalStrategy(propertyListContainer);

            // Common Task line properties
            this.strategies[PropType.Attribute]                  = new FieldAttributeStrategy(propertyListContainer, false);
            #endregion

        }
    }
}
