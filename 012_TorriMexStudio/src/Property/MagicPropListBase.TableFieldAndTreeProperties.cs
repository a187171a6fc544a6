/*
 * Gives the abstract partial class MagicPropListBase a long run of strongly typed properties. Each
 * property reads and writes one entry through the inherited GetPropertyValue<T> and
 * SetPropertyValue helpers, and its key is the PropType member with the same name. This part
 * declares no fields and holds no state of its own, so every value lives wherever those helpers
 * keep it. Getting and setting therefore behave exactly as the helpers define, including what
 * comes back for a key that was never set. Callers see typed members while the base class works
 * with keys.
 */
namespace TorriMex.Studio.Property
{
    using com.torrimex.util;
    using TorriMex.Studio.Program;
    using TorriMex.Studio.Utils;

    public abstract partial class MagicPropListBase : PropListBase
    {
        #region Properties

        /// <summary>
        /// Every property below follows the same pattern: the getter and setter pass the same
        /// PropType key, so a value written through the setter is the one the getter asks for.
        /// </summary>
        public bool Visual
        {
            // The type argument bool must match the type the setter passes on. Keeping both sides
            // on the same type lets a stored value be requested back under the type it was written
            // with.
            get { return GetPropertyValue<bool>(PropType.Visual); }
            set { SetPropertyValue(PropType.Visual, value); }
        }

        /// <summary>
        /// Unlike its neighbours this key is read and written as a long. Changing the type here
        /// alone would make the getter ask the helper for a different type than the setter stores.
        /// </summary>
        public long Translator
        {
            get { return GetPropertyValue<long>(PropType.Translator); }
            set { SetPropertyValue(PropType.Translator, value); }
        }

        /// <summary>
        /// WindowSort, SortColumn and Sort are three separate keys, so setting one of them leaves
        /// the other two as they were.
        /// </summary>
        public bool WindowSort
        {
            get { return GetPropertyValue<bool>(PropType.WindowSort); }
            set { SetPropertyValue(PropType.WindowSort, value); }
        }

        /// <summary>
        /// This is a bool flag with its own key, not a column index. Nothing here ties it to the
        /// ColumnTitle or ColumnPlacement keys.
        /// </summary>
        public bool SortColumn
        {
            get { return GetPropertyValue<bool>(PropType.SortColumn); }
            set { SetPropertyValue(PropType.SortColumn, value); }
        }

        public bool TooltipTk
        {
            get { return GetPropertyValue<bool>(PropType.TooltipTk); }
            set { SetPropertyValue(PropType.TooltipTk, value); }
        }

        /// <summary>
        /// The property name is kept exactly as the PropType member is spelled. Renaming the
        /// property does not change the key, but renaming the key changes which entry is read.
        /// </summary>
        public bool YesnoexpTypeTk
        {
            get { return GetPropertyValue<bool>(PropType.YesnoexpTypeTk); }
            set { SetPropertyValue(PropType.YesnoexpTypeTk, value); }
        }

        public bool MarkingColumn
        {
            get { return GetPropertyValue<bool>(PropType.MarkingColumn); }
            set { SetPropertyValue(PropType.MarkingColumn, value); }
        }

        public bool ColumnPlacement
        {
            get { return GetPropertyValue<bool>(PropType.ColumnPlacement); }
            set { SetPropertyValue(PropType.ColumnPlacement, value); }
        }

        /// <summary>
        /// The string getter returns a reference. Whether an unset key yields null or an empty
        /// string is decided by GetPropertyValue, not here.
        /// </summary>
        public string ColumnTitle
        {
            get { return GetPropertyValue<string>(PropType.ColumnTitle); }
            set { SetPropertyValue(PropType.ColumnTitle, value); }
        }

        /// <value>boolean</value>
        public bool Splitter
        {
            get { return GetPropertyValue<bool>(PropType.Splitter); }
            set { SetPropertyValue(PropType.Splitter, value); }
        }

        /// <summary>
        /// This key is separate from EditComboAsEditTk and DispEditAsCombo further down; each of
        /// the three is stored on its own.
        /// </summary>
        public bool ComboAsEditTk
        {
            get { return GetPropertyValue<bool>(PropType.ComboAsEditTk); }
            set { SetPropertyValue(PropType.ComboAsEditTk, value); }
        }

        public bool VisibleOnLocateTk
        {
            get { return GetPropertyValue<bool>(PropType.VisibleOnLocateTk); }
            set { SetPropertyValue(PropType.VisibleOnLocateTk, value); }
        }

        /// <value>boolean</value>
        public bool Rtol
        {
            get { return GetPropertyValue<bool>(PropType.Rtol); }
            set { SetPropertyValue(PropType.Rtol, value); }
        }

        /// <summary>
        /// Any long passes straight to SetPropertyValue, negatives included. Nothing in this pair
        /// limits the row or column index to a range.
        /// </summary>
        public long StaticRowIdx
        {
            get { return GetPropertyValue<long>(PropType.StaticRowIdx); }
            set { SetPropertyValue(PropType.StaticRowIdx, value); }
        }

        /// <summary>
        /// This key is independent of StaticRowIdx, so the two indexes can be set in either order.
        /// </summary>
        public long StaticColumnIdx
        {
            get { return GetPropertyValue<long>(PropType.StaticColumnIdx); }
            set { SetPropertyValue(PropType.StaticColumnIdx, value); }
        }

        public bool HideWallpaper
        {
            get { return GetPropertyValue<bool>(PropType.HideWallpaper); }
            set { SetPropertyValue(PropType.HideWallpaper, value); }
        }

        public bool Parkable
        {
            get { return GetPropertyValue<bool>(PropType.Parkable); }
            set { SetPropertyValue(PropType.Parkable, value); }
        }

        /// <summary>
        /// Because the type is ushort, values run from 0 to 65535. An int such as 70000 needs an
        /// explicit cast, and in an unchecked context that cast wraps it to 70000 − 65536 = 4464
        /// before it reaches the setter.
        /// </summary>
        public ushort RepeatLine
        {
            get { return GetPropertyValue<ushort>(PropType.RepeatLine); }
            set { SetPropertyValue(PropType.RepeatLine, value); }
        }

        /// <summary>
        /// This string key is separate from ColumnTitle and from the bool MagicTitleTk key.
        /// </summary>
        public string TitleBarStr
        {
            get { return GetPropertyValue<string>(PropType.TitleBarStr); }
            set { SetPropertyValue(PropType.TitleBarStr, value); }
        }

        /// <summary>
        /// SourceTable and PrgtskNum both store a ComplexIsn, each under its own key.
        /// </summary>
        public ComplexIsn SourceTable
        {
            get { return GetPropertyValue<ComplexIsn>(PropType.SourceTable); }
            set { SetPropertyValue(PropType.SourceTable, value); }
        }

        /// <summary>
        /// DisplayFieldOld and LinkFieldOld are longs, while IndexOld below is a ulong. A caller
        /// moving a value between them must convert explicitly where the sign can differ.
        /// </summary>
        public long DisplayFieldOld
        {
            get { return GetPropertyValue<long>(PropType.DisplayFieldOld); }
            set { SetPropertyValue(PropType.DisplayFieldOld, value); }
        }

        public long LinkFieldOld
        {
            get { return GetPropertyValue<long>(PropType.LinkFieldOld); }
            set { SetPropertyValue(PropType.LinkFieldOld, value); }
        }

        /// <summary>
        /// As a ulong this cannot hold a negative value. In an unchecked context, (ulong)(-1L)
        /// becomes 18446744073709551615.
        /// </summary>
        public ulong IndexOld
        {
            get { return GetPropertyValue<ulong>(PropType.IndexOld); }
            set { SetPropertyValue(PropType.IndexOld, value); }
        }

        /// <summary>
        /// A char holds a single UTF-16 code unit. Storing a number needs a cast: (char)2 stores
        /// U+0002, not the digit '2', which is U+0032.
        /// </summary>
        public char TemporaryDummy
        {
            get { return GetPropertyValue<char>(PropType.TemporaryDummy); }
            set { SetPropertyValue(PropType.TemporaryDummy, value); }
        }

        public bool ShowWithRemarkColor
        {
            get { return GetPropertyValue<bool>(PropType.ShowWithRemarkColor); }
            set { SetPropertyValue(PropType.ShowWithRemarkColor, value); }
        }

        /// <summary>
        /// The property has the same name as its type. Inside GetPropertyValue&lt;SubformType&gt;
        /// the generic argument is a type position, so it binds to the type SubformType rather than
        /// to this property.
        /// </summary>
        public SubformType SubformType
        {
            get { return GetPropertyValue<SubformType>(PropType.SubformType); }
            set { SetPropertyValue(PropType.SubformType, value); }
        }

        /// <summary>
        /// The string is stored and returned as given. Nothing here parses or checks its contents.
        /// </summary>
        public string Picture
        {
            get { return GetPropertyValue<string>(PropType.Picture); }
            set { SetPropertyValue(PropType.Picture, value); }
        }

        /// <summary>
        /// These eight properties store another MagicPropListBase under their key, so one property
        /// list can refer to others. Whether the stored object is shared or copied depends on
        /// SetPropertyValue.
        /// </summary>
        public MagicPropListBase ModelGuiInt
        {
            get { return GetPropertyValue<MagicPropListBase>(PropType.ModelGuiInt); }
            set { SetPropertyValue(PropType.ModelGuiInt, value); }
        }

        /// <summary>
        /// Each Tbl key is separate from its partner, so setting ModelGuiInt leaves ModelGuiIntTbl
        /// unchanged, and the same holds for the other pairs.
        /// </summary>
        public MagicPropListBase ModelGuiIntTbl
        {
            get { return GetPropertyValue<MagicPropListBase>(PropType.ModelGuiIntTbl); }
            set { SetPropertyValue(PropType.ModelGuiIntTbl, value); }
        }

        public MagicPropListBase ModelGuiNi
        {
            get { return GetPropertyValue<MagicPropListBase>(PropType.ModelGuiNi); }
            set { SetPropertyValue(PropType.ModelGuiNi, value); }
        }

        public MagicPropListBase ModelGuiNiTbl
        {
            get { return GetPropertyValue<MagicPropListBase>(PropType.ModelGuiNiTbl); }
            set { SetPropertyValue(PropType.ModelGuiNiTbl, value); }
        }

        public MagicPropListBase ModelBrowser
        {
            get { return GetPropertyValue<MagicPropListBase>(PropType.ModelBrowser); }
            set { SetPropertyValue(PropType.ModelBrowser, value); }
        }

        public MagicPropListBase ModelBrowserTbl
        {
            get { return GetPropertyValue<MagicPropListBase>(PropType.ModelBrowserTbl); }
            set { SetPropertyValue(PropType.ModelBrowserTbl, value); }
        }

        /// <summary>
        /// ModelTextbase and ModelHtml have no Tbl partner here; each is a single key of its own.
        /// </summary>
        public MagicPropListBase ModelTextbase
        {
            get { return GetPropertyValue<MagicPropListBase>(PropType.ModelTextbase); }
            set { SetPropertyValue(PropType.ModelTextbase, value); }
        }

        public MagicPropListBase ModelHtml
        {
            get { return GetPropertyValue<MagicPropListBase>(PropType.ModelHtml); }
            set { SetPropertyValue(PropType.ModelHtml, value); }
        }

        /// <value>boolean</value>
        public bool AllowNull
        {
            get { return GetPropertyValue<bool>(PropType.AllowNull); }
            set { SetPropertyValue(PropType.AllowNull, value); }
        }

        public MgVal NullValue
        {
            // NullValue and DefaultValue are MgVal, while DbDefaultValue stores a string. Moving a
            // default between them takes a conversion made outside these properties.
            get { return GetPropertyValue<MgVal>(PropType.NullValue); }
            set { SetPropertyValue(PropType.NullValue, value); }
        }

        public string NullDisplay
        {
            get { return GetPropertyValue<string>(PropType.NullDisplay); }
            set { SetPropertyValue(PropType.NullDisplay, value); }
        }

        /// <value>boolean</value>
        public bool DefaultNull
        {
            // Setting DefaultNull to true does not clear DefaultValue; each key keeps whatever was
            // last written to it.
            get { return GetPropertyValue<bool>(PropType.DefaultNull); }
            set { SetPropertyValue(PropType.DefaultNull, value); }
        }

        public MgVal DefaultValue
        {
            get { return GetPropertyValue<MgVal>(PropType.DefaultValue); }
            set { SetPropertyValue(PropType.DefaultValue, value); }
        }

        /// <value>string</value>
        public string DbDefaultValue
        {
            get { return GetPropertyValue<string>(PropType.DbDefaultValue); }
            set { SetPropertyValue(PropType.DbDefaultValue, value); }
        }

        /// <summary>
        /// The stored value is a DataTranslation, the same type the getter requests.
        /// </summary>
        public DataTranslation Translation
        {
            get { return GetPropertyValue<DataTranslation>(PropType.Translation); }
            set { SetPropertyValue(PropType.Translation, value); }
        }

        /// <summary>
        /// As with SubformType, the property shares its name with its type, and the generic
        /// argument resolves to the type Storage.
        /// </summary>
        public Storage Storage
        {
            get { return GetPropertyValue<Storage>(PropType.Storage); }
            set { SetPropertyValue(PropType.Storage, value); }
        }

        /// <summary>
        /// Length is a long with no bound applied here. It is separate from CommentLength, which is
        /// a ulong.
        /// </summary>
        public long Length
        {
            get { return GetPropertyValue<long>(PropType.Length); }
            set { SetPropertyValue(PropType.Length, value); }
        }

        /// <summary>
        /// Here the property name and the type name differ: DatabaseDefinition stores a
        /// DatabaseDefinitionType value.
        /// </summary>
        public DatabaseDefinitionType DatabaseDefinition
        {
            get { return GetPropertyValue<DatabaseDefinitionType>(PropType.DatabaseDefinition); }
            set { SetPropertyValue(PropType.DatabaseDefinition, value); }
        }

        /// <summary>
        /// The key is named DiffUpdate, but the value it holds is a ColumnUpdateStyle.
        /// </summary>
        public ColumnUpdateStyle DiffUpdate
        {
            get { return GetPropertyValue<ColumnUpdateStyle>(PropType.DiffUpdate); }
            set { SetPropertyValue(PropType.DiffUpdate, value); }
        }

        /// <summary>
        /// DbInfo, DbName, DbType and UserType are four independent string keys. Setting one does
        /// not derive or change the others.
        /// </summary>
        public string DbInfo
        {
            get { return GetPropertyValue<string>(PropType.DbInfo); }
            set { SetPropertyValue(PropType.DbInfo, value); }
        }

        public string DbName
        {
            get { return GetPropertyValue<string>(PropType.DbName); }
            set { SetPropertyValue(PropType.DbName, value); }
        }

        public string DbType
        {
            get { return GetPropertyValue<string>(PropType.DbType); }
            set { SetPropertyValue(PropType.DbType, value); }
        }

        public string UserType
        {
            get { return GetPropertyValue<string>(PropType.UserType); }
            set { SetPropertyValue(PropType.UserType, value); }
        }

        /// <summary>
        /// Dec and Whole are chars, not integers. Counting with them requires an explicit cast on
        /// the way in and on the way out.
        /// </summary>
        public char Dec
        {
            get { return GetPropertyValue<char>(PropType.Dec); }
            set { SetPropertyValue(PropType.Dec, value); }
        }

        public char Whole
        {
            get { return GetPropertyValue<char>(PropType.Whole); }
            set { SetPropertyValue(PropType.Whole, value); }
        }

        public ComplexIsn PrgtskNum
        {
            get { return GetPropertyValue<ComplexIsn>(PropType.PrgtskNum); }
            set { SetPropertyValue(PropType.PrgtskNum, value); }
        }

        /// <summary>
        /// From here on the flags are again plain bool pairs, one key each. Group3dLine and
        /// OleContainOcx share no state.
        /// </summary>
        public bool Group3dLine
        {
            get { return GetPropertyValue<bool>(PropType.Group3dLine); }
            set { SetPropertyValue(PropType.Group3dLine, value); }
        }
        
        public bool OleContainOcx
        {
            get { return GetPropertyValue<bool>(PropType.OleContainOcx); }
            set { SetPropertyValue(PropType.OleContainOcx, value); }
        }
        
        /// <summary>
        /// StaticTableIsn is a long and separate from the ComplexIsn values in SourceTable and
        /// PrgtskNum. Nothing here converts between them.
        /// </summary>
        public long StaticTableIsn
        {
            get { return GetPropertyValue<long>(PropType.StaticTableIsn); }
            set { SetPropertyValue(PropType.StaticTableIsn, value); }
        }

        public bool FrameVertical
        {
            get { return GetPropertyValue<bool>(PropType.FrameVertical); }
            set { SetPropertyValue(PropType.FrameVertical, value); }
        }

        public bool ShowBullet
        {
            get { return GetPropertyValue<bool>(PropType.ShowBullet); }
            set { SetPropertyValue(PropType.ShowBullet, value); }
        }

        public bool ColumnDivider
        {
            get { return GetPropertyValue<bool>(PropType.ColumnDivider); }
            set { SetPropertyValue(PropType.ColumnDivider, value); }
        }

        public bool TableInWindow
        {
            get { return GetPropertyValue<bool>(PropType.TableInWindow); }
            set { SetPropertyValue(PropType.TableInWindow, value); }
        }

        public bool AllowColResize
        {
            get { return GetPropertyValue<bool>(PropType.AllowColResize); }
            set { SetPropertyValue(PropType.AllowColResize, value); }
        }

        /// <summary>
        /// Negative is a bool flag and holds no numeric sign. It is stored independently of Dec and
        /// Whole.
        /// </summary>
        public bool Negative
        {
            get { return GetPropertyValue<bool>(PropType.Negative); }
            set { SetPropertyValue(PropType.Negative, value); }
        }

        public bool SrngNoQuote
        {
            get { return GetPropertyValue<bool>(PropType.SrngNoQuote); }
            set { SetPropertyValue(PropType.SrngNoQuote, value); }
        }

        public bool Flip
        {
            get { return GetPropertyValue<bool>(PropType.Flip); }
            set { SetPropertyValue(PropType.Flip, value); }
        }

        public bool IconDisplay
        {
            get { return GetPropertyValue<bool>(PropType.IconDisplay); }
            set { SetPropertyValue(PropType.IconDisplay, value); }
        }

        public bool AllowMultiMarking
        {
            get { return GetPropertyValue<bool>(PropType.AllowMultiMarking); }
            set { SetPropertyValue(PropType.AllowMultiMarking, value); }
        }
        
        /// <summary>
        /// TaskMode and EvalEndCondition are ulong values, while EndCondition between them is a
        /// bool, each under its own key.
        /// </summary>
        public ulong TaskMode
        {
            get { return GetPropertyValue<ulong>(PropType.TaskMode); }
            set { SetPropertyValue(PropType.TaskMode, value); }
        }
        
        public bool EndCondition
        {
            get { return GetPropertyValue<bool>(PropType.EndCondition); }
            set { SetPropertyValue(PropType.EndCondition, value); }
        }
        
        public ulong EvalEndCondition
        {
            get { return GetPropertyValue<ulong>(PropType.EvalEndCondition); }
            set { SetPropertyValue(PropType.EvalEndCondition, value); }
        }
        
        public bool Selection
        {
            get { return GetPropertyValue<bool>(PropType.Selection); }
            set { SetPropertyValue(PropType.Selection, value); }
        }
        
        /// <summary>
        /// AllowModify, AllowCreate and AllowDelete are independent. Turning one off leaves the
        /// others and ForceDelete untouched.
        /// </summary>
        public bool AllowModify
        {
            get { return GetPropertyValue<bool>(PropType.AllowModify); }
            set { SetPropertyValue(PropType.AllowModify, value); }
        }

        public bool AllowCreate
        {
            get { return GetPropertyValue<bool>(PropType.AllowCreate); }
            set { SetPropertyValue(PropType.AllowCreate, value); }
        }

        public bool AllowDelete
        {
            get { return GetPropertyValue<bool>(PropType.AllowDelete); }
            set { SetPropertyValue(PropType.AllowDelete, value); }
        }
        
        public bool ConfirmUpdate
        {
            get { return GetPropertyValue<bool>(PropType.ConfirmUpdate); }
            set { SetPropertyValue(PropType.ConfirmUpdate, value); }
        }
        
        public bool ConfirmCancel
        {
            get { return GetPropertyValue<bool>(PropType.ConfirmCancel); }
            set { SetPropertyValue(PropType.ConfirmCancel, value); }
        }
        
        public bool ForceSuffix
        {
            get { return GetPropertyValue<bool>(PropType.ForceSuffix); }
            set { SetPropertyValue(PropType.ForceSuffix, value); }
        }
        
        /// <summary>
        /// The property name matches the PropType member exactly as it is spelled, so any change
        /// must keep both names in step.
        /// </summary>
        public ulong TrasactionBegin
        {
            get { return GetPropertyValue<ulong>(PropType.TrasactionBegin); }
            set { SetPropertyValue(PropType.TrasactionBegin, value); }
        }
        
        public bool Repeatable
        {
            get { return GetPropertyValue<bool>(PropType.Repeatable); }
            set { SetPropertyValue(PropType.Repeatable, value); }
        }

        /// <summary>
        /// The getter requests an AlignmentTypeVert, the same enum type the setter stores.
        /// </summary>
        public AlignmentTypeVert VertParaAlign
        {
            get { return GetPropertyValue<AlignmentTypeVert>(PropType.VertParaAlign); }
            set { SetPropertyValue(PropType.VertParaAlign, value); }
        }
        
        public bool EditComboAsEditTk
        {
            get { return GetPropertyValue<bool>(PropType.EditComboAsEditTk); }
            set { SetPropertyValue(PropType.EditComboAsEditTk, value); }
        }

        /// <summary>
        /// ColumnInTabTk is a long, although most Tk keys nearby are bools.
        /// </summary>
        public long ColumnInTabTk
        {
            get { return GetPropertyValue<long>(PropType.ColumnInTabTk); }
            set { SetPropertyValue(PropType.ColumnInTabTk, value); }
        }

        public bool FitToClient
        {
            get { return GetPropertyValue<bool>(PropType.FitToClient); }
            set { SetPropertyValue(PropType.FitToClient, value); }
        }
        
        public bool SnapToSize
        {
            get { return GetPropertyValue<bool>(PropType.SnapToSize); }
            set { SetPropertyValue(PropType.SnapToSize, value); }
        }
        
        public bool ModalWindow
        {
            get { return GetPropertyValue<bool>(PropType.ModalWindow); }
            set { SetPropertyValue(PropType.ModalWindow, value); }
        }
        
        public bool FloatingWindow
        {
            get { return GetPropertyValue<bool>(PropType.FloatingWindow); }
            set { SetPropertyValue(PropType.FloatingWindow, value); }
        }
        
        public bool Highlighting
        {
            get { return GetPropertyValue<bool>(PropType.Highlighting); }
            set { SetPropertyValue(PropType.Highlighting, value); }
        }
        
        /// <summary>
        /// SelectionRows is a char, so a row count written as an int needs a cast, and a value
        /// above 65535 does not fit.
        /// </summary>
        public char SelectionRows
        {
            get { return GetPropertyValue<char>(PropType.SelectionRows); }
            set { SetPropertyValue(PropType.SelectionRows, value); }
        }

        /// <summary>
        /// Comment and CommentLength are separate keys. Setting Comment does not update
        /// CommentLength, and a caller that needs them to agree must set both.
        /// </summary>
        public string Comment
        {
            get { return GetPropertyValue<string>(PropType.Comment); }
            set { SetPropertyValue(PropType.Comment, value); }
        }

        public ulong CommentLength
        {
            get { return GetPropertyValue<ulong>(PropType.CommentLength); }
            set { SetPropertyValue(PropType.CommentLength, value); }
        }

        public long ContextMenuOld
        {
            get { return GetPropertyValue<long>(PropType.ContextMenuOld); }
            set { SetPropertyValue(PropType.ContextMenuOld, value); }
        }

        /// <summary>
        /// FieldRangePos and FieldRangeCnt are independent ulongs. Nothing here checks that their
        /// sum stays within ulong or within any field list.
        /// </summary>
        public ulong FieldRangePos
        {
            get { return GetPropertyValue<ulong>(PropType.FieldRangePos); }
            set { SetPropertyValue(PropType.FieldRangePos, value); }
        }

        public ulong FieldRangeCnt
        {
            get { return GetPropertyValue<ulong>(PropType.FieldRangeCnt); }
            set { SetPropertyValue(PropType.FieldRangeCnt, value); }
        }

        /// <summary>
        /// OpenScreenAction is a ushort like RepeatLine, so the same 0 to 65535 limit and
        /// explicit-cast wrap apply.
        /// </summary>
        public ushort OpenScreenAction
        {
            get { return GetPropertyValue<ushort>(PropType.OpenScreenAction); }
            set { SetPropertyValue(PropType.OpenScreenAction, value); }
        }

        public string TabOperationsFunction
        {
            get { return GetPropertyValue<string>(PropType.TabOperationsFunction); }
            set { SetPropertyValue(PropType.TabOperationsFunction, value); }
        }
        
        /// <summary>
        /// This is a plain bool key; the getter and setter do nothing else with it.
        /// </summary>
        public bool Before900Version
        {
            get { return GetPropertyValue<bool>(PropType.Before900Version); }
            set { SetPropertyValue(PropType.Before900Version, value); }
        }

        public bool CycleRecordMain
        {
            get { return GetPropertyValue<bool>(PropType.CycleRecordMain); }
            set { SetPropertyValue(PropType.CycleRecordMain, value); }
        }

        public bool DispEditAsCombo
        {
            get { return GetPropertyValue<bool>(PropType.DispEditAsCombo); }
            set { SetPropertyValue(PropType.DispEditAsCombo, value); }
        }

        public bool MirrorMode
        {
            get { return GetPropertyValue<bool>(PropType.MirrorMode); }
            set { SetPropertyValue(PropType.MirrorMode, value); }
        }

        public bool PushAcceptActCharTk
        {
            get { return GetPropertyValue<bool>(PropType.PushAcceptActCharTk); }
            set { SetPropertyValue(PropType.PushAcceptActCharTk, value); }
        }
        
        public bool ArrangeTableOnLink
        {
            get { return GetPropertyValue<bool>(PropType.ArrangeTableOnLink); }
            set { SetPropertyValue(PropType.ArrangeTableOnLink, value); }
        }

        /// <summary>
        /// The value is typed as object, so it comes back exactly as stored with no narrowing. A
        /// caller's explicit cast throws InvalidCastException when the stored type differs.
        /// </summary>
        public object FieldPhysical
        {
            get { return GetPropertyValue<object>(PropType.FieldPhysical); }
            set { SetPropertyValue(PropType.FieldPhysical, value); }
        }
        
        public string HtmlFile
        {
            get { return GetPropertyValue<string>(PropType.HtmlFile); }
            set { SetPropertyValue(PropType.HtmlFile, value); }
        }
        
        public bool ForceDelete
        {
            get { return GetPropertyValue<bool>(PropType.ForceDelete); }
            set { SetPropertyValue(PropType.ForceDelete, value); }
        }
        
        /// <summary>
        /// Trigger is also an object key. Callers decide how to interpret what they get back.
        /// </summary>
        public object Trigger
        {
            get { return GetPropertyValue<object>(PropType.Trigger); }
            set { SetPropertyValue(PropType.Trigger, value); }
        }
        
        public bool RuntimeScreenTk
        {
            get { return GetPropertyValue<bool>(PropType.RuntimeScreenTk); }
            set { SetPropertyValue(PropType.RuntimeScreenTk, value); }
        }
        
        public bool MagicTitleTk
        {
            get { return GetPropertyValue<bool>(PropType.MagicTitleTk); }
            set { SetPropertyValue(PropType.MagicTitleTk, value); }
        }
        
        public bool TopBorder
        {
            get { return GetPropertyValue<bool>(PropType.TopBorder); }
            set { SetPropertyValue(PropType.TopBorder, value); }
        }
        
        public bool RightBorder
        {
            get { return GetPropertyValue<bool>(PropType.RightBorder); }
            set { SetPropertyValue(PropType.RightBorder, value); }
        }
        
        public bool SearchWindowTk
        {
            get { return GetPropertyValue<bool>(PropType.SearchWindowTk); }
            set { SetPropertyValue(PropType.SearchWindowTk, value); }
        }
        
        /// <summary>
        /// StrSplitterTk stores a string and is a different key from the bool Splitter.
        /// </summary>
        public string StrSplitterTk
        {
            get { return GetPropertyValue<string>(PropType.StrSplitterTk); }
            set { SetPropertyValue(PropType.StrSplitterTk, value); }
        }
        
        /// <summary>
        /// WindowWidth is a long with no range applied; zero and negative values are stored as
        /// given.
        /// </summary>
        public long WindowWidth
        {
            get { return GetPropertyValue<long>(PropType.WindowWidth); }
            set { SetPropertyValue(PropType.WindowWidth, value); }
        }
        
        public bool Sort
        {
            get { return GetPropertyValue<bool>(PropType.Sort); }
            set { SetPropertyValue(PropType.Sort, value); }
        }
        
        public bool KeepWidth
        {
            get { return GetPropertyValue<bool>(PropType.KeepWidth); }
            set { SetPropertyValue(PropType.KeepWidth, value); }
        }
        
        /// <summary>
        /// PartOfDatetime is a long. Nothing here checks which values are meaningful.
        /// </summary>
        public long PartOfDatetime
        {
            get { return GetPropertyValue<long>(PropType.PartOfDatetime); }
            set { SetPropertyValue(PropType.PartOfDatetime, value); }
        }
        
        /// <summary>
        /// RootValue and ShowRoot are separate bool keys, and setting one does not imply the other.
        /// </summary>
        public bool RootValue
        {
            get { return GetPropertyValue<bool>(PropType.RootValue); }
            set { SetPropertyValue(PropType.RootValue, value); }
        }
        
        public bool ShowRoot
        {
            get { return GetPropertyValue<bool>(PropType.ShowRoot); }
            set { SetPropertyValue(PropType.ShowRoot, value); }
        }
        
        /// <summary>
        /// NodeId and NodeParentid both store a ReferencedKey under separate keys. Nothing here
        /// checks that they differ or refer to each other.
        /// </summary>
        public ReferencedKey NodeId
        {
            get { return GetPropertyValue<ReferencedKey>(PropType.NodeId); }
            set { SetPropertyValue(PropType.NodeId, value); }
        }
        
        public ReferencedKey NodeParentid
        {
            get { return GetPropertyValue<ReferencedKey>(PropType.NodeParentid); }
            set { SetPropertyValue(PropType.NodeParentid, value); }
        }
        
        /// <summary>
        /// The tree flags ShowButtons, ShowLines, SingleExpand, ShowFullRow, TrackSelection,
        /// Preload and AutoExpand are each stored on their own.
        /// </summary>
        public bool ShowButtons
        {
            get { return GetPropertyValue<bool>(PropType.ShowButtons); }
            set { SetPropertyValue(PropType.ShowButtons, value); }
        }
        
        public bool ShowLines
        {
            get { return GetPropertyValue<bool>(PropType.ShowLines); }
            set { SetPropertyValue(PropType.ShowLines, value); }
        }
        
        public bool SingleExpand
        {
            get { return GetPropertyValue<bool>(PropType.SingleExpand); }
            set { SetPropertyValue(PropType.SingleExpand, value); }
        }
        
        public bool ShowFullRow
        {
            get { return GetPropertyValue<bool>(PropType.ShowFullRow); }
            set { SetPropertyValue(PropType.ShowFullRow, value); }
        }
        
        public bool TrackSelection
        {
            get { return GetPropertyValue<bool>(PropType.TrackSelection); }
            set { SetPropertyValue(PropType.TrackSelection, value); }
        }
        
        public bool Preload
        {
            get { return GetPropertyValue<bool>(PropType.Preload); }
            set { SetPropertyValue(PropType.Preload, value); }
        }
        
        public bool AutoExpand
        {
            get { return GetPropertyValue<bool>(PropType.AutoExpand); }
            set { SetPropertyValue(PropType.AutoExpand, value); }
        }
        
        /// <summary>
        /// ExpandedImageidx, CollapsedImageidx and ParkedImageidx are independent longs. Any value,
        /// negative included, is passed on as is, with no check against an image list.
        /// </summary>
        public long ExpandedImageidx
        {
            get { return GetPropertyValue<long>(PropType.ExpandedImageidx); }
            set { SetPropertyValue(PropType.ExpandedImageidx, value); }
        }
        
        public long CollapsedImageidx
        {
            get { return GetPropertyValue<long>(PropType.CollapsedImageidx); }
            set { SetPropertyValue(PropType.CollapsedImageidx, value); }
        }
        
        public long ParkedImageidx
        {
            get { return GetPropertyValue<long>(PropType.ParkedImageidx); }
            set { SetPropertyValue(PropType.ParkedImageidx, value); }
        }
        
        /// <summary>
        /// This is a plain bool key with no link to Rtol or MirrorMode.
        /// </summary>
        public bool HebrewTemp
        {
            get { return GetPropertyValue<bool>(PropType.HebrewTemp); }
            set { SetPropertyValue(PropType.HebrewTemp, value); }
        }
        
        public bool ShowLastDivider
        {
            get { return GetPropertyValue<bool>(PropType.ShowLastDivider); }
            set { SetPropertyValue(PropType.ShowLastDivider, value); }
        }
        
        /// <summary>
        /// DefaultClass, MouseoverClass and MousedownClass are three separate string keys, stored
        /// and returned unchanged.
        /// </summary>
        public string DefaultClass
        {
            get { return GetPropertyValue<string>(PropType.DefaultClass); }
            set { SetPropertyValue(PropType.DefaultClass, value); }
        }
        
        public string MouseoverClass
        {
            get { return GetPropertyValue<string>(PropType.MouseoverClass); }
            set { SetPropertyValue(PropType.MouseoverClass, value); }
        }
        
        public string MousedownClass
        {
            get { return GetPropertyValue<string>(PropType.MousedownClass); }
            set { SetPropertyValue(PropType.MousedownClass, value); }
        }
        
        /// <summary>
        /// DefaultStyle is an object key like FieldPhysical and Trigger, so callers cast the
        /// returned value themselves.
        /// </summary>
        public object DefaultStyle
        {
            get { return GetPropertyValue<object>(PropType.DefaultStyle); }
            set { SetPropertyValue(PropType.DefaultStyle, value); }
        }

        #endregion
    }
}
