/*
 * Builds a fresh dictionary that maps each of eight field kinds of DefObj to a MagicSystemPropList
 * holding that kind's default field properties. InitDefaultDefObjPropLists builds one list at a
 * time in a single reused propList variable and adds it under the matching key, so every entry is
 * a separate object. Each list follows the same template: some properties get concrete values,
 * while others are passed to BreakProperty instead. The kinds differ only in a handful of lines,
 * such as storage attribute, picture, null and default values, and control models. A few defaults
 * are read from StudioEnvironment.EnvironmentItem and Localization at call time.
 */
using com.torrimex.util;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Utils;
using System.Collections.Generic;
namespace TorriMex.Studio.Property
{
    /// <summary>
    /// Manage all the properties and their list (for all the object) defaults, and related functions.
    /// </summary>
    public partial class PropertyManager
    {
        /// <summary> create new dictionary of default object properties for object models </summary>
        public static Dictionary<DefObj, MagicSystemPropList> InitDefaultDefObjPropLists()
        {
            // A new dictionary is created on every call, so each caller receives its own set of
            // lists, and editing a list from one call's result does not touch another call's
            // result.
            var defObjToSysPropLst = new Dictionary<DefObj, MagicSystemPropList>();
            // Reused for all eight kinds. It is rebound to a new MagicSystemPropList before each
            // block, which is why a list already added to the dictionary is not changed by the
            // setters of later blocks.
            MagicSystemPropList propList;
            // Key for the block that follows. It is reassigned before every block and must match
            // the list built there, since Add stores whatever key the variable holds at that
            // moment.
            var defObjInst = DefObj.FieldAlpha;
  
            // Alpha defaults. Every block starts from a list constructed with ModelType.Field, and
            // the same series of setters is then applied to it in a fixed order.
            propList = new MagicSystemPropList(ModelType.Field);
			// BreakProperty is called for a property instead of assigning it a value. Which
			// properties get this treatment differs by kind: for example, NullValue and
			// Translation are assigned here but broken for Blob.
			propList.BreakProperty(PropType.Model);
			// Modifiable is true for every kind built in this method.
			propList.Modifiable = true;
			propList.BreakProperty(PropType.HelpScr);
			propList.BreakProperty(PropType.Tooltip);
			propList.BreakProperty(PropType.Prompt);
			propList.BreakProperty(PropType.SelectProgram);
			// The integer sum of two SelprgMode members is cast back to the enum. The same
			// expression appears in all eight blocks, so changing either member's numeric value
			// changes every default.
			propList.SelectMode = (SelprgMode)((int)SelprgMode.NOT_TO + (int)SelprgMode.ALWAYS);
            // Alignment follows the environment language: 'H' gives RIGHT and any other character
            // gives LEFT. The character is read when this method runs, so a later change in the
            // environment leaves lists that are already built as they were.
            propList.HorizontalAlignment = StudioEnvironment.EnvironmentItem.LANGUAGE == 'H' ? AlignmentTypeHori.RIGHT : AlignmentTypeHori.LEFT;
			// This storage attribute distinguishes the list. The other blocks use Numeric,
			// Unicode, Logical, Date, Time and Blob here.
			propList.Attribute = StorageAttributeType.Alpha;
			// Range and Picture are empty strings here rather than null, and the same holds for
			// most text properties below.
			propList.Range = string.Empty;
			propList.Picture = string.Empty;
			// Each model slot gets its own new MagicPropList, so table and non-table slots are
			// separate objects even when they share a ModelType. Gui0Edit is used for the Int
			// pair, Gui1Edit for the Ni pair and BrowserEdit for the Browser pair.
			propList.ModelGuiInt = new MagicPropList(ModelType.CtrlGui0Edit);
			propList.ModelGuiIntTbl = new MagicPropList(ModelType.CtrlGui0Edit);
			propList.ModelGuiNi = new MagicPropList(ModelType.CtrlGui1Edit);
			propList.ModelGuiNiTbl = new MagicPropList(ModelType.CtrlGui1Edit);
			propList.ModelBrowser = new MagicPropList(ModelType.CtrlBrowserEdit);
			propList.ModelBrowserTbl = new MagicPropList(ModelType.CtrlBrowserEdit);
			// Textbase has a single slot with no table counterpart.
			propList.ModelTextbase = new MagicPropList(ModelType.CtrlTextEdit);
			propList.AllowNull = false;
			// NullValue and DefaultValue are built from the same number within each block. The
			// number is 1 here and for Memo, 2 for Numeric, Date and Time, 3 for Logical and 4 for
			// Unicode; Blob breaks both properties instead.
			propList.NullValue = new MgVal(1);
			// NullDisplay is an empty literal in every block, Blob included.
			propList.NullDisplay = "";
			// DefaultNull false pairs with AllowNull false in every block except Blob.
			propList.DefaultNull = false;
			propList.DefaultValue = new MgVal(1);
			// DbDefaultValue starts empty for all kinds, like the DbInfo, DbName, DbType and
			// UserType strings below.
			propList.DbDefaultValue = string.Empty;
			// Translation is EBCDIC_TO_ASCII in every block except Blob, which breaks it.
			propList.Translation = DataTranslation.EBCDIC_TO_ASCII;
			// Storage is broken here and in every other block except Blob, which assigns
			// Storage.BINARY.
			propList.BreakProperty(PropType.Storage);
			// Length starts at zero for every kind. The other long fields below (PartOfDatetime,
			// FldNum, LocateFrom, LocateTo, Init, RangeFrom and RangeTo) are likewise zero in all
			// eight blocks.
			propList.Length = 0L;
			propList.BreakProperty(PropType.DatabaseDefinition);
			// DiffUpdate is broken for every kind except Numeric, which assigns
			// ColumnUpdateStyle.ACTIVATE.
			propList.BreakProperty(PropType.DiffUpdate);
			propList.DbInfo = string.Empty;
			propList.DbName = string.Empty;
			propList.DbType = string.Empty;
			propList.UserType = string.Empty;
			// Dec and Whole are set to a space character rather than the default char value.
			propList.Dec = ' ';
			propList.Whole = ' ';
			propList.Negative = false;
			propList.SrngNoQuote = false;
			propList.Flip = false;
			// FieldPhysical is broken in every block.
			propList.BreakProperty(PropType.FieldPhysical);
			propList.PartOfDatetime = 0L;
			propList.DefaultStorage = false;
			// FieldStyle is NORMAL and DefaultStorage is false in all eight blocks.
			propList.FieldStyle = FldStyle.NORMAL;
			propList.ObjSubPath = string.Empty;
			// ObjStoredAs and ObjInstansiation are broken for every kind except Blob, which
			// assigns DLL and SHARED.
			propList.BreakProperty(PropType.ObjStoredAs);
			propList.BreakProperty(PropType.ObjInstansiation);
			// ActivexDefault, Typelib, ComClass and CellModel are broken for all eight kinds, Blob
			// included.
			propList.BreakProperty(PropType.ActivexDefault);
			propList.BreakProperty(PropType.Typelib);
			propList.BreakProperty(PropType.ComClass);
			propList.BreakProperty(PropType.CellModel);
			propList.ComLicenseKey = string.Empty;
			propList.XsdOrgType = string.Empty;
			// The Xsd settings start empty or false in every block, with XsdMaxoccurs at zero.
			propList.XsdMaxoccurs = 0;
			propList.XsdOptional = false;
			propList.XsdIsAttribute = false;
			propList.XsdName = string.Empty;
			propList.ComRemoteHost = string.Empty;
			propList.FldNum = 0L;
			propList.FldDesc = string.Empty;
			propList.LocateFrom = 0L;
			propList.LocateTo = 0L;
			propList.Init = 0L;
			propList.BreakProperty(PropType.FlowMode);
			propList.XsdUnderViewCompound = false;
			propList.XsdPath = string.Empty;
			// UpdateStyle is assigned a literal zero in all eight blocks.
			propList.UpdateStyle = 0x0;
			// Content is broken here. Only Blob assigns it a value, BlobContent.BINARY.
			propList.BreakProperty(PropType.Content);
			propList.RangeFrom = 0L;
			propList.RangeTo = 0L;
			// PartOfDataview is true for every kind.
			propList.PartOfDataview = true;
			
            // Rich client and web client slots follow the same pattern as the GUI slots: a table
            // and non-table pair, each a separate new MagicPropList.
            propList.ModelRichClient = new MagicPropList(ModelType.CtrlRichClientEdit);
			propList.ModelRichClientTbl = new MagicPropList(ModelType.CtrlRichClientEdit);
			// ObjectType, RealObjectType and AssemblyId are empty or zero for all kinds in this
			// method.
			propList.ObjectType = string.Empty;
			propList.RealObjectType = string.Empty;
			propList.AssemblyId = 0;
			propList.ModelDescription = string.Empty;
			propList.DisplayName = string.Empty;
			propList.TaskVarDisplayName = string.Empty;
			propList.ModelWebClient = new MagicPropList(ModelType.CtrlWebClientEdit);
			propList.ModelWebClientTbl = new MagicPropList(ModelType.CtrlWebClientEdit);
			// ExposedToRoute is false and ExposedToClient is true for every kind in this method.
			propList.ExposedToRoute = false;
			propList.ExposedToClient = true;
			// JsonDefinition is broken in all eight blocks.
			propList.BreakProperty(PropType.JsonDefinition);
			// Instance is broken for all kinds except Blob, which assigns JSONInstance.PROGRAM.
			propList.BreakProperty(PropType.Instance);
			
			// Dictionary.Add throws ArgumentException on a duplicate key, so each DefObj may
			// appear in only one block, and a new kind needs its own distinct key.
			defObjToSysPropLst.Add(defObjInst, propList);

            // Numeric defaults. This block matches Alpha except for alignment, attribute, the
            // MgVal number and DiffUpdate.
            defObjInst = DefObj.FieldNumeric;
  
            // A new list replaces the Alpha one in propList. The dictionary still holds the Alpha
            // list, so the setters below do not affect it.
            propList = new MagicSystemPropList(ModelType.Field);
			propList.BreakProperty(PropType.Model);
			propList.Modifiable = true;
			propList.BreakProperty(PropType.HelpScr);
			propList.BreakProperty(PropType.Tooltip);
			propList.BreakProperty(PropType.Prompt);
			propList.BreakProperty(PropType.SelectProgram);
			propList.SelectMode = (SelprgMode)((int)SelprgMode.NOT_TO + (int)SelprgMode.ALWAYS);
			// Numeric is the only kind whose alignment ignores the environment language: it is
			// RIGHT whatever LANGUAGE holds.
			propList.HorizontalAlignment = AlignmentTypeHori.RIGHT;
			propList.Attribute = StorageAttributeType.Numeric;
			propList.Range = string.Empty;
			propList.Picture = string.Empty;
			propList.ModelGuiInt = new MagicPropList(ModelType.CtrlGui0Edit);
			propList.ModelGuiIntTbl = new MagicPropList(ModelType.CtrlGui0Edit);
			propList.ModelGuiNi = new MagicPropList(ModelType.CtrlGui1Edit);
			propList.ModelGuiNiTbl = new MagicPropList(ModelType.CtrlGui1Edit);
			propList.ModelBrowser = new MagicPropList(ModelType.CtrlBrowserEdit);
			propList.ModelBrowserTbl = new MagicPropList(ModelType.CtrlBrowserEdit);
			propList.ModelTextbase = new MagicPropList(ModelType.CtrlTextEdit);
			propList.AllowNull = false;
			// Uses 2, the same number as Date and Time.
			propList.NullValue = new MgVal(2);
			propList.NullDisplay = "";
			propList.DefaultNull = false;
			propList.DefaultValue = new MgVal(2);
			propList.DbDefaultValue = string.Empty;
			propList.Translation = DataTranslation.EBCDIC_TO_ASCII;
			propList.BreakProperty(PropType.Storage);
			propList.Length = 0L;
			propList.BreakProperty(PropType.DatabaseDefinition);
			// This is the only block that assigns DiffUpdate; all the others break it.
			propList.DiffUpdate = ColumnUpdateStyle.ACTIVATE;
			propList.DbInfo = string.Empty;
			propList.DbName = string.Empty;
			propList.DbType = string.Empty;
			propList.UserType = string.Empty;
			propList.Dec = ' ';
			propList.Whole = ' ';
			propList.Negative = false;
			propList.SrngNoQuote = false;
			propList.Flip = false;
			propList.BreakProperty(PropType.FieldPhysical);
			propList.PartOfDatetime = 0L;
			propList.DefaultStorage = false;
			propList.FieldStyle = FldStyle.NORMAL;
			propList.ObjSubPath = string.Empty;
			propList.BreakProperty(PropType.ObjStoredAs);
			propList.BreakProperty(PropType.ObjInstansiation);
			propList.BreakProperty(PropType.ActivexDefault);
			propList.BreakProperty(PropType.Typelib);
			propList.BreakProperty(PropType.ComClass);
			propList.BreakProperty(PropType.CellModel);
			propList.ComLicenseKey = string.Empty;
			propList.XsdOrgType = string.Empty;
			propList.XsdMaxoccurs = 0;
			propList.XsdOptional = false;
			propList.XsdIsAttribute = false;
			propList.XsdName = string.Empty;
			propList.ComRemoteHost = string.Empty;
			propList.FldNum = 0L;
			propList.FldDesc = string.Empty;
			propList.LocateFrom = 0L;
			propList.LocateTo = 0L;
			propList.Init = 0L;
			propList.BreakProperty(PropType.FlowMode);
			propList.XsdUnderViewCompound = false;
			propList.XsdPath = string.Empty;
			propList.UpdateStyle = 0x0;
			propList.BreakProperty(PropType.Content);
			propList.RangeFrom = 0L;
			propList.RangeTo = 0L;
			propList.PartOfDataview = true;
			
            propList.ModelRichClient = new MagicPropList(ModelType.CtrlRichClientEdit);
			propList.ModelRichClientTbl = new MagicPropList(ModelType.CtrlRichClientEdit);
			propList.ObjectType = string.Empty;
			propList.RealObjectType = string.Empty;
			propList.AssemblyId = 0;
			propList.ModelDescription = string.Empty;
			propList.DisplayName = string.Empty;
			propList.TaskVarDisplayName = string.Empty;
			propList.ModelWebClient = new MagicPropList(ModelType.CtrlWebClientEdit);
			propList.ModelWebClientTbl = new MagicPropList(ModelType.CtrlWebClientEdit);
			propList.ExposedToRoute = false;
			propList.ExposedToClient = true;
			propList.BreakProperty(PropType.JsonDefinition);
			propList.BreakProperty(PropType.Instance);

			defObjToSysPropLst.Add(defObjInst, propList);
			
            // Memo defaults. Apart from the attribute, the block is the same as Alpha, including
            // the language-based alignment and MgVal(1).
            defObjInst = DefObj.FieldMemo;
            
            propList = new MagicSystemPropList(ModelType.Field);
			propList.BreakProperty(PropType.Model);
			propList.Modifiable = true;
			propList.BreakProperty(PropType.HelpScr);
			propList.BreakProperty(PropType.Tooltip);
			propList.BreakProperty(PropType.Prompt);
			propList.BreakProperty(PropType.SelectProgram);
			propList.SelectMode = (SelprgMode)((int)SelprgMode.NOT_TO + (int)SelprgMode.ALWAYS);
			propList.HorizontalAlignment = StudioEnvironment.EnvironmentItem.LANGUAGE == 'H' ? AlignmentTypeHori.RIGHT : AlignmentTypeHori.LEFT;
			// Memo is given StorageAttributeType.Unicode, the same attribute as the FieldUnicode
			// block, while its null and default values use 1 rather than 4.
			propList.Attribute = StorageAttributeType.Unicode;
			propList.Range = string.Empty;
			propList.Picture = string.Empty;
			propList.ModelGuiInt = new MagicPropList(ModelType.CtrlGui0Edit);
			propList.ModelGuiIntTbl = new MagicPropList(ModelType.CtrlGui0Edit);
			propList.ModelGuiNi = new MagicPropList(ModelType.CtrlGui1Edit);
			propList.ModelGuiNiTbl = new MagicPropList(ModelType.CtrlGui1Edit);
			propList.ModelBrowser = new MagicPropList(ModelType.CtrlBrowserEdit);
			propList.ModelBrowserTbl = new MagicPropList(ModelType.CtrlBrowserEdit);
			propList.ModelTextbase = new MagicPropList(ModelType.CtrlTextEdit);
			propList.AllowNull = false;
			propList.NullValue = new MgVal(1);
			propList.NullDisplay = "";
			propList.DefaultNull = false;
			propList.DefaultValue = new MgVal(1);
			propList.DbDefaultValue = string.Empty;
			propList.Translation = DataTranslation.EBCDIC_TO_ASCII;
			propList.BreakProperty(PropType.Storage);
			propList.Length = 0L;
			propList.BreakProperty(PropType.DatabaseDefinition);
			propList.BreakProperty(PropType.DiffUpdate);
			propList.DbInfo = string.Empty;
			propList.DbName = string.Empty;
			propList.DbType = string.Empty;
			propList.UserType = string.Empty;
			propList.Dec = ' ';
			propList.Whole = ' ';
			propList.Negative = false;
			propList.SrngNoQuote = false;
			propList.Flip = false;
			propList.BreakProperty(PropType.FieldPhysical);
			propList.PartOfDatetime = 0L;
			propList.DefaultStorage = false;
			propList.FieldStyle = FldStyle.NORMAL;
			propList.ObjSubPath = string.Empty;
			propList.BreakProperty(PropType.ObjStoredAs);
			propList.BreakProperty(PropType.ObjInstansiation);
			propList.BreakProperty(PropType.ActivexDefault);
			propList.BreakProperty(PropType.Typelib);
			propList.BreakProperty(PropType.ComClass);
			propList.BreakProperty(PropType.CellModel);
			propList.ComLicenseKey = string.Empty;
			propList.XsdOrgType = string.Empty;
			propList.XsdMaxoccurs = 0;
			propList.XsdOptional = false;
			propList.XsdIsAttribute = false;
			propList.XsdName = string.Empty;
			propList.ComRemoteHost = string.Empty;
			propList.FldNum = 0L;
			propList.FldDesc = string.Empty;
			propList.LocateFrom = 0L;
			propList.LocateTo = 0L;
			propList.Init = 0L;
			propList.BreakProperty(PropType.FlowMode);
			propList.XsdUnderViewCompound = false;
			propList.XsdPath = string.Empty;
			propList.UpdateStyle = 0x0;
			propList.BreakProperty(PropType.Content);
			propList.RangeFrom = 0L;
			propList.RangeTo = 0L;
			propList.PartOfDataview = true;
			
            propList.ModelRichClient = new MagicPropList(ModelType.CtrlRichClientEdit);
			propList.ModelRichClientTbl = new MagicPropList(ModelType.CtrlRichClientEdit);
			propList.ObjectType = string.Empty;
			propList.RealObjectType = string.Empty;
			propList.AssemblyId = 0;
			propList.ModelDescription = string.Empty;
			propList.DisplayName = string.Empty;
			propList.TaskVarDisplayName = string.Empty;
			propList.ModelWebClient = new MagicPropList(ModelType.CtrlWebClientEdit);
			propList.ModelWebClientTbl = new MagicPropList(ModelType.CtrlWebClientEdit);
			propList.ExposedToRoute = false;
			propList.ExposedToClient = true;
			propList.BreakProperty(PropType.JsonDefinition);
			propList.BreakProperty(PropType.Instance);

			defObjToSysPropLst.Add(defObjInst, propList);

            // Logical defaults. Logical is the only kind whose Range comes from localized
            // resources instead of being an empty string.
            defObjInst = DefObj.FieldLogical;
  
            propList = new MagicSystemPropList(ModelType.Field);
			propList.BreakProperty(PropType.Model);
			propList.Modifiable = true;
			propList.BreakProperty(PropType.HelpScr);
			propList.BreakProperty(PropType.Tooltip);
			propList.BreakProperty(PropType.Prompt);
			propList.BreakProperty(PropType.SelectProgram);
			propList.SelectMode = (SelprgMode)((int)SelprgMode.NOT_TO + (int)SelprgMode.ALWAYS);
			propList.HorizontalAlignment = StudioEnvironment.EnvironmentItem.LANGUAGE == 'H' ? AlignmentTypeHori.RIGHT : AlignmentTypeHori.LEFT;
			propList.Attribute = StorageAttributeType.Logical;
			// Range and Picture are looked up in Localization by key at call time, so the result
			// depends on the resources available when the method runs.
			propList.Range = Localization.GetStringByDefaultKey("PROP_DFLT_RANGE_LOGICAL");
			propList.Picture = Localization.GetStringByDefaultKey("PROP_DFLT_PIC_LOGICAL");
			propList.ModelGuiInt = new MagicPropList(ModelType.CtrlGui0Edit);
			propList.ModelGuiIntTbl = new MagicPropList(ModelType.CtrlGui0Edit);
			propList.ModelGuiNi = new MagicPropList(ModelType.CtrlGui1Edit);
			propList.ModelGuiNiTbl = new MagicPropList(ModelType.CtrlGui1Edit);
			propList.ModelBrowser = new MagicPropList(ModelType.CtrlBrowserEdit);
			propList.ModelBrowserTbl = new MagicPropList(ModelType.CtrlBrowserEdit);
			propList.ModelTextbase = new MagicPropList(ModelType.CtrlTextEdit);
			propList.AllowNull = false;
			// Uses 3, a number no other kind uses.
			propList.NullValue = new MgVal(3);
			propList.NullDisplay = "";
			propList.DefaultNull = false;
			propList.DefaultValue = new MgVal(3);
			propList.DbDefaultValue = string.Empty;
			propList.Translation = DataTranslation.EBCDIC_TO_ASCII;
			propList.BreakProperty(PropType.Storage);
			propList.Length = 0L;
			propList.BreakProperty(PropType.DatabaseDefinition);
			propList.BreakProperty(PropType.DiffUpdate);
			propList.DbInfo = string.Empty;
			propList.DbName = string.Empty;
			propList.DbType = string.Empty;
			propList.UserType = string.Empty;
			propList.Dec = ' ';
			propList.Whole = ' ';
			propList.Negative = false;
			propList.SrngNoQuote = false;
			propList.Flip = false;
			propList.BreakProperty(PropType.FieldPhysical);
			propList.PartOfDatetime = 0L;
			propList.DefaultStorage = false;
			propList.FieldStyle = FldStyle.NORMAL;
			propList.ObjSubPath = string.Empty;
			propList.BreakProperty(PropType.ObjStoredAs);
			propList.BreakProperty(PropType.ObjInstansiation);
			propList.BreakProperty(PropType.ActivexDefault);
			propList.BreakProperty(PropType.Typelib);
			propList.BreakProperty(PropType.ComClass);
			propList.BreakProperty(PropType.CellModel);
			propList.ComLicenseKey = string.Empty;
			propList.XsdOrgType = string.Empty;
			propList.XsdMaxoccurs = 0;
			propList.XsdOptional = false;
			propList.XsdIsAttribute = false;
			propList.XsdName = string.Empty;
			propList.ComRemoteHost = string.Empty;
			propList.FldNum = 0L;
			propList.FldDesc = string.Empty;
			propList.LocateFrom = 0L;
			propList.LocateTo = 0L;
			propList.Init = 0L;
			propList.BreakProperty(PropType.FlowMode);
			propList.XsdUnderViewCompound = false;
			propList.XsdPath = string.Empty;
			propList.UpdateStyle = 0x0;
			propList.BreakProperty(PropType.Content);
			propList.RangeFrom = 0L;
			propList.RangeTo = 0L;
			propList.PartOfDataview = true;
			
            propList.ModelRichClient = new MagicPropList(ModelType.CtrlRichClientEdit);
			propList.ModelRichClientTbl = new MagicPropList(ModelType.CtrlRichClientEdit);
			propList.ObjectType = string.Empty;
			propList.RealObjectType = string.Empty;
			propList.AssemblyId = 0;
			propList.ModelDescription = string.Empty;
			propList.DisplayName = string.Empty;
			propList.TaskVarDisplayName = string.Empty;
			propList.ModelWebClient = new MagicPropList(ModelType.CtrlWebClientEdit);
			propList.ModelWebClientTbl = new MagicPropList(ModelType.CtrlWebClientEdit);
			propList.ExposedToRoute = false;
			propList.ExposedToClient = true;
			propList.BreakProperty(PropType.JsonDefinition);
			propList.BreakProperty(PropType.Instance);
			
			defObjToSysPropLst.Add(defObjInst, propList);

            // Date defaults. The block differs from Alpha in attribute, picture and the MgVal
            // number 2.
            defObjInst = DefObj.FieldDate;
  
            propList = new MagicSystemPropList(ModelType.Field);
			propList.BreakProperty(PropType.Model);
			propList.Modifiable = true;
			propList.BreakProperty(PropType.HelpScr);
			propList.BreakProperty(PropType.Tooltip);
			propList.BreakProperty(PropType.Prompt);
			propList.BreakProperty(PropType.SelectProgram);
			propList.SelectMode = (SelprgMode)((int)SelprgMode.NOT_TO + (int)SelprgMode.ALWAYS);
			propList.HorizontalAlignment = StudioEnvironment.EnvironmentItem.LANGUAGE == 'H' ? AlignmentTypeHori.RIGHT : AlignmentTypeHori.LEFT;
			propList.Attribute = StorageAttributeType.Date;
			propList.Range = string.Empty;
			// Picture order follows DateYearLast: true gives "##/##/####" and false gives
			// "####/##/##". Both masks have ten characters, with four # for the year and two for
			// each other part, so only the order changes.
			propList.Picture = StudioEnvironment.EnvironmentItem.DateYearLast ? "##/##/####" : "####/##/##";
			propList.ModelGuiInt = new MagicPropList(ModelType.CtrlGui0Edit);
			propList.ModelGuiIntTbl = new MagicPropList(ModelType.CtrlGui0Edit);
			propList.ModelGuiNi = new MagicPropList(ModelType.CtrlGui1Edit);
			propList.ModelGuiNiTbl = new MagicPropList(ModelType.CtrlGui1Edit);
			propList.ModelBrowser = new MagicPropList(ModelType.CtrlBrowserEdit);
			propList.ModelBrowserTbl = new MagicPropList(ModelType.CtrlBrowserEdit);
			propList.ModelTextbase = new MagicPropList(ModelType.CtrlTextEdit);
			propList.AllowNull = false;
			propList.NullValue = new MgVal(2);
			propList.NullDisplay = "";
			propList.DefaultNull = false;
			propList.DefaultValue = new MgVal(2);
			propList.DbDefaultValue = string.Empty;
			propList.Translation = DataTranslation.EBCDIC_TO_ASCII;
			propList.BreakProperty(PropType.Storage);
			propList.Length = 0L;
			propList.BreakProperty(PropType.DatabaseDefinition);
			propList.BreakProperty(PropType.DiffUpdate);
			propList.DbInfo = string.Empty;
			propList.DbName = string.Empty;
			propList.DbType = string.Empty;
			propList.UserType = string.Empty;
			propList.Dec = ' ';
			propList.Whole = ' ';
			propList.Negative = false;
			propList.SrngNoQuote = false;
			propList.Flip = false;
			propList.BreakProperty(PropType.FieldPhysical);
			propList.PartOfDatetime = 0L;
			propList.DefaultStorage = false;
			propList.FieldStyle = FldStyle.NORMAL;
			propList.ObjSubPath = string.Empty;
			propList.BreakProperty(PropType.ObjStoredAs);
			propList.BreakProperty(PropType.ObjInstansiation);
			propList.BreakProperty(PropType.ActivexDefault);
			propList.BreakProperty(PropType.Typelib);
			propList.BreakProperty(PropType.ComClass);
			propList.BreakProperty(PropType.CellModel);
			propList.ComLicenseKey = string.Empty;
			propList.XsdOrgType = string.Empty;
			propList.XsdMaxoccurs = 0;
			propList.XsdOptional = false;
			propList.XsdIsAttribute = false;
			propList.XsdName = string.Empty;
			propList.ComRemoteHost = string.Empty;
			propList.FldNum = 0L;
			propList.FldDesc = string.Empty;
			propList.LocateFrom = 0L;
			propList.LocateTo = 0L;
			propList.Init = 0L;
			propList.BreakProperty(PropType.FlowMode);
			propList.XsdUnderViewCompound = false;
			propList.XsdPath = string.Empty;
			propList.UpdateStyle = 0x0;
			propList.BreakProperty(PropType.Content);
			propList.RangeFrom = 0L;
			propList.RangeTo = 0L;
			propList.PartOfDataview = true;
			
            propList.ModelRichClient = new MagicPropList(ModelType.CtrlRichClientEdit);
			propList.ModelRichClientTbl = new MagicPropList(ModelType.CtrlRichClientEdit);
			propList.ObjectType = string.Empty;
			propList.RealObjectType = string.Empty;
			propList.AssemblyId = 0;
			propList.ModelDescription = string.Empty;
			propList.DisplayName = string.Empty;
			propList.TaskVarDisplayName = string.Empty;
			propList.ModelWebClient = new MagicPropList(ModelType.CtrlWebClientEdit);
			propList.ModelWebClientTbl = new MagicPropList(ModelType.CtrlWebClientEdit);
			propList.ExposedToRoute = false;
			propList.ExposedToClient = true;
			propList.BreakProperty(PropType.JsonDefinition);
			propList.BreakProperty(PropType.Instance);
			
			defObjToSysPropLst.Add(defObjInst, propList);

            // Time defaults. The block has the same shape as Date but uses the Time attribute and
            // a localized picture.
            defObjInst = DefObj.FieldTime;
  
            propList = new MagicSystemPropList(ModelType.Field);
			propList.BreakProperty(PropType.Model);
			propList.Modifiable = true;
			propList.BreakProperty(PropType.HelpScr);
			propList.BreakProperty(PropType.Tooltip);
			propList.BreakProperty(PropType.Prompt);
			propList.BreakProperty(PropType.SelectProgram);
			propList.SelectMode = (SelprgMode)((int)SelprgMode.NOT_TO + (int)SelprgMode.ALWAYS);
			propList.HorizontalAlignment = StudioEnvironment.EnvironmentItem.LANGUAGE == 'H' ? AlignmentTypeHori.RIGHT : AlignmentTypeHori.LEFT;
			propList.Attribute = StorageAttributeType.Time;
			propList.Range = string.Empty;
			// Only Time and Logical read their picture from Localization; Date builds its own
			// picture from the environment flag.
			propList.Picture = Localization.GetStringByDefaultKey("PROP_DFLT_PIC_TIME");
			propList.ModelGuiInt = new MagicPropList(ModelType.CtrlGui0Edit);
			propList.ModelGuiIntTbl = new MagicPropList(ModelType.CtrlGui0Edit);
			propList.ModelGuiNi = new MagicPropList(ModelType.CtrlGui1Edit);
			propList.ModelGuiNiTbl = new MagicPropList(ModelType.CtrlGui1Edit);
			propList.ModelBrowser = new MagicPropList(ModelType.CtrlBrowserEdit);
			propList.ModelBrowserTbl = new MagicPropList(ModelType.CtrlBrowserEdit);
			propList.ModelTextbase = new MagicPropList(ModelType.CtrlTextEdit);
			propList.AllowNull = false;
			propList.NullValue = new MgVal(2);
			propList.NullDisplay = "";
			propList.DefaultNull = false;
			propList.DefaultValue = new MgVal(2);
			propList.DbDefaultValue = string.Empty;
			propList.Translation = DataTranslation.EBCDIC_TO_ASCII;
			propList.BreakProperty(PropType.Storage);
			propList.Length = 0L;
			propList.BreakProperty(PropType.DatabaseDefinition);
			propList.BreakProperty(PropType.DiffUpdate);
			propList.DbInfo = string.Empty;
			propList.DbName = string.Empty;
			propList.DbType = string.Empty;
			propList.UserType = string.Empty;
			propList.Dec = ' ';
			propList.Whole = ' ';
			propList.Negative = false;
			propList.SrngNoQuote = false;
			propList.Flip = false;
			propList.BreakProperty(PropType.FieldPhysical);
			propList.PartOfDatetime = 0L;
			propList.DefaultStorage = false;
			propList.FieldStyle = FldStyle.NORMAL;
			propList.ObjSubPath = string.Empty;
			propList.BreakProperty(PropType.ObjStoredAs);
			propList.BreakProperty(PropType.ObjInstansiation);
			propList.BreakProperty(PropType.ActivexDefault);
			propList.BreakProperty(PropType.Typelib);
			propList.BreakProperty(PropType.ComClass);
			propList.BreakProperty(PropType.CellModel);
			propList.ComLicenseKey = string.Empty;
			propList.XsdOrgType = string.Empty;
			propList.XsdMaxoccurs = 0;
			propList.XsdOptional = false;
			propList.XsdIsAttribute = false;
			propList.XsdName = string.Empty;
			propList.ComRemoteHost = string.Empty;
			propList.FldNum = 0L;
			propList.FldDesc = string.Empty;
			propList.LocateFrom = 0L;
			propList.LocateTo = 0L;
			propList.Init = 0L;
			propList.BreakProperty(PropType.FlowMode);
			propList.XsdUnderViewCompound = false;
			propList.XsdPath = string.Empty;
			propList.UpdateStyle = 0x0;
			propList.BreakProperty(PropType.Content);
			propList.RangeFrom = 0L;
			propList.RangeTo = 0L;
			propList.PartOfDataview = true;
			
            propList.ModelRichClient = new MagicPropList(ModelType.CtrlRichClientEdit);
			propList.ModelRichClientTbl = new MagicPropList(ModelType.CtrlRichClientEdit);
			propList.ObjectType = string.Empty;
			propList.RealObjectType = string.Empty;
			propList.AssemblyId = 0;
			propList.ModelDescription = string.Empty;
			propList.DisplayName = string.Empty;
			propList.TaskVarDisplayName = string.Empty;
			propList.ModelWebClient = new MagicPropList(ModelType.CtrlWebClientEdit);
			propList.ModelWebClientTbl = new MagicPropList(ModelType.CtrlWebClientEdit);
			propList.ExposedToRoute = false;
			propList.ExposedToClient = true;
			propList.BreakProperty(PropType.JsonDefinition);
			propList.BreakProperty(PropType.Instance);
			
			defObjToSysPropLst.Add(defObjInst, propList);

            // Blob defaults, the block that departs most from the template. It has no edit
            // controls, is nullable by default, uses binary storage and content, and assigns
            // several properties that the other kinds break.
            defObjInst = DefObj.FieldBlob;
  
            propList = new MagicSystemPropList(ModelType.Field);
			propList.BreakProperty(PropType.Model);
			propList.Modifiable = true;
			propList.BreakProperty(PropType.HelpScr);
			propList.BreakProperty(PropType.Tooltip);
			propList.BreakProperty(PropType.Prompt);
			propList.BreakProperty(PropType.SelectProgram);
			propList.SelectMode =(SelprgMode)((int)SelprgMode.NOT_TO + (int)SelprgMode.ALWAYS);
			propList.HorizontalAlignment = StudioEnvironment.EnvironmentItem.LANGUAGE == 'H' ? AlignmentTypeHori.RIGHT : AlignmentTypeHori.LEFT;
			propList.Attribute = StorageAttributeType.Blob;
			propList.Range = string.Empty;
			propList.Picture = string.Empty;
			// Every model slot in this block, including the rich client and web client slots
			// below, uses ModelType.CtrlNone instead of an edit control.
			propList.ModelGuiInt = new MagicPropList(ModelType.CtrlNone);
			propList.ModelGuiIntTbl = new MagicPropList(ModelType.CtrlNone);
			propList.ModelGuiNi = new MagicPropList(ModelType.CtrlNone);
			propList.ModelGuiNiTbl = new MagicPropList(ModelType.CtrlNone);
			propList.ModelBrowser = new MagicPropList(ModelType.CtrlNone);
			propList.ModelBrowserTbl = new MagicPropList(ModelType.CtrlNone);
			propList.ModelTextbase = new MagicPropList(ModelType.CtrlNone);
			// Blob is the only kind that allows null and defaults to null. Accordingly, NullValue
			// and DefaultValue are broken rather than given an MgVal.
			propList.AllowNull = true;
			propList.BreakProperty(PropType.NullValue);
			propList.NullDisplay = "";
			propList.DefaultNull = true;
			propList.BreakProperty(PropType.DefaultValue);
			propList.DbDefaultValue = string.Empty;
			// Translation is broken and Storage is assigned BINARY, the reverse of every other
			// block.
			propList.BreakProperty(PropType.Translation);
			propList.Storage = Storage.BINARY;
			propList.Length = 0L;
			propList.BreakProperty(PropType.DatabaseDefinition);
			propList.BreakProperty(PropType.DiffUpdate);
			propList.DbInfo = string.Empty;
			propList.DbName = string.Empty;
			propList.DbType = string.Empty;
			propList.UserType = string.Empty;
			propList.Dec = ' ';
			propList.Whole = ' ';
			propList.Negative = false;
			propList.SrngNoQuote = false;
			propList.Flip = false;
			propList.BreakProperty(PropType.FieldPhysical);
			propList.PartOfDatetime = 0L;
			propList.DefaultStorage = false;
			propList.FieldStyle = FldStyle.NORMAL;
			propList.ObjSubPath = string.Empty;
			// This is the only block that assigns ObjStoredAs and ObjInstansiation.
			propList.ObjStoredAs = FieldComType.DLL;
			propList.ObjInstansiation = FieldComAlloc.SHARED;
			propList.BreakProperty(PropType.ActivexDefault);
			propList.BreakProperty(PropType.Typelib);
			propList.BreakProperty(PropType.ComClass);
			propList.BreakProperty(PropType.CellModel);
			propList.ComLicenseKey = string.Empty;
			propList.XsdOrgType = string.Empty;
			propList.XsdMaxoccurs = 0;
			propList.XsdOptional = false;
			propList.XsdIsAttribute = false;
			propList.XsdName = string.Empty;
			propList.ComRemoteHost = string.Empty;
			propList.FldNum = 0L;
			propList.FldDesc = string.Empty;
			propList.LocateFrom = 0L;
			propList.LocateTo = 0L;
			propList.Init = 0L;
			propList.BreakProperty(PropType.FlowMode);
			propList.XsdUnderViewCompound = false;
			propList.XsdPath = string.Empty;
			propList.UpdateStyle = 0x0;
			// Content is assigned here; all other kinds break it.
			propList.Content = BlobContent.BINARY;
			propList.RangeFrom = 0L;
			propList.RangeTo = 0L;
			propList.PartOfDataview = true;
			
            propList.ModelRichClient = new MagicPropList(ModelType.CtrlNone);
			propList.ModelRichClientTbl = new MagicPropList(ModelType.CtrlNone);
			propList.ObjectType = string.Empty;
			propList.RealObjectType = string.Empty;
			propList.AssemblyId = 0;
			propList.ModelDescription = string.Empty;
			propList.DisplayName = string.Empty;
			propList.TaskVarDisplayName = string.Empty;
			propList.ModelWebClient = new MagicPropList(ModelType.CtrlNone);
			propList.ModelWebClientTbl = new MagicPropList(ModelType.CtrlNone);
			propList.ExposedToRoute = false;
			propList.ExposedToClient = true;
			propList.BreakProperty(PropType.JsonDefinition);
			// This is the only block that assigns Instance; the rest break it.
			propList.Instance = JSONInstance.PROGRAM;
			
			defObjToSysPropLst.Add(defObjInst, propList);

			// Unicode defaults. The block is the same as Alpha except for the Unicode attribute
			// and MgVal(4).
			defObjInst = DefObj.FieldUnicode;
  
            propList = new MagicSystemPropList(ModelType.Field);
			propList.BreakProperty(PropType.Model);
			propList.Modifiable = true;
			propList.BreakProperty(PropType.HelpScr);
			propList.BreakProperty(PropType.Tooltip);
			propList.BreakProperty(PropType.Prompt);
			propList.BreakProperty(PropType.SelectProgram);
			propList.SelectMode = (SelprgMode)((int)SelprgMode.NOT_TO + (int)SelprgMode.ALWAYS);
			propList.HorizontalAlignment = StudioEnvironment.EnvironmentItem.LANGUAGE == 'H' ? AlignmentTypeHori.RIGHT : AlignmentTypeHori.LEFT;
			propList.Attribute = StorageAttributeType.Unicode;
			propList.Range = string.Empty;
			propList.Picture = string.Empty;
			propList.ModelGuiInt = new MagicPropList(ModelType.CtrlGui0Edit);
			propList.ModelGuiIntTbl = new MagicPropList(ModelType.CtrlGui0Edit);
			propList.ModelGuiNi = new MagicPropList(ModelType.CtrlGui1Edit);
			propList.ModelGuiNiTbl = new MagicPropList(ModelType.CtrlGui1Edit);
			propList.ModelBrowser = new MagicPropList(ModelType.CtrlBrowserEdit);
			propList.ModelBrowserTbl = new MagicPropList(ModelType.CtrlBrowserEdit);
			propList.ModelTextbase = new MagicPropList(ModelType.CtrlTextEdit);
			propList.AllowNull = false;
			// Uses 4 for both null and default value, a number no other kind uses.
			propList.NullValue = new MgVal(4);
			propList.NullDisplay = "";
			propList.DefaultNull = false;
			propList.DefaultValue = new MgVal(4);
			propList.DbDefaultValue = string.Empty;
			propList.Translation = DataTranslation.EBCDIC_TO_ASCII;
			propList.BreakProperty(PropType.Storage);
			propList.Length = 0L;
			propList.BreakProperty(PropType.DatabaseDefinition);
			propList.BreakProperty(PropType.DiffUpdate);
			propList.DbInfo = string.Empty;
			propList.DbName = string.Empty;
			propList.DbType = string.Empty;
			propList.UserType = string.Empty;
			propList.Dec = ' ';
			propList.Whole = ' ';
			propList.Negative = false;
			propList.SrngNoQuote = false;
			propList.Flip = false;
			propList.BreakProperty(PropType.FieldPhysical);
			propList.PartOfDatetime = 0L;
			propList.DefaultStorage = false;
			propList.FieldStyle = FldStyle.NORMAL;
			propList.ObjSubPath = string.Empty;
			propList.BreakProperty(PropType.ObjStoredAs);
			propList.BreakProperty(PropType.ObjInstansiation);
			propList.BreakProperty(PropType.ActivexDefault);
			propList.BreakProperty(PropType.Typelib);
			propList.BreakProperty(PropType.ComClass);
			propList.BreakProperty(PropType.CellModel);
			propList.ComLicenseKey = string.Empty;
			propList.XsdOrgType = string.Empty;
			propList.XsdMaxoccurs = 0;
			propList.XsdOptional = false;
			propList.XsdIsAttribute = false;
			propList.XsdName = string.Empty;
			propList.ComRemoteHost = string.Empty;
			propList.FldNum = 0L;
			propList.FldDesc = string.Empty;
			propList.LocateFrom = 0L;
			propList.LocateTo = 0L;
			propList.Init = 0L;
			propList.BreakProperty(PropType.FlowMode);
			propList.XsdUnderViewCompound = false;
			propList.XsdPath = string.Empty;
			propList.UpdateStyle = 0x0;
			propList.BreakProperty(PropType.Content);
			propList.RangeFrom = 0L;
			propList.RangeTo = 0L;
			propList.PartOfDataview = true;
			
            propList.ModelRichClient = new MagicPropList(ModelType.CtrlRichClientEdit);
			propList.ModelRichClientTbl = new MagicPropList(ModelType.CtrlRichClientEdit);
			propList.ObjectType = string.Empty;
			propList.RealObjectType = string.Empty;
			propList.AssemblyId = 0;
			propList.ModelDescription = string.Empty;
			propList.DisplayName = string.Empty;
			propList.TaskVarDisplayName = string.Empty;
			propList.ModelWebClient = new MagicPropList(ModelType.CtrlWebClientEdit);
			propList.ModelWebClientTbl = new MagicPropList(ModelType.CtrlWebClientEdit);
			propList.ExposedToRoute = false;
			propList.ExposedToClient = true;
			propList.BreakProperty(PropType.JsonDefinition);
			propList.BreakProperty(PropType.Instance);

			defObjToSysPropLst.Add(defObjInst, propList);
			
            // The returned dictionary holds eight entries, one for each DefObj assigned above. A
            // DefObj not among them has no key, so an indexer lookup for it throws
            // KeyNotFoundException.
            return defObjToSysPropLst;
        }
  }
}
