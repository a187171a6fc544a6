/*
 * Exposes print, PDF, media, .NET control, datasource, index key, foreign key and task settings as
 * typed read/write properties. Each accessor is a one-line pass-through: the getter calls
 * GetPropertyValue<T> and the setter calls SetPropertyValue, both keyed by the PropType member
 * whose name matches the property. No fields are declared here, so the store behind those two
 * calls is the only state these properties share. Any defaults, validation, conversion or change
 * handling happens inside those two methods. These members enforce no call order and no rules
 * between properties.
 */
using TorriMex.Studio.Program;
using TorriMex.Studio.Utils;
using System;

namespace TorriMex.Studio.Property
{
    public abstract partial class MagicPropListBase : PropListBase
    {
        /// <summary>
        /// PrintDialog, Preview and Pdf each read and write their own PropType key. Setting one
        /// leaves the other two entries untouched, so any rule that they exclude each other is not
        /// enforced by these accessors.
        /// </summary>
        public bool PrintDialog
        {
            // The type argument must match the type the setter passes in. Reading a key as bool
            // that was stored as another type relies entirely on how GetPropertyValue resolves the
            // mismatch.
            get { return GetPropertyValue<bool>(PropType.PrintDialog); }
            set { SetPropertyValue(PropType.PrintDialog, value); }
        }

        public bool Preview
        {
            get { return GetPropertyValue<bool>(PropType.Preview); }
            set { SetPropertyValue(PropType.Preview, value); }
        }

        public bool Pdf
        {
            get { return GetPropertyValue<bool>(PropType.Pdf); }
            set { SetPropertyValue(PropType.Pdf, value); }
        }

        /// <summary>
        /// The accessor hands the string to SetPropertyValue as given and returns what
        /// GetPropertyValue yields. It does no trimming, length check or null check, so null or an
        /// empty string is passed straight through.
        /// </summary>
        public string DocumentOpenPassword
        {
            get { return GetPropertyValue<string>(PropType.DocumentOpenPassword); }
            set { SetPropertyValue(PropType.DocumentOpenPassword, value); }
        }

        /// <summary>
        /// This password has its own key, separate from DocumentOpenPassword. Writing one never
        /// changes the other, and each must be read and written on its own.
        /// </summary>
        public string ChangePermissionPassword
        {
            get { return GetPropertyValue<string>(PropType.ChangePermissionPassword); }
            set { SetPropertyValue(PropType.ChangePermissionPassword, value); }
        }

        /// <summary>
        /// AllowPrinting, AllowContentCopying, AllowChanges and AllowPageLayout are four
        /// independent boolean keys. No accessor here derives one flag from another or from the
        /// password properties above.
        /// </summary>
        public bool AllowPrinting
        {
            get { return GetPropertyValue<bool>(PropType.AllowPrinting); }
            set { SetPropertyValue(PropType.AllowPrinting, value); }
        }

        public bool AllowContentCopying
        {
            get { return GetPropertyValue<bool>(PropType.AllowContentCopying); }
            set { SetPropertyValue(PropType.AllowContentCopying, value); }
        }

        public bool AllowChanges
        {
            get { return GetPropertyValue<bool>(PropType.AllowChanges); }
            set { SetPropertyValue(PropType.AllowChanges, value); }
        }

        public bool AllowPageLayout
        {
            get { return GetPropertyValue<bool>(PropType.AllowPageLayout); }
            set { SetPropertyValue(PropType.AllowPageLayout, value); }
        }

        /// <summary>
        /// Declared with System.String, which is the same type as the string keyword used in the
        /// getter's type argument. The using System directive at the top lets this spelling
        /// compile.
        /// </summary>
        public String IoNameToUse
        {
            get { return GetPropertyValue<string>(PropType.IoNameToUse); }
            set { SetPropertyValue(PropType.IoNameToUse, value); }
        }

        /// <summary>
        /// The media, character-set and paper properties are typed with enums from
        /// com.torrimex.util. Swapping in a different enum type changes what GetPropertyValue is
        /// asked to produce for a value that is already stored.
        /// </summary>
        public com.torrimex.util.MediaFormat MediaFormat
        {
            get { return GetPropertyValue<com.torrimex.util.MediaFormat>(PropType.MediaFormat); }
            set { SetPropertyValue(PropType.MediaFormat, value); }
        }

        /// <summary>
        /// MediaAccess and CharacterSet follow the same pattern as MediaFormat. Each uses a fully
        /// qualified enum type and its own key, so they can be set in any order.
        /// </summary>
        public com.torrimex.util.MediaAccess MediaAccess
        {
            get { return GetPropertyValue<com.torrimex.util.MediaAccess>(PropType.MediaAccess); }
            set { SetPropertyValue(PropType.MediaAccess, value); }
        }

        public com.torrimex.util.CharacterSet CharacterSet
        {
            get { return GetPropertyValue<com.torrimex.util.CharacterSet>(PropType.CharacterSet); }
            set { SetPropertyValue(PropType.CharacterSet, value); }
        }

        /// <summary>
        /// Rows is a signed 64-bit value. Any int can be assigned implicitly, because int widens to
        /// long, and negative values are not rejected here.
        /// </summary>
        public long Rows
        {
            get { return GetPropertyValue<long>(PropType.Rows); }
            set { SetPropertyValue(PropType.Rows, value); }
        }

        /// <summary>
        /// Copies is a ushort, so only 0 to 65535 fit. An int count needs an explicit cast, for
        /// example Copies = (ushort)3. The type blocks negative values at compile time, but a cast
        /// such as (ushort)70000 silently wraps to 4464 before it reaches SetPropertyValue.
        /// </summary>
        public ushort Copies
        {
            get { return GetPropertyValue<ushort>(PropType.Copies); }
            set { SetPropertyValue(PropType.Copies, value); }
        }

        public com.torrimex.util.PaperSize PaperSize
        {
            get { return GetPropertyValue<com.torrimex.util.PaperSize>(PropType.PaperSize); }
            set { SetPropertyValue(PropType.PaperSize, value); }
        }

        /// <summary>
        /// Var, HeaderForm and FooterForm share the ReferencedKey type but each has its own key.
        /// Assigning the same ReferencedKey instance to two of them stores it under both keys.
        /// </summary>
        public ReferencedKey Var
        {
            get { return GetPropertyValue<ReferencedKey>(PropType.Var); }
            set { SetPropertyValue(PropType.Var, value); }
        }

        public ReferencedKey HeaderForm
        {
            get { return GetPropertyValue<ReferencedKey>(PropType.HeaderForm); }
            set { SetPropertyValue(PropType.HeaderForm, value); }
        }

        public ReferencedKey FooterForm
        {
            get { return GetPropertyValue<ReferencedKey>(PropType.FooterForm); }
            set { SetPropertyValue(PropType.FooterForm, value); }
        }

        /// <summary>
        /// Printer is a free string with no lookup or check against installed printers in this
        /// accessor.
        /// </summary>
        public string Printer
        {
            get { return GetPropertyValue<string>(PropType.Printer); }
            set { SetPropertyValue(PropType.Printer, value); }
        }

        /// <summary>
        /// VisualToLogicalTranslation and FlipLines are independent flags. Setting one does not
        /// imply or reset the other.
        /// </summary>
        public bool VisualToLogicalTranslation
        {
            get { return GetPropertyValue<bool>(PropType.VisualToLogicalTranslation); }
            set { SetPropertyValue(PropType.VisualToLogicalTranslation, value); }
        }

        public bool FlipLines
        {
            get { return GetPropertyValue<bool>(PropType.FlipLines); }
            set { SetPropertyValue(PropType.FlipLines, value); }
        }

        /// <summary>
        /// The five V11 properties mix a bool, a string and three enum types. Each getter's type
        /// argument must keep matching the declared property type, or reads of already stored
        /// values go through GetPropertyValue with a different target type.
        /// </summary>
        public bool V11TableInWindow
        {
            get { return GetPropertyValue<bool>(PropType.V11TableInWindow); }
            set { SetPropertyValue(PropType.V11TableInWindow, value); }
        }

        public string V11Format
        {
            get { return GetPropertyValue<string>(PropType.V11Format); }
            set { SetPropertyValue(PropType.V11Format, value); }
        }

        /// <summary>
        /// The button style, border style and control style use three different enum types, so a
        /// value of one cannot be assigned to another without an explicit conversion.
        /// </summary>
        public com.torrimex.util.CtrlButtonTypeGui V11ButtonStyle
        {
            get { return GetPropertyValue<com.torrimex.util.CtrlButtonTypeGui>(PropType.V11ButtonStyle); }
            set { SetPropertyValue(PropType.V11ButtonStyle, value); }
        }

        public com.torrimex.util.BorderType V11BorderStyle
        {
            get { return GetPropertyValue<com.torrimex.util.BorderType>(PropType.V11BorderStyle); }
            set { SetPropertyValue(PropType.V11BorderStyle, value); }
        }

        public com.torrimex.util.ControlStyle V11Style
        {
            get { return GetPropertyValue<com.torrimex.util.ControlStyle>(PropType.V11Style); }
            set { SetPropertyValue(PropType.V11Style, value); }
        }

        public string ModelDescription
        {
            get { return GetPropertyValue<string>(PropType.ModelDescription); }
            set { SetPropertyValue(PropType.ModelDescription, value); }
        }

        /// <summary>
        /// The five DnControl properties are plain strings held under separate keys. Nothing here
        /// checks them against any type, so a misspelled member name is stored as typed.
        /// </summary>
        public string DnControlValueProperty
        {
            get { return GetPropertyValue<string>(PropType.DnControlValueProperty); }
            set { SetPropertyValue(PropType.DnControlValueProperty, value); }
        }

        public string DnControlValueChangedEvent
        {
            get { return GetPropertyValue<string>(PropType.DnControlValueChangedEvent); }
            set { SetPropertyValue(PropType.DnControlValueChangedEvent, value); }
        }

        public string DnControlDataSourceProperty
        {
            get { return GetPropertyValue<string>(PropType.DnControlDataSourceProperty); }
            set { SetPropertyValue(PropType.DnControlDataSourceProperty, value); }
        }

        public string DnControlDisplayMemberProperty
        {
            get { return GetPropertyValue<string>(PropType.DnControlDisplayMemberProperty); }
            set { SetPropertyValue(PropType.DnControlDisplayMemberProperty, value); }
        }

        public string DnControlValueMemberProperty
        {
            get { return GetPropertyValue<string>(PropType.DnControlValueMemberProperty); }
            set { SetPropertyValue(PropType.DnControlValueMemberProperty, value); }
        }

        /// <summary>
        /// DotnetObject uses ReferencedKey, the same type as Var and the header and footer forms,
        /// but under its own key.
        /// </summary>
        public ReferencedKey DotnetObject
        {
            get { return GetPropertyValue<ReferencedKey>(PropType.DotnetObject); }
            set { SetPropertyValue(PropType.DotnetObject, value); }
        }

        /// <summary>
        /// DatasourceName and DatasourcePublicName are separate keys. Renaming through one does not
        /// update the other.
        /// </summary>
        public string DatasourceName
        {
            get { return GetPropertyValue<string>(PropType.DatasourceName); }
            set { SetPropertyValue(PropType.DatasourceName, value); }
        }

        public string DatasourcePublicName
        {
            get { return GetPropertyValue<string>(PropType.DatasourcePublicName); }
            set { SetPropertyValue(PropType.DatasourcePublicName, value); }
        }

        /// <summary>
        /// DatasourceAccesskey and DatasourceEncryption are stored independently. Setting the flag
        /// does not change or inspect the access key string, and clearing the key leaves the flag
        /// as it was.
        /// </summary>
        public string DatasourceAccesskey
        {
            get { return GetPropertyValue<string>(PropType.DatasourceAccesskey); }
            set { SetPropertyValue(PropType.DatasourceAccesskey, value); }
        }

        public bool DatasourceEncryption
        {
            get { return GetPropertyValue<bool>(PropType.DatasourceEncryption); }
            set { SetPropertyValue(PropType.DatasourceEncryption, value); }
        }

        /// <summary>
        /// This shares the CacheStrategy enum with TaskPropertiesCacheStrategy, but it reads and
        /// writes a different key. A value set at datasource level does not show up at task level
        /// through these accessors.
        /// </summary>
        public com.torrimex.util.CacheStrategy DatasourceCacheStrategy
        {
            get { return GetPropertyValue<com.torrimex.util.CacheStrategy>(PropType.DatasourceCacheStrategy); }
            set { SetPropertyValue(PropType.DatasourceCacheStrategy, value); }
        }

        public com.torrimex.util.Resident DatasourceResident
        {
            get { return GetPropertyValue<com.torrimex.util.Resident>(PropType.DatasourceResident); }
            set { SetPropertyValue(PropType.DatasourceResident, value); }
        }

        public com.torrimex.util.DbDelUpdMode DatasourceIdentifyModifiedRow
        {
            get { return GetPropertyValue<com.torrimex.util.DbDelUpdMode>(PropType.DatasourceIdentifyModifiedRow); }
            set { SetPropertyValue(PropType.DatasourceIdentifyModifiedRow, value); }
        }

        /// <summary>
        /// DatasourceSize is long while DatasourceArraySize is int. Copying the size into the array
        /// size needs an explicit cast, which truncates values above int.MaxValue.
        /// </summary>
        public long DatasourceSize
        {
            get { return GetPropertyValue<long>(PropType.DatasourceSize); }
            set { SetPropertyValue(PropType.DatasourceSize, value); }
        }

        /// <summary>
        /// DatasourceDatabase, DatasourceDbName and DatasourceDatabaseInformation are three
        /// distinct string keys. None is derived from the others here.
        /// </summary>
        public string DatasourceDatabase
        {
            get { return GetPropertyValue<string>(PropType.DatasourceDatabase); }
            set { SetPropertyValue(PropType.DatasourceDatabase, value); }
        }

        public string DatasourceDbName
        {
            get { return GetPropertyValue<string>(PropType.DatasourceDbName); }
            set { SetPropertyValue(PropType.DatasourceDbName, value); }
        }

        public string DatasourceDatabaseInformation
        {
            get { return GetPropertyValue<string>(PropType.DatasourceDatabaseInformation); }
            set { SetPropertyValue(PropType.DatasourceDatabaseInformation, value); }
        }

        public string DatasourceOwner
        {
            get { return GetPropertyValue<string>(PropType.DatasourceOwner); }
            set { SetPropertyValue(PropType.DatasourceOwner, value); }
        }

        /// <summary>
        /// DatasourcePosition is typed DBHRowIdentifier, while DatasourceDefaultPosition below is
        /// ComplexIsn. Values cannot be copied between the two without a conversion that this code
        /// does not provide.
        /// </summary>
        public com.torrimex.util.DBHRowIdentifier DatasourcePosition
        {
            get { return GetPropertyValue<com.torrimex.util.DBHRowIdentifier>(PropType.DatasourcePosition); }
            set { SetPropertyValue(PropType.DatasourcePosition, value); }
        }

        /// <summary>
        /// DatasourceKey, DatasourceDefaultPosition and DatasourceParentLocateIndex all use
        /// ComplexIsn under separate keys. Because C# is case-sensitive, DatasourceKey is also
        /// distinct from the Datasourcekey properties further down.
        /// </summary>
        public ComplexIsn DatasourceKey
        {
            get { return GetPropertyValue<ComplexIsn>(PropType.DatasourceKey); }
            set { SetPropertyValue(PropType.DatasourceKey, value); }
        }

        public ComplexIsn DatasourceDefaultPosition
        {
            get { return GetPropertyValue<ComplexIsn>(PropType.DatasourceDefaultPosition); }
            set { SetPropertyValue(PropType.DatasourceDefaultPosition, value); }
        }

        public com.torrimex.util.CheckExist DatasourceCheckExistence
        {
            get { return GetPropertyValue<com.torrimex.util.CheckExist>(PropType.DatasourceCheckExistence); }
            set { SetPropertyValue(PropType.DatasourceCheckExistence, value); }
        }

        public com.torrimex.util.TableType DatasourceTableType
        {
            get { return GetPropertyValue<com.torrimex.util.TableType>(PropType.DatasourceTableType); }
            set { SetPropertyValue(PropType.DatasourceTableType, value); }
        }

        /// <summary>
        /// DatasourceHasHint is kept separately from DatasourceHintText. Setting hint text does not
        /// turn the flag on, and clearing the flag does not clear the text.
        /// </summary>
        public bool DatasourceHasHint
        {
            get { return GetPropertyValue<bool>(PropType.DatasourceHasHint); }
            set { SetPropertyValue(PropType.DatasourceHasHint, value); }
        }

        public com.torrimex.util.UseSQLCursor DatasourceCursor
        {
            get { return GetPropertyValue<com.torrimex.util.UseSQLCursor>(PropType.DatasourceCursor); }
            set { SetPropertyValue(PropType.DatasourceCursor, value); }
        }

        public int DatasourceArraySize
        {
            get { return GetPropertyValue<int>(PropType.DatasourceArraySize); }
            set { SetPropertyValue(PropType.DatasourceArraySize, value); }
        }

        /// <summary>
        /// DatasourceXsdSchemaFile, DatasourceRootElementName and DatasourceViewMainElement are
        /// plain strings. Nothing here opens the file or checks the element names against it.
        /// </summary>
        public string DatasourceXsdSchemaFile
        {
            get { return GetPropertyValue<string>(PropType.DatasourceXsdSchemaFile); }
            set { SetPropertyValue(PropType.DatasourceXsdSchemaFile, value); }
        }

        public string DatasourceRootElementName
        {
            get { return GetPropertyValue<string>(PropType.DatasourceRootElementName); }
            set { SetPropertyValue(PropType.DatasourceRootElementName, value); }
        }

        public string DatasourceViewMainElement
        {
            get { return GetPropertyValue<string>(PropType.DatasourceViewMainElement); }
            set { SetPropertyValue(PropType.DatasourceViewMainElement, value); }
        }

        public ComplexIsn DatasourceParentLocateIndex
        {
            get { return GetPropertyValue<ComplexIsn>(PropType.DatasourceParentLocateIndex); }
            set { SetPropertyValue(PropType.DatasourceParentLocateIndex, value); }
        }

        public string DatasourceHintText
        {
            get { return GetPropertyValue<string>(PropType.DatasourceHintText); }
            set { SetPropertyValue(PropType.DatasourceHintText, value); }
        }

        /// <summary>
        /// RowPlacement and AdditionalInformation are ordinary pass-through keys with no link to
        /// the datasource settings around them.
        /// </summary>
        public bool RowPlacement
        {
            get { return GetPropertyValue<bool>(PropType.RowPlacement); }
            set { SetPropertyValue(PropType.RowPlacement, value); }
        }

        public string AdditionalInformation
        {
            get { return GetPropertyValue<string>(PropType.AdditionalInformation); }
            set { SetPropertyValue(PropType.AdditionalInformation, value); }
        }

        /// <summary>
        /// The Datasourcekey properties, with a lowercase k, each have their own PropType member.
        /// DatasourcekeyPrimarykey and DatasourcekeyUnique are independent flags, so setting one
        /// does not set the other.
        /// </summary>
        public bool DatasourcekeyUnique
        {
            get { return GetPropertyValue<bool>(PropType.DatasourcekeyUnique); }
            set { SetPropertyValue(PropType.DatasourcekeyUnique, value); }
        }

        public string DatasourcekeyName
        {
            get { return GetPropertyValue<string>(PropType.DatasourcekeyName); }
            set { SetPropertyValue(PropType.DatasourcekeyName, value); }
        }

        public bool DatasourcekeyPrimarykey
        {
            get { return GetPropertyValue<bool>(PropType.DatasourcekeyPrimarykey); }
            set { SetPropertyValue(PropType.DatasourcekeyPrimarykey, value); }
        }

        /// <summary>
        /// DatasourcekeyRangemode, DatasourcekeyDirection and DatasourcekeyIndextype each use a
        /// different enum type. Each getter must request exactly that type.
        /// </summary>
        public com.torrimex.util.DbhKeyRangeMode DatasourcekeyRangemode
        {
            get { return GetPropertyValue<com.torrimex.util.DbhKeyRangeMode>(PropType.DatasourcekeyRangemode); }
            set { SetPropertyValue(PropType.DatasourcekeyRangemode, value); }
        }

        public com.torrimex.util.DbhKeyDirection DatasourcekeyDirection
        {
            get { return GetPropertyValue<com.torrimex.util.DbhKeyDirection>(PropType.DatasourcekeyDirection); }
            set { SetPropertyValue(PropType.DatasourcekeyDirection, value); }
        }

        public string DatasourcekeyDbinfo
        {
            get { return GetPropertyValue<string>(PropType.DatasourcekeyDbinfo); }
            set { SetPropertyValue(PropType.DatasourcekeyDbinfo, value); }
        }

        public string DatasourcekeyDbname
        {
            get { return GetPropertyValue<string>(PropType.DatasourcekeyDbname); }
            set { SetPropertyValue(PropType.DatasourcekeyDbname, value); }
        }

        public com.torrimex.util.DbhKeyIndexType DatasourcekeyIndextype
        {
            get { return GetPropertyValue<com.torrimex.util.DbhKeyIndexType>(PropType.DatasourcekeyIndextype); }
            set { SetPropertyValue(PropType.DatasourcekeyIndextype, value); }
        }

        public bool DatasourcekeyHint
        {
            get { return GetPropertyValue<bool>(PropType.DatasourcekeyHint); }
            set { SetPropertyValue(PropType.DatasourcekeyHint, value); }
        }

        public bool DatasourcekeyIsclustered
        {
            get { return GetPropertyValue<bool>(PropType.DatasourcekeyIsclustered); }
            set { SetPropertyValue(PropType.DatasourcekeyIsclustered, value); }
        }

        /// <summary>
        /// DatasourcekeyHintText is a single char, one UTF-16 code unit, unlike the string
        /// DatasourceHintText above. Assigning a string here does not compile, so callers must pick
        /// one character, for example 'A'.
        /// </summary>
        public char DatasourcekeyHintText
        {
            get { return GetPropertyValue<char>(PropType.DatasourcekeyHintText); }
            set { SetPropertyValue(PropType.DatasourcekeyHintText, value); }
        }

        /// <summary>
        /// TaskName and TaskPropertiesTaskId are separate string keys. Changing the name does not
        /// touch the id.
        /// </summary>
        public string TaskName
        {
            get { return GetPropertyValue<string>(PropType.TaskName); }
            set { SetPropertyValue(PropType.TaskName, value); }
        }

        public string TaskPropertiesTaskId
        {
            get { return GetPropertyValue<string>(PropType.TaskPropertiesTaskId); }
            set { SetPropertyValue(PropType.TaskPropertiesTaskId, value); }
        }

        public string TaskPropertiesSourceFileName
        {
            get { return GetPropertyValue<string>(PropType.TaskPropertiesSourceFileName); }
            set { SetPropertyValue(PropType.TaskPropertiesSourceFileName, value); }
        }

        public bool TaskPropertiesInteractive
        {
            get { return GetPropertyValue<bool>(PropType.TaskPropertiesInteractive); }
            set { SetPropertyValue(PropType.TaskPropertiesInteractive, value); }
        }

        /// <summary>
        /// TaskPropertiesTaskType is typed with the TaskFlow enum, so the getter asks
        /// GetPropertyValue for TaskFlow, not for an enum named after the property.
        /// </summary>
        public com.torrimex.util.TaskFlow TaskPropertiesTaskType
        {
            get { return GetPropertyValue<com.torrimex.util.TaskFlow>(PropType.TaskPropertiesTaskType); }
            set { SetPropertyValue(PropType.TaskPropertiesTaskType, value); }
        }

        public bool TaskPropertiesConfirmUpdate
        {
            get { return GetPropertyValue<bool>(PropType.TaskPropertiesConfirmUpdate); }
            set { SetPropertyValue(PropType.TaskPropertiesConfirmUpdate, value); }
        }

        public bool TaskPropertiesConfirmCancel
        {
            get { return GetPropertyValue<bool>(PropType.TaskPropertiesConfirmCancel); }
            set { SetPropertyValue(PropType.TaskPropertiesConfirmCancel, value); }
        }

        public bool TaskPropertiesAllowEvents
        {
            get { return GetPropertyValue<bool>(PropType.TaskPropertiesAllowEvents); }
            set { SetPropertyValue(PropType.TaskPropertiesAllowEvents, value); }
        }

        /// <summary>
        /// TaskPropertiesInitialMode holds an InitialMode enum, while
        /// TaskPropertiesInitialModeExpression near the end holds a ulong under another key.
        /// Writing one leaves the other unchanged.
        /// </summary>
        public com.torrimex.util.InitialMode TaskPropertiesInitialMode
        {
            get { return GetPropertyValue<com.torrimex.util.InitialMode>(PropType.TaskPropertiesInitialMode); }
            set { SetPropertyValue(PropType.TaskPropertiesInitialMode, value); }
        }

        /// <summary>
        /// TaskPropertiesEndTaskCond is a bool, and TaskPropertiesEvaluateCondition holds an
        /// EndMode enum. They are stored independently and read back separately.
        /// </summary>
        public bool TaskPropertiesEndTaskCond
        {
            get { return GetPropertyValue<bool>(PropType.TaskPropertiesEndTaskCond); }
            set { SetPropertyValue(PropType.TaskPropertiesEndTaskCond, value); }
        }

        public com.torrimex.util.EndMode TaskPropertiesEvaluateCondition
        {
            get { return GetPropertyValue<com.torrimex.util.EndMode>(PropType.TaskPropertiesEvaluateCondition); }
            set { SetPropertyValue(PropType.TaskPropertiesEvaluateCondition, value); }
        }

        /// <summary>
        /// TaskPropertiesReturnValue is an unsigned 64-bit value. Negative literals are rejected at
        /// compile time, and a long needs an explicit cast, which turns -1 into
        /// 18446744073709551615.
        /// </summary>
        public ulong TaskPropertiesReturnValue
        {
            get { return GetPropertyValue<ulong>(PropType.TaskPropertiesReturnValue); }
            set { SetPropertyValue(PropType.TaskPropertiesReturnValue, value); }
        }

        public bool TaskPropertiesSelectionTable
        {
            get { return GetPropertyValue<bool>(PropType.TaskPropertiesSelectionTable); }
            set { SetPropertyValue(PropType.TaskPropertiesSelectionTable, value); }
        }

        public com.torrimex.util.TabbingCycleType TaskPropertiesTabbingCycle
        {
            get { return GetPropertyValue<com.torrimex.util.TabbingCycleType>(PropType.TaskPropertiesTabbingCycle); }
            set { SetPropertyValue(PropType.TaskPropertiesTabbingCycle, value); }
        }

        public bool TaskPropertiesCycleOnRecord
        {
            get { return GetPropertyValue<bool>(PropType.TaskPropertiesCycleOnRecord); }
            set { SetPropertyValue(PropType.TaskPropertiesCycleOnRecord, value); }
        }

        public bool TaskPropertiesForceRecordSuffix
        {
            get { return GetPropertyValue<bool>(PropType.TaskPropertiesForceRecordSuffix); }
            set { SetPropertyValue(PropType.TaskPropertiesForceRecordSuffix, value); }
        }

        public bool TaskPropertiesForceRecordDelete
        {
            get { return GetPropertyValue<bool>(PropType.TaskPropertiesForceRecordDelete); }
            set { SetPropertyValue(PropType.TaskPropertiesForceRecordDelete, value); }
        }

        public bool TaskPropertiesRefreshTaskWindow
        {
            get { return GetPropertyValue<bool>(PropType.TaskPropertiesRefreshTaskWindow); }
            set { SetPropertyValue(PropType.TaskPropertiesRefreshTaskWindow, value); }
        }

        public bool TaskPropertiesAllowEmptyDataview
        {
            get { return GetPropertyValue<bool>(PropType.TaskPropertiesAllowEmptyDataview); }
            set { SetPropertyValue(PropType.TaskPropertiesAllowEmptyDataview, value); }
        }

        /// <summary>
        /// TaskPropertiesTransactionMode and TaskPropertiesTransactionBegin use two different enums
        /// under two keys. Either can be set first, and neither accessor checks the other.
        /// </summary>
        public com.torrimex.util.TransMode TaskPropertiesTransactionMode
        {
            get { return GetPropertyValue<com.torrimex.util.TransMode>(PropType.TaskPropertiesTransactionMode); }
            set { SetPropertyValue(PropType.TaskPropertiesTransactionMode, value); }
        }

        public com.torrimex.util.TransBegin TaskPropertiesTransactionBegin
        {
            get { return GetPropertyValue<com.torrimex.util.TransBegin>(PropType.TaskPropertiesTransactionBegin); }
            set { SetPropertyValue(PropType.TaskPropertiesTransactionBegin, value); }
        }

        /// <summary>
        /// The transaction group variable is a ReferencedKey like Var, but it lives under its own
        /// key, so the two never alias through these accessors.
        /// </summary>
        public ReferencedKey TaskPropertiesTransactionGroupVariable
        {
            get { return GetPropertyValue<ReferencedKey>(PropType.TaskPropertiesTransactionGroupVariable); }
            set { SetPropertyValue(PropType.TaskPropertiesTransactionGroupVariable, value); }
        }

        public com.torrimex.util.CacheStrategy TaskPropertiesCacheStrategy
        {
            get { return GetPropertyValue<com.torrimex.util.CacheStrategy>(PropType.TaskPropertiesCacheStrategy); }
            set { SetPropertyValue(PropType.TaskPropertiesCacheStrategy, value); }
        }

        /// <summary>
        /// TaskPropertiesLockingStrategy and TaskPropertiesErrorBehaviorStrategy, together with
        /// TaskPropertiesCacheStrategy above, are task-level enum keys. No cross-check between them
        /// happens here.
        /// </summary>
        public com.torrimex.util.LockingStrategy TaskPropertiesLockingStrategy
        {
            get { return GetPropertyValue<com.torrimex.util.LockingStrategy>(PropType.TaskPropertiesLockingStrategy); }
            set { SetPropertyValue(PropType.TaskPropertiesLockingStrategy, value); }
        }

        public com.torrimex.util.ErrStrategy TaskPropertiesErrorBehaviorStrategy
        {
            get { return GetPropertyValue<com.torrimex.util.ErrStrategy>(PropType.TaskPropertiesErrorBehaviorStrategy); }
            set { SetPropertyValue(PropType.TaskPropertiesErrorBehaviorStrategy, value); }
        }

        /// <summary>
        /// Although its name pairs it with TaskPropertiesInitialMode, this property is a ulong
        /// stored under its own key, and nothing here keeps the two in step.
        /// </summary>
        public ulong TaskPropertiesInitialModeExpression
        {
            get { return GetPropertyValue<ulong>(PropType.TaskPropertiesInitialModeExpression); }
            set { SetPropertyValue(PropType.TaskPropertiesInitialModeExpression, value); }
        }

        /// <summary>
        /// The foreign key group uses a string name, two ComplexIsn values and a bool.
        /// DatasourceforeignkeyPrimarykey is a ComplexIsn and is unrelated to the bool
        /// DatasourcekeyPrimarykey.
        /// </summary>
        public string DatasourceforeignkeyName
        {
            get { return GetPropertyValue<string>(PropType.DatasourceforeignkeyName); }
            set { SetPropertyValue(PropType.DatasourceforeignkeyName, value); }
        }

        public ComplexIsn DatasourceforeignkeyReftable
        {
            get { return GetPropertyValue<ComplexIsn>(PropType.DatasourceforeignkeyReftable); }
            set { SetPropertyValue(PropType.DatasourceforeignkeyReftable, value); }
        }

        public ComplexIsn DatasourceforeignkeyPrimarykey
        {
            get { return GetPropertyValue<ComplexIsn>(PropType.DatasourceforeignkeyPrimarykey); }
            set { SetPropertyValue(PropType.DatasourceforeignkeyPrimarykey, value); }
        }

        public bool DatasourceforeignkeyCreateindb
        {
            get { return GetPropertyValue<bool>(PropType.DatasourceforeignkeyCreateindb); }
            set { SetPropertyValue(PropType.DatasourceforeignkeyCreateindb, value); }
        }

        /// <summary>
        /// TaskPropertiesParallelExecution, TaskPropertiesInitMainProgram,
        /// TaskPropertiesCopyGlobalParameters and TaskPropertiesSingleInstance are independent task
        /// flags. Any rule that combines them lives outside these accessors.
        /// </summary>
        public bool TaskPropertiesParallelExecution
        {
            get { return GetPropertyValue<bool>(PropType.TaskPropertiesParallelExecution); }
            set { SetPropertyValue(PropType.TaskPropertiesParallelExecution, value); }
        }

        public bool TaskPropertiesInitMainProgram
        {
            get { return GetPropertyValue<bool>(PropType.TaskPropertiesInitMainProgram); }
            set { SetPropertyValue(PropType.TaskPropertiesInitMainProgram, value); }
        }

        public bool TaskPropertiesCopyGlobalParameters
        {
            get { return GetPropertyValue<bool>(PropType.TaskPropertiesCopyGlobalParameters); }
            set { SetPropertyValue(PropType.TaskPropertiesCopyGlobalParameters, value); }
        }

        public bool TaskPropertiesSingleInstance
        {
            get { return GetPropertyValue<bool>(PropType.TaskPropertiesSingleInstance); }
            set { SetPropertyValue(PropType.TaskPropertiesSingleInstance, value); }
        }

        /// <summary>
        /// TaskPropertiesOpenTaskWindow and TaskPropertiesCloseTaskWindow are separate keys. Both
        /// can be true or both false at once, because neither setter touches the other.
        /// </summary>
        public bool TaskPropertiesOpenTaskWindow
        {
            get { return GetPropertyValue<bool>(PropType.TaskPropertiesOpenTaskWindow); }
            set { SetPropertyValue(PropType.TaskPropertiesOpenTaskWindow, value); }
        }

        public bool TaskPropertiesCloseTaskWindow
        {
            get { return GetPropertyValue<bool>(PropType.TaskPropertiesCloseTaskWindow); }
            set { SetPropertyValue(PropType.TaskPropertiesCloseTaskWindow, value); }
        }
    }
}
