/*
 * Exposes a long list of settings on MagicPropListBase as strongly typed C# properties, each
 * backed by the class's keyed property store instead of a field of its own. Every getter reads
 * through GetPropertyValue<T> with one PropType key, and every setter writes through
 * SetPropertyValue with that same key. As a result, the property and a direct call with the key
 * reach the same stored value. The class is abstract and partial, so these accessors merge with
 * its other parts and are used through concrete subclasses. Apart from choosing the type argument
 * T, no accessor here adds checks, clamping or conversion of its own.
 */
using TorriMex.Studio.Utils;
using com.torrimex.util;
using TorriMex.Studio.Program;

namespace TorriMex.Studio.Property
{
    public abstract partial class MagicPropListBase : PropListBase
    {
        #region Properties

        /// <summary>
        /// Typed as object, so any value, including null, compiles on assignment. Readers get back
        /// a plain object and must cast or type-test it themselves before using it.
        /// </summary>
        public object MouseoverStyle
        {
            get { return GetPropertyValue<object>(PropType.MouseoverStyle); }
            set { SetPropertyValue(PropType.MouseoverStyle, value); }
        }

        public object MousedownStyle
        {
            get { return GetPropertyValue<object>(PropType.MousedownStyle); }
            set { SetPropertyValue(PropType.MousedownStyle, value); }
        }

        /// <summary>
        /// This is the pattern every bool setting below follows. The getter asks
        /// GetPropertyValue&lt;bool&gt; for PropType.LinesAtRoot and the setter stores under that
        /// same key. If the two keys ever differ, a written value would be read back from another
        /// slot.
        /// </summary>
        public bool LinesAtRoot
        {
            get { return GetPropertyValue<bool>(PropType.LinesAtRoot); }
            set { SetPropertyValue(PropType.LinesAtRoot, value); }
        }

        public bool Scroll
        {
            get { return GetPropertyValue<bool>(PropType.Scroll); }
            set { SetPropertyValue(PropType.Scroll, value); }
        }

        public bool TabIn
        {
            get { return GetPropertyValue<bool>(PropType.TabIn); }
            set { SetPropertyValue(PropType.TabIn, value); }
        }

        /// <summary>
        /// The getter's type argument is ControlStyle. Keep one type per PropType key across all
        /// parts of this partial class, so the getter asks for the same type that any
        /// SetPropertyValue call stored under PropType.Style3dTemp.
        /// </summary>
        public ControlStyle Style3dTemp
        {
            get { return GetPropertyValue<ControlStyle>(PropType.Style3dTemp); }
            set { SetPropertyValue(PropType.Style3dTemp, value); }
        }

        public CtrlLineType LineStyleTemp
        {
            get { return GetPropertyValue<CtrlLineType>(PropType.LineStyleTemp); }
            set { SetPropertyValue(PropType.LineStyleTemp, value); }
        }

        /// <summary>
        /// A char holds one UTF-16 code unit, from 0 through 65535. For example, (char)3 stores
        /// code unit 3, while the digit '3' is code unit 51, so the two are different stored
        /// values.
        /// </summary>
        public char LineWidthTemp
        {
            get { return GetPropertyValue<char>(PropType.LineWidthTemp); }
            set { SetPropertyValue(PropType.LineWidthTemp, value); }
        }

        public bool ScrollBarTemp
        {
            get { return GetPropertyValue<bool>(PropType.ScrollBarTemp); }
            set { SetPropertyValue(PropType.ScrollBarTemp, value); }
        }

        /// <summary>
        /// Like the other bool properties, this reads and writes only PropType.DefaultStorage.
        /// Setting it has no effect on any other key in this file.
        /// </summary>
        public bool DefaultStorage
        {
            get { return GetPropertyValue<bool>(PropType.DefaultStorage); }
            set { SetPropertyValue(PropType.DefaultStorage, value); }
        }

        public WindowPosition StartupPosition
        {
            get { return GetPropertyValue<WindowPosition>(PropType.StartupPosition); }
            set { SetPropertyValue(PropType.StartupPosition, value); }
        }

        public FldStyle FieldStyle
        {
            get { return GetPropertyValue<FldStyle>(PropType.FieldStyle); }
            set { SetPropertyValue(PropType.FieldStyle, value); }
        }

        /// <summary>
        /// Strings pass to SetPropertyValue unchanged. This accessor does no trimming and no null
        /// check, so null and an empty string reach the store as two different values.
        /// </summary>
        public string ObjSubPath
        {
            get { return GetPropertyValue<string>(PropType.ObjSubPath); }
            set { SetPropertyValue(PropType.ObjSubPath, value); }
        }

        public FieldComType ObjStoredAs
        {
            get { return GetPropertyValue<FieldComType>(PropType.ObjStoredAs); }
            set { SetPropertyValue(PropType.ObjStoredAs, value); }
        }

        /// <summary>
        /// The name is used exactly as spelled in PropType. Renaming the property alone leaves the
        /// key untouched, while renaming the PropType member forces both accessors to change with
        /// it.
        /// </summary>
        public FieldComAlloc ObjInstansiation
        {
            get { return GetPropertyValue<FieldComAlloc>(PropType.ObjInstansiation); }
            set { SetPropertyValue(PropType.ObjInstansiation, value); }
        }

        /// <summary>
        /// Like MouseoverStyle, this and the Typelib and ComClass properties below are typed as
        /// object. The compiler therefore accepts any value, and callers cast the result when
        /// reading.
        /// </summary>
        public object ActivexDefault
        {
            get { return GetPropertyValue<object>(PropType.ActivexDefault); }
            set { SetPropertyValue(PropType.ActivexDefault, value); }
        }

        public object Typelib
        {
            get { return GetPropertyValue<object>(PropType.Typelib); }
            set { SetPropertyValue(PropType.Typelib, value); }
        }

        public object ComClass
        {
            get { return GetPropertyValue<object>(PropType.ComClass); }
            set { SetPropertyValue(PropType.ComClass, value); }
        }

        public bool AllowDragging
        {
            get { return GetPropertyValue<bool>(PropType.AllowDragging); }
            set { SetPropertyValue(PropType.AllowDragging, value); }
        }

        public bool AllowDropping
        {
            get { return GetPropertyValue<bool>(PropType.AllowDropping); }
            set { SetPropertyValue(PropType.AllowDropping, value); }
        }

        public bool XmlOutput
        {
            get { return GetPropertyValue<bool>(PropType.XmlOutput); }
            set { SetPropertyValue(PropType.XmlOutput, value); }
        }

        /// <summary>
        /// IsCached and the Cache property further down use two different keys, PropType.IsCached
        /// and PropType.Cache. Writing one leaves the other as it was.
        /// </summary>
        public bool IsCached
        {
            get { return GetPropertyValue<bool>(PropType.IsCached); }
            set { SetPropertyValue(PropType.IsCached, value); }
        }

        public MgModel CellModel
        {
            get { return GetPropertyValue<MgModel>(PropType.CellModel); }
            set { SetPropertyValue(PropType.CellModel, value); }
        }

        public ListboxSelectionMode SelectionMode
        {
            get { return GetPropertyValue<ListboxSelectionMode>(PropType.SelectionMode); }
            set { SetPropertyValue(PropType.SelectionMode, value); }
        }

        /// <summary>
        /// Held as a signed 64-bit long. The setter accepts any value from long.MinValue to
        /// long.MaxValue, because no packing or range check runs here.
        /// </summary>
        public long LineDividerColor
        {
            get { return GetPropertyValue<long>(PropType.LineDividerColor); }
            set { SetPropertyValue(PropType.LineDividerColor, value); }
        }

        public long ParkedCollapsedImageidx
        {
            get { return GetPropertyValue<long>(PropType.ParkedCollapsedImageidx); }
            set { SetPropertyValue(PropType.ParkedCollapsedImageidx, value); }
        }

        /// <summary>
        /// Stored as a plain string through the same store as every other setting here. This
        /// accessor applies no masking or encoding.
        /// </summary>
        public string ComLicenseKey
        {
            get { return GetPropertyValue<string>(PropType.ComLicenseKey); }
            set { SetPropertyValue(PropType.ComLicenseKey, value); }
        }

        public string XsdOrgType
        {
            get { return GetPropertyValue<string>(PropType.XsdOrgType); }
            set { SetPropertyValue(PropType.XsdOrgType, value); }
        }

        /// <summary>
        /// A long, so a negative number such as -1 is stored as given. This accessor does not
        /// reinterpret or reject it.
        /// </summary>
        public long XsdMaxoccurs
        {
            get { return GetPropertyValue<long>(PropType.XsdMaxoccurs); }
            set { SetPropertyValue(PropType.XsdMaxoccurs, value); }
        }

        public bool XsdOptional
        {
            get { return GetPropertyValue<bool>(PropType.XsdOptional); }
            set { SetPropertyValue(PropType.XsdOptional, value); }
        }

        public string Empty0
        {
            get { return GetPropertyValue<string>(PropType.Empty0); }
            set { SetPropertyValue(PropType.Empty0, value); }
        }

        public bool XsdIsAttribute
        {
            get { return GetPropertyValue<bool>(PropType.XsdIsAttribute); }
            set { SetPropertyValue(PropType.XsdIsAttribute, value); }
        }

        public string XsdName
        {
            get { return GetPropertyValue<string>(PropType.XsdName); }
            set { SetPropertyValue(PropType.XsdName, value); }
        }

        public ushort Empty1
        {
            get { return GetPropertyValue<ushort>(PropType.Empty1); }
            set { SetPropertyValue(PropType.Empty1, value); }
        }

        /// <summary>
        /// A ushort limits values to 0 through 65535. A caller holding an int must cast, and an
        /// unchecked cast of 70000 wraps to 4464, because 70000 minus 65536 is 4464.
        /// </summary>
        public ushort XsdFirstFld
        {
            get { return GetPropertyValue<ushort>(PropType.XsdFirstFld); }
            set { SetPropertyValue(PropType.XsdFirstFld, value); }
        }

        /// <summary>
        /// Stored under its own key, separately from XsdFirstFld, so setting one never changes the
        /// other. Any consistency between the two values is kept by callers, not here.
        /// </summary>
        public ushort XsdFldCount
        {
            get { return GetPropertyValue<ushort>(PropType.XsdFldCount); }
            set { SetPropertyValue(PropType.XsdFldCount, value); }
        }

        /// <summary>
        /// The same ushort range applies here: 65535 is the largest storable value, and an
        /// unchecked increment past it wraps to 0.
        /// </summary>
        public ushort XsdRecursive
        {
            get { return GetPropertyValue<ushort>(PropType.XsdRecursive); }
            set { SetPropertyValue(PropType.XsdRecursive, value); }
        }

        public bool XsdCompound
        {
            get { return GetPropertyValue<bool>(PropType.XsdCompound); }
            set { SetPropertyValue(PropType.XsdCompound, value); }
        }

        public string DisplayList
        {
            get { return GetPropertyValue<string>(PropType.DisplayList); }
            set { SetPropertyValue(PropType.DisplayList, value); }
        }

        public string ComRemoteHost
        {
            get { return GetPropertyValue<string>(PropType.ComRemoteHost); }
            set { SetPropertyValue(PropType.ComRemoteHost, value); }
        }

        /// <summary>
        /// Holds a single char like LineWidthTemp, under its own key PropType.Dummy.
        /// </summary>
        public char Dummy
        {
            get { return GetPropertyValue<char>(PropType.Dummy); }
            set { SetPropertyValue(PropType.Dummy, value); }
        }

        public SplitWindowType SplitWindow
        {
            get { return GetPropertyValue<SplitWindowType>(PropType.SplitWindow); }
            set { SetPropertyValue(PropType.SplitWindow, value); }
        }

        /// <summary>
        /// The property name matches its type name. Inside the accessor,
        /// GetPropertyValue&lt;SplitPrimaryDisplay&gt; resolves to the type, following C#'s rule
        /// for a member named like its type. AutoFit, WindowType, StartupMode, LogicLevel and
        /// Access below rely on the same rule.
        /// </summary>
        public SplitPrimaryDisplay SplitPrimaryDisplay
        {
            get { return GetPropertyValue<SplitPrimaryDisplay>(PropType.SplitPrimaryDisplay); }
            set { SetPropertyValue(PropType.SplitPrimaryDisplay, value); }
        }

        /// <summary>
        /// Despite the name, the type is long and nothing here clamps it. Values such as 150 or -20
        /// are stored exactly as given.
        /// </summary>
        public long SplitOffsetPercent
        {
            get { return GetPropertyValue<long>(PropType.SplitOffsetPercent); }
            set { SetPropertyValue(PropType.SplitOffsetPercent, value); }
        }

        /// <summary>
        /// Another long held under its own key. Its relation to SplitOffsetPercent is not enforced
        /// by these accessors.
        /// </summary>
        public long SplitPlacement
        {
            get { return GetPropertyValue<long>(PropType.SplitPlacement); }
            set { SetPropertyValue(PropType.SplitPlacement, value); }
        }

        public bool SplitWindowChild
        {
            get { return GetPropertyValue<bool>(PropType.SplitWindowChild); }
            set { SetPropertyValue(PropType.SplitWindowChild, value); }
        }

        public string FormName
        {
            get { return GetPropertyValue<string>(PropType.FormName); }
            set { SetPropertyValue(PropType.FormName, value); }
        }

        public bool AutoRefresh
        {
            get { return GetPropertyValue<bool>(PropType.AutoRefresh); }
            set { SetPropertyValue(PropType.AutoRefresh, value); }
        }

        /// <summary>
        /// AutoFit appears both as the property name and as the type argument. Within the get and
        /// set, the generic argument refers to the AutoFit type, not to this property.
        /// </summary>
        public AutoFit AutoFit
        {
            get { return GetPropertyValue<AutoFit>(PropType.AutoFit); }
            set { SetPropertyValue(PropType.AutoFit, value); }
        }

        public long TabOrder
        {
            get { return GetPropertyValue<long>(PropType.TabOrder); }
            set { SetPropertyValue(PropType.TabOrder, value); }
        }

        public bool AllowParking
        {
            get { return GetPropertyValue<bool>(PropType.AllowParking); }
            set { SetPropertyValue(PropType.AllowParking, value); }
        }

        /// <summary>
        /// A bool under PropType.NotUse, read and written like every other bool here.
        /// </summary>
        public bool NotUse
        {
            get { return GetPropertyValue<bool>(PropType.NotUse); }
            set { SetPropertyValue(PropType.NotUse, value); }
        }

        public AllowedDirectionType AllowedDirection
        {
            get { return GetPropertyValue<AllowedDirectionType>(PropType.AllowedDirection); }
            set { SetPropertyValue(PropType.AllowedDirection, value); }
        }

        public TabbingOrderType TabbingOrder
        {
            get { return GetPropertyValue<TabbingOrderType>(PropType.TabbingOrder); }
            set { SetPropertyValue(PropType.TabbingOrder, value); }
        }

        /// <summary>
        /// The first of several ReferencedKey settings, alongside ReturnValue, Form, ReturnCode,
        /// ReasonCode, MessageId, ComObject, ErrorDesc, Io and XmlSrcVariable. Each uses its own
        /// key, so assigning one never fills another.
        /// </summary>
        public ReferencedKey Variable
        {
            get { return GetPropertyValue<ReferencedKey>(PropType.Variable); }
            set { SetPropertyValue(PropType.Variable, value); }
        }

        /// <summary>
        /// A long stored as given. Negative values and zero pass through this setter unchanged.
        /// </summary>
        public long UpdateWith
        {
            get { return GetPropertyValue<long>(PropType.UpdateWith); }
            set { SetPropertyValue(PropType.UpdateWith, value); }
        }

        public bool Incremental
        {
            get { return GetPropertyValue<bool>(PropType.Incremental); }
            set { SetPropertyValue(PropType.Incremental, value); }
        }

        /// <summary>
        /// Incremental and ForceUpdate are separate bool keys. This file applies no rule linking
        /// them, so both may be true at once.
        /// </summary>
        public bool ForceUpdate
        {
            get { return GetPropertyValue<bool>(PropType.ForceUpdate); }
            set { SetPropertyValue(PropType.ForceUpdate, value); }
        }

        public bool Condition
        {
            get { return GetPropertyValue<bool>(PropType.Condition); }
            set { SetPropertyValue(PropType.Condition, value); }
        }

        /// <summary>
        /// Like every string here, stored verbatim. No path normalisation or file check happens in
        /// this accessor.
        /// </summary>
        public string CabinetFilename
        {
            get { return GetPropertyValue<string>(PropType.CabinetFilename); }
            set { SetPropertyValue(PropType.CabinetFilename, value); }
        }

        public string Service
        {
            get { return GetPropertyValue<string>(PropType.Service); }
            set { SetPropertyValue(PropType.Service, value); }
        }

        public string ProgName
        {
            get { return GetPropertyValue<string>(PropType.ProgName); }
            set { SetPropertyValue(PropType.ProgName, value); }
        }

        public ReferencedKey ReturnValue
        {
            get { return GetPropertyValue<ReferencedKey>(PropType.ReturnValue); }
            set { SetPropertyValue(PropType.ReturnValue, value); }
        }

        public ReferencedKey Form
        {
            get { return GetPropertyValue<ReferencedKey>(PropType.Form); }
            set { SetPropertyValue(PropType.Form, value); }
        }

        /// <summary>
        /// Lock, SyncData and Wait are three independent bool keys, each read back exactly as last
        /// set.
        /// </summary>
        public bool Lock
        {
            get { return GetPropertyValue<bool>(PropType.Lock); }
            set { SetPropertyValue(PropType.Lock, value); }
        }

        public bool SyncData
        {
            get { return GetPropertyValue<bool>(PropType.SyncData); }
            set { SetPropertyValue(PropType.SyncData, value); }
        }

        public bool Wait
        {
            get { return GetPropertyValue<bool>(PropType.Wait); }
            set { SetPropertyValue(PropType.Wait, value); }
        }

        public string DestinationFrame
        {
            get { return GetPropertyValue<string>(PropType.DestinationFrame); }
            set { SetPropertyValue(PropType.DestinationFrame, value); }
        }

        public string ResultFile
        {
            get { return GetPropertyValue<string>(PropType.ResultFile); }
            set { SetPropertyValue(PropType.ResultFile, value); }
        }

        /// <summary>
        /// ReturnCode and ReasonCode sit under distinct PropType keys. A caller setting both makes
        /// two separate SetPropertyValue calls.
        /// </summary>
        public ReferencedKey ReturnCode
        {
            get { return GetPropertyValue<ReferencedKey>(PropType.ReturnCode); }
            set { SetPropertyValue(PropType.ReturnCode, value); }
        }

        public ReferencedKey ReasonCode
        {
            get { return GetPropertyValue<ReferencedKey>(PropType.ReasonCode); }
            set { SetPropertyValue(PropType.ReasonCode, value); }
        }

        public ReferencedKey MessageId
        {
            get { return GetPropertyValue<ReferencedKey>(PropType.MessageId); }
            set { SetPropertyValue(PropType.MessageId, value); }
        }

        public string Udp
        {
            get { return GetPropertyValue<string>(PropType.Udp); }
            set { SetPropertyValue(PropType.Udp, value); }
        }

        public ReferencedKey ComObject
        {
            get { return GetPropertyValue<ReferencedKey>(PropType.ComObject); }
            set { SetPropertyValue(PropType.ComObject, value); }
        }

        /// <summary>
        /// A ulong accepts 0 through 18446744073709551615. A negative long needs an explicit cast,
        /// and an unchecked (ulong)(-1L) stores 18446744073709551615.
        /// </summary>
        public ulong ComOption
        {
            get { return GetPropertyValue<ulong>(PropType.ComOption); }
            set { SetPropertyValue(PropType.ComOption, value); }
        }

        public string ComElement
        {
            get { return GetPropertyValue<string>(PropType.ComElement); }
            set { SetPropertyValue(PropType.ComElement, value); }
        }

        /// <summary>
        /// Reads and writes PropType.SoapActionUnused as a string, exactly like ComElement above
        /// it.
        /// </summary>
        public string SoapActionUnused
        {
            get { return GetPropertyValue<string>(PropType.SoapActionUnused); }
            set { SetPropertyValue(PropType.SoapActionUnused, value); }
        }

        public ulong WebServiceStyleUnused
        {
            get { return GetPropertyValue<ulong>(PropType.WebServiceStyleUnused); }
            set { SetPropertyValue(PropType.WebServiceStyleUnused, value); }
        }

        public string WebServiceOperation
        {
            get { return GetPropertyValue<string>(PropType.WebServiceOperation); }
            set { SetPropertyValue(PropType.WebServiceOperation, value); }
        }

        public string WebServiceNamespaceUnused
        {
            get { return GetPropertyValue<string>(PropType.WebServiceNamespaceUnused); }
            set { SetPropertyValue(PropType.WebServiceNamespaceUnused, value); }
        }

        /// <summary>
        /// Stored as one string, with no quoting, splitting or escaping applied by this accessor.
        /// </summary>
        public string OsCommand
        {
            get { return GetPropertyValue<string>(PropType.OsCommand); }
            set { SetPropertyValue(PropType.OsCommand, value); }
        }

        /// <summary>
        /// Convention and Show below are also ulong. As with ComOption, negative inputs only get in
        /// through an explicit cast, which wraps them to large unsigned values.
        /// </summary>
        public ulong Convention
        {
            get { return GetPropertyValue<ulong>(PropType.Convention); }
            set { SetPropertyValue(PropType.Convention, value); }
        }

        public ulong Show
        {
            get { return GetPropertyValue<ulong>(PropType.Show); }
            set { SetPropertyValue(PropType.Show, value); }
        }

        public ReferencedKey ErrorDesc
        {
            get { return GetPropertyValue<ReferencedKey>(PropType.ErrorDesc); }
            set { SetPropertyValue(PropType.ErrorDesc, value); }
        }

        /// <summary>
        /// The property is named Display but typed VerifyDisplay. It is a different key from
        /// DisplayList, DisplayToolbar and DisplayStatusBar.
        /// </summary>
        public VerifyDisplay Display
        {
            get { return GetPropertyValue<VerifyDisplay>(PropType.Display); }
            set { SetPropertyValue(PropType.Display, value); }
        }

        public ReferencedKey Io
        {
            get { return GetPropertyValue<ReferencedKey>(PropType.Io); }
            set { SetPropertyValue(PropType.Io, value); }
        }

        /// <summary>
        /// Delimiter and Page below each use their own form-related type as the type argument, so
        /// their getters ask the store for FormDelimiter and FormPage respectively.
        /// </summary>
        public FormDelimiter Delimiter
        {
            get { return GetPropertyValue<FormDelimiter>(PropType.Delimiter); }
            set { SetPropertyValue(PropType.Delimiter, value); }
        }

        public FormPage Page
        {
            get { return GetPropertyValue<FormPage>(PropType.Page); }
            set { SetPropertyValue(PropType.Page, value); }
        }

        /// <summary>
        /// A long with no range check. Both 0 and negative priorities are stored as given.
        /// </summary>
        public long Priority
        {
            get { return GetPropertyValue<long>(PropType.Priority); }
            set { SetPropertyValue(PropType.Priority, value); }
        }

        public bool HotTrack
        {
            get { return GetPropertyValue<bool>(PropType.HotTrack); }
            set { SetPropertyValue(PropType.HotTrack, value); }
        }

        /// <summary>
        /// TabControlTabsWidth names both the property and its type. The generic argument resolves
        /// to the type, so the getter asks for a TabControlTabsWidth value.
        /// </summary>
        public TabControlTabsWidth TabControlTabsWidth
        {
            get { return GetPropertyValue<TabControlTabsWidth>(PropType.TabControlTabsWidth); }
            set { SetPropertyValue(PropType.TabControlTabsWidth, value); }
        }

        /// <summary>
        /// Kept as a single string. Any splitting into individual indexes happens outside these
        /// accessors.
        /// </summary>
        public string ImageListIndexes
        {
            get { return GetPropertyValue<string>(PropType.ImageListIndexes); }
            set { SetPropertyValue(PropType.ImageListIndexes, value); }
        }

        /// <summary>
        /// Typed as object, like ComValue further down. The two read separate keys, so one holds no
        /// copy of the other.
        /// </summary>
        public object ComReturnValue
        {
            get { return GetPropertyValue<object>(PropType.ComReturnValue); }
            set { SetPropertyValue(PropType.ComReturnValue, value); }
        }

        public WindowType WindowType
        {
            get { return GetPropertyValue<WindowType>(PropType.WindowType); }
            set { SetPropertyValue(PropType.WindowType, value); }
        }

        /// <summary>
        /// PulldownMenuOld and ContextMenuOld1 are plain long settings read and written under their
        /// own keys, like any other here.
        /// </summary>
        public long PulldownMenuOld
        {
            get { return GetPropertyValue<long>(PropType.PulldownMenuOld); }
            set { SetPropertyValue(PropType.PulldownMenuOld, value); }
        }

        public bool DisplayToolbar
        {
            get { return GetPropertyValue<bool>(PropType.DisplayToolbar); }
            set { SetPropertyValue(PropType.DisplayToolbar, value); }
        }

        public bool DisplayStatusBar
        {
            get { return GetPropertyValue<bool>(PropType.DisplayStatusBar); }
            set { SetPropertyValue(PropType.DisplayStatusBar, value); }
        }

        public StartupMode StartupMode
        {
            get { return GetPropertyValue<StartupMode>(PropType.StartupMode); }
            set { SetPropertyValue(PropType.StartupMode, value); }
        }

        /// <summary>
        /// Evaluate is a long, while EvaluateLink below is an LnkEval_Cond under a different key.
        /// Setting one leaves the other unchanged.
        /// </summary>
        public long Evaluate
        {
            get { return GetPropertyValue<long>(PropType.Evaluate); }
            set { SetPropertyValue(PropType.Evaluate, value); }
        }

        public string LogicUnit
        {
            get { return GetPropertyValue<string>(PropType.LogicUnit); }
            set { SetPropertyValue(PropType.LogicUnit, value); }
        }

        public LogicLevel LogicLevel
        {
            get { return GetPropertyValue<LogicLevel>(PropType.LogicLevel); }
            set { SetPropertyValue(PropType.LogicLevel, value); }
        }

        public string ControlName
        {
            get { return GetPropertyValue<string>(PropType.ControlName); }
            set { SetPropertyValue(PropType.ControlName, value); }
        }

        /// <summary>
        /// BrkScope is the type argument here, under PropType.Scope. Propagate, just after, is a
        /// separate bool key.
        /// </summary>
        public BrkScope Scope
        {
            get { return GetPropertyValue<BrkScope>(PropType.Scope); }
            set { SetPropertyValue(PropType.Scope, value); }
        }

        public bool Propagate
        {
            get { return GetPropertyValue<bool>(PropType.Propagate); }
            set { SetPropertyValue(PropType.Propagate, value); }
        }

        public object ComValue
        {
            get { return GetPropertyValue<object>(PropType.ComValue); }
            set { SetPropertyValue(PropType.ComValue, value); }
        }

        /// <summary>
        /// A long returned as stored. This accessor gives zero and negative values no special
        /// meaning.
        /// </summary>
        public long Returns
        {
            get { return GetPropertyValue<long>(PropType.Returns); }
            set { SetPropertyValue(PropType.Returns, value); }
        }

        public string InputXsdUnused
        {
            get { return GetPropertyValue<string>(PropType.InputXsdUnused); }
            set { SetPropertyValue(PropType.InputXsdUnused, value); }
        }

        public string OutputXsdUnused
        {
            get { return GetPropertyValue<string>(PropType.OutputXsdUnused); }
            set { SetPropertyValue(PropType.OutputXsdUnused, value); }
        }

        public string XsdAlias
        {
            get { return GetPropertyValue<string>(PropType.XsdAlias); }
            set { SetPropertyValue(PropType.XsdAlias, value); }
        }

        public long ContextMenuOld1
        {
            get { return GetPropertyValue<long>(PropType.ContextMenuOld1); }
            set { SetPropertyValue(PropType.ContextMenuOld1, value); }
        }

        /// <summary>
        /// The getter asks the store for a ComplexIsn. Any value assigned through SetPropertyValue
        /// under PropType.DataSrcNum elsewhere in the partial class needs that same type.
        /// </summary>
        public ComplexIsn DataSrcNum
        {
            get { return GetPropertyValue<ComplexIsn>(PropType.DataSrcNum); }
            set { SetPropertyValue(PropType.DataSrcNum, value); }
        }

        public string DataSrcDesc
        {
            get { return GetPropertyValue<string>(PropType.DataSrcDesc); }
            set { SetPropertyValue(PropType.DataSrcDesc, value); }
        }

        /// <summary>
        /// Typed LDir, under PropType.Direction. This is distinct from AllowedDirection, which uses
        /// AllowedDirectionType and its own key.
        /// </summary>
        public LDir Direction
        {
            get { return GetPropertyValue<LDir>(PropType.Direction); }
            set { SetPropertyValue(PropType.Direction, value); }
        }

        public LnkEval_Cond EvaluateLink
        {
            get { return GetPropertyValue<LnkEval_Cond>(PropType.EvaluateLink); }
            set { SetPropertyValue(PropType.EvaluateLink, value); }
        }

        public Access Access
        {
            get { return GetPropertyValue<Access>(PropType.Access); }
            set { SetPropertyValue(PropType.Access, value); }
        }

        public ReferencedKey XmlSrcVariable
        {
            get { return GetPropertyValue<ReferencedKey>(PropType.XmlSrcVariable); }
            set { SetPropertyValue(PropType.XmlSrcVariable, value); }
        }

        /// <summary>
        /// ShareMode and OpenMode are set independently. These accessors check no combination of
        /// DbShare and DbOpen values.
        /// </summary>
        public DbShare ShareMode
        {
            get { return GetPropertyValue<DbShare>(PropType.ShareMode); }
            set { SetPropertyValue(PropType.ShareMode, value); }
        }

        public DbOpen OpenMode
        {
            get { return GetPropertyValue<DbOpen>(PropType.OpenMode); }
            set { SetPropertyValue(PropType.OpenMode, value); }
        }

        public bool Cache
        {
            get { return GetPropertyValue<bool>(PropType.Cache); }
            set { SetPropertyValue(PropType.Cache, value); }
        }

        /// <summary>
        /// A DbDelUpdMode stored under PropType.IdentifyModifiedRow. The property name and the key
        /// match, even though the type name differs.
        /// </summary>
        public DbDelUpdMode IdentifyModifiedRow
        {
            get { return GetPropertyValue<DbDelUpdMode>(PropType.IdentifyModifiedRow); }
            set { SetPropertyValue(PropType.IdentifyModifiedRow, value); }
        }

        /// <summary>
        /// FldNum and FldDesc are separate keys, so a number and its description can be changed one
        /// without the other.
        /// </summary>
        public long FldNum
        {
            get { return GetPropertyValue<long>(PropType.FldNum); }
            set { SetPropertyValue(PropType.FldNum, value); }
        }

        public string FldDesc
        {
            get { return GetPropertyValue<string>(PropType.FldDesc); }
            set { SetPropertyValue(PropType.FldDesc, value); }
        }

        /// <summary>
        /// Stored apart from LocateTo under its own key. Nothing here checks that LocateFrom is no
        /// greater than LocateTo, so From 9 with To 3 is kept exactly as set.
        /// </summary>
        public long LocateFrom
        {
            get { return GetPropertyValue<long>(PropType.LocateFrom); }
            set { SetPropertyValue(PropType.LocateFrom, value); }
        }

        /// <summary>
        /// A long under PropType.LocateTo, read back exactly as last written through this setter or
        /// through SetPropertyValue with the same key.
        /// </summary>
        public long LocateTo
        {
            get { return GetPropertyValue<long>(PropType.LocateTo); }
            set { SetPropertyValue(PropType.LocateTo, value); }
        }

        #endregion
    }
}
