namespace TorriMex.Studio.Property
{
  using System.ComponentModel;
  using TorriMex.Studio.Properties;
  using com.torrimex.util;

  /// <summary>
  /// Values run on from Edit = 1, so None is 16 and IFrame is 19. Opaque = 20 is the value it would
  /// get anyway; inserting a member before it breaks that match.
  /// </summary>
  [TypeConverter(typeof(LocalizationEnumConverter))]
  public enum ControlType {Edit = 1, Push, Choice, Check, Image, Slider, Static, Table, Ole,
    Line, Html, Jave, Rich, ActiveX, Column, None, SubForm, Tree, IFrame, Opaque = 20, Group, Browser, DotNet };

  /// <summary>
  /// Numbering starts at 1, so WindowList is 7 and 0 is no named entry.
  /// </summary>
  public enum MenuEntryType {Menu=1, Program, Event, OS, Line, Appl, WindowList};
  public enum MagicObjects {None, Model, File, Program, Help, Right, Event, Func, Menu, Field, Key, Component, Form}

  /// <summary>
  /// Implicit numbering runs from TypeNone = 0 to CtrlGui0Subform = 84, then TaskruleRemark = 85 to
  /// CtrlRichClientListbox = 102.
  /// </summary>
  public enum ModelType
  {
    TypeNone = 0,
    HelpInternal,
    HelpUrl,
    HelpPrompt,
    HelpWindows,
    HelpTooltip,
    FormGui0,
    FormGui1,
    FormText,
    FormHtml,
    FormBrowser,
    FormFrameset,
    FormMerge,
    WebonlineResponse,
    CtrlGui0Radio,
    CtrlGui0Static,
    CtrlGui0Table,
    CtrlGui0Column,
    CtrlGui0Edit,
    CtrlGui0Tab,
    CtrlGui0Image,
    CtrlGui0Listbox,
    CtrlGui0Line,
    CtrlGui0Ole2,
    CtrlGui0PushButton,
    CtrlGui0Combobox,
    CtrlGui0Slider,
    CtrlGui0Checkbox,
    CtrlGui0RichEdit,
    CtrlGui1Static,
    CtrlGui1Table,
    CtrlGui1Column,
    CtrlGui1Edit,
    CtrlGui1Image,
    CtrlGui1Line,
    CtrlGui1RichEdit,
    CtrlTextStatic,
    CtrlTextEdit,
    CtrlTextLine,
    CtrlHtmlRadio,
    CtrlHtmlLine,
    CtrlHtmlTable,
    CtrlHtmlColumn,
    CtrlHtmlEdit,
    CtrlHtmlCheckbox,
    CtrlHtmlImage,
    CtrlHtmlJava,
    CtrlHtmlStatic,
    CtrlHtmlListbox,
    CtrlHtmlHotspot,
    CtrlHtmlActivex,
    CtrlHtmlCombobox,
    CtrlHtmlHtml,
    CtrlHtmlRichEdit,
    CtrlHtmlPushButton,
    CtrlHtmlStaticTable,
    CtrlHtmlStaticRow,
    CtrlHtmlStaticCell,
    CtrlHtmlSound,
    CtrlFramesetFrame,
    CtrlBrowserRadio,
    CtrlBrowserTable,
    CtrlBrowserEdit,
    CtrlBrowserCheckbox,
    CtrlBrowserImage,
    CtrlBrowserListbox,
    CtrlBrowserCombobox,
    CtrlBrowserPushButton,
    CtrlBrowserSubform,
    CtrlBrowserText,
    FldTypeAlpha,
    FldTypeNumeric,
    FldTypeMemo,
    FldTypeLogical,
    FldTypeDate,
    FldTypeTime,
    FldTypeBlob,
    Field,
    CtrlBrowserHyperText,
    CtrlGui0Tree,
    CtrlBrowserIframe,
    CtrlBrowserOpaque,
    CtrlGui0Activex,
    DbhMetaTree,
    CtrlGui0Subform,

    TaskruleRemark,
    TaskruleUpdate,
    TaskruleBlock,
    TaskruleVerify,
    TaskruleForm,
    TaskruleEvaluate,
    TaskruleRaiseEvent,
    TaskruleCallProg,
    TaskruleCallExt,
    TaskruleLogicUnit,
    
    DataSource,
    CtrlNone,
    
    FormRichClient,
    CtrlRichClientEdit,
    CtrlRichClientLabel,
    CtrlRichClientPushButton,
    CtrlRichClientCombobox,
    CtrlRichClientListbox,
    /// <summary>
    /// The explicit 103 equals the implicit value here. If a member is added or removed above, the
    /// members before this one shift and those after it do not, so two members can end up with the
    /// same value.
    /// </summary>
    CtrlRichClientRadio = 103,
    CtrlRichClientImage,
    CtrlRichClientCheckbox,
    CtrlRichClientGroup,
    CtrlRichClientTab,
    CtrlRichClientTable,
    CtrlRichClientColumn,

    CtrlRichClientSubform,
    CtrlRichClientBrowser,
    CtrlRichClientTree,
// ReSharper disable InconsistentNaming
    FormRcFrameset,
// ReSharper restore InconsistentNaming
    CtrlRcFrame,
    CtrlRichClientContainer,
    CtrlRichClientRichEdit,
    CtrlRichClientRichText,
    CtrlRichClientLine,
    CtrlRichClientDotnet,
    Generic,
    FormRichClientMdiFrame,
    LinkSource,

    CtrlGui0Dotnet,
    UnipaasComponentProperties,
    DotnetComponentProperties,

    IoDevicesGraphicPrinter,
    IoDevicesPrinter,
    IoDevicesConsole,
    IoDevicesFile,
    IoDevicesRequester,
    IoDevicesXmlDirectAccess,
    IoDevicesVariable,

    FormGuiDisplayMdiFrame,

    FormGui0Frameset,
    CtrlGui0Frame,

    DatasourceSql,
    DatasourceMemoryisam,
    DatasourceXml,
    DatasourceKey,
    TaskProperties,
    DatasourceForeignkey,
    CtrlGui0Browser,

    /// <summary>
    /// Members after CtrlRichClientRadio continue from 103, so every later value moves if one is
    /// inserted in the middle.
    /// </summary>
    FormWebClient,
    CtrlWebClientLine,
    CtrlWebClientBrowserUnused,
    CtrlWebClientButton,
    CtrlWebClientCheckbox,
    CtrlWebClientCombobox,
    CtrlWebClientEdit,
    CtrlWebClientGroup,
    CtrlWebClientImage,
    CtrlWebClientLabel,
    CtrlWebClientListbox,
    CtrlWebClientRadio,
    CtrlWebClientSubform,
    CtrlWebClientTable,
    CtrlWebClientTab,
    CtrlWebClientColumn,

    /// <summary>
    /// Types that callers name and the engine does not send: they take the next values. An IO
    /// form filter of FormNotInUse accepts every form type.
    /// </summary>
    FormNotInUse,
    CtrlFuncFloatTime_PW,
    CtrlTaskChoiceLine,
    /// <summary>
    /// A list made of data properties only, with no virtual properties; no engine model has it.
    /// </summary>
    DataProperties,
    // The ends of the ranges that the range tests of PropListBaseExtention use: each names the
    // first or last member of its run above and adds no value of its own.
    HelpFirst = HelpInternal,
    HelpLast = HelpTooltip,
    FormFirst = FormGui0,
    FormLast = FormMerge,
    CtrlFirst = CtrlGui0Radio,
    CtrlLast = CtrlBrowserText,
    CtrlMarkupFirst = CtrlBrowserIframe,
    CtrlMarkupLast = CtrlBrowserOpaque,
    CtrlRichFirst = CtrlRichClientEdit,
    CtrlRichLast = CtrlRichClientDotnet,
    CtrlWebClientFirst = CtrlWebClientLine,
    CtrlWebClientLast = CtrlWebClientColumn
  };
// ReSharper restore InconsistentNaming

  public enum DataTypes
  {
    /// <summary>
    /// None is 0, the default of an uninitialised DataTypes.
    /// </summary>
    None,
    Model,
    ListValue,
    ObjectIsn,
    Sshort,
    Ushort,
    Slong,
    Ulong,
    Schar,
    Uchar,
    ZString,
    LenString,
    Boolean,
    Action,
    Classid,
    HyperData,
    Cookie,
    MergeData,
    MergeEvents,
    MgVar,
    ArgList,
    NumType,
    Placement,
    PublicObject,
    Value,
    Proplist,
    PosLen,
    FldPhysical,
    Trigger,
    Buffer,
    Typelib,
    ClassidEx,
    UnicodeStr,
    TaskElementReference,
    TaskElementShortReference,
    CustomProperties,
    CustomValidators,
  }

  public enum DefObj
  {
    /// <summary>
    /// Starting at 1000 makes FieldAlpha 1001 through FieldUnicode 1008.
    /// </summary>
    None = 1000,
    FieldAlpha,
    FieldNumeric,
    FieldMemo,
    FieldLogical,
    FieldDate,
    FieldTime,
    FieldBlob,
    FieldUnicode,
  }

  public delegate IPropertiesDictionary GetDictionaryForKeyDelegate(object key);

  /// <summary>
  /// Keys are plain objects, so lookups use each key's own Equals and GetHashCode.
  /// </summary>
  public interface IPropertiesDictionary 
  {
    bool ContainsKey(object key);
    void Add(object key, PropertyBase property);
    bool TryGetValue(object key, out PropertyBase value);
    /// <summary>
    /// UpdateValue and Remove report success through their bool result.
    /// </summary>
    bool UpdateValue(object key, PropertyBase val);
    bool Remove(object key);

    /// <summary>
    /// SupportsProperty and GetPropertyFactory let a caller ask whether a key is allowed and how to
    /// build its property before anything is added.
    /// </summary>
    bool SupportsProperty( object key );
    IPropertyFactory GetPropertyFactory( object key );
  }

  public interface IPropertyFactory
  {
    /// <summary>
    /// The owner is passed in so the created property knows which property list it belongs to.
    /// </summary>
    PropertyBase CreateProperty( object type, PropListBase owner );
    /// <summary>
    /// When creating properties it is fruitful to be able to break into the OUTPUT window at points where errors 
    /// appear due to the type or owner of the property being illegal to our understanding,
    /// in the current version, or due to an outdated build could be wrong )
    /// </summary>
    bool ShouldBreakOnCreation( PropType propType, PropListBase owner );
  }

  public interface IRefreshable
  {
    event RefreshDelegate Refresh;
  }
}
