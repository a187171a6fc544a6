/*
 * Exposes a long series of typed properties on MagicPropListBase, each tied to the PropType key of
 * the same name. Every getter calls GetPropertyValue with that key and the property's own type as
 * the type argument. Every setter passes the key and the incoming value to SetPropertyValue.
 * Storage, defaults and any checking therefore happen in those two methods, not here, because no
 * property keeps a backing field. Each key is used by exactly one property in this file, with the
 * same type on get and set.
 */
using System;
using com.torrimex.util;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property
{
    public abstract partial class MagicPropListBase : PropListBase
    {
        /// <summary>
        /// Typed as a 64-bit long, so the getter asks GetPropertyValue for long under
        /// PropType.Init. A caller that needs an int must narrow the result itself, and a stored
        /// value such as 3000000000 would not survive that narrowing unchanged.
        /// </summary>
        public long Init
        {
            get => GetPropertyValue<long>(PropType.Init);
            set => SetPropertyValue(PropType.Init, value);
        }
        /// <summary>
        /// Like every bool flag in this class, the getter returns whatever GetPropertyValue yields
        /// for bool under this key. The accessor supplies no default of its own, so what an unset
        /// key reads as is decided entirely by that method.
        /// </summary>
        public bool ThreeStates
        {
            get => GetPropertyValue<bool>(PropType.ThreeStates);
            set => SetPropertyValue(PropType.ThreeStates, value);
        }
        /// <summary>
        /// The property shares its name with its enum type. C# resolves such a member access to
        /// either the type or the property as the context needs, so CheckboxMainStyle.SomeMember
        /// inside this class can still name an enum value.
        /// </summary>
        public CheckboxMainStyle CheckboxMainStyle
        {
            get => GetPropertyValue<CheckboxMainStyle>(PropType.CheckboxMainStyle);
            set => SetPropertyValue(PropType.CheckboxMainStyle, value);
        }
        public bool AutoWide
        {
            get => GetPropertyValue<bool>(PropType.AutoWide);
            set => SetPropertyValue(PropType.AutoWide, value);
        }
        public bool NoMarking
        {
            get => GetPropertyValue<bool>(PropType.NoMarking);
            set => SetPropertyValue(PropType.NoMarking, value);
        }
        /// <summary>
        /// Despite reading like a name, the value is a long and not text, so a string cannot be
        /// assigned here. The setter hands the number unchanged to SetPropertyValue.
        /// </summary>
        public long DataSourceName
        {
            get => GetPropertyValue<long>(PropType.DataSourceName);
            set => SetPropertyValue(PropType.DataSourceName, value);
        }
        /// <summary>
        /// Another property that shares its name with its enum type. Reads and writes go through
        /// PropType.RaiseAt only.
        /// </summary>
        public RaiseAt RaiseAt
        {
            get => GetPropertyValue<RaiseAt>(PropType.RaiseAt);
            set => SetPropertyValue(PropType.RaiseAt, value);
        }
        public bool DisplayMenu
        {
            get => GetPropertyValue<bool>(PropType.DisplayMenu);
            set => SetPropertyValue(PropType.DisplayMenu, value);
        }
        /// <summary>
        /// ReferencedKey is also the type of Headers and VerifyReturnValue, but each uses its own
        /// PropType key. Assigning one of these three leaves the others untouched as far as these
        /// accessors go.
        /// </summary>
        public ReferencedKey ReturnedRefName
        {
            get => GetPropertyValue<ReferencedKey>(PropType.ReturnedRefName);
            set => SetPropertyValue(PropType.ReturnedRefName, value);
        }
        /// <summary>
        /// Holds a single UTF-16 char. A caller with a one-character string must pass its first
        /// character, for example ";"[0].
        /// </summary>
        public char DelimitChar
        {
            get => GetPropertyValue<char>(PropType.DelimitChar);
            set => SetPropertyValue(PropType.DelimitChar, value);
        }
        /// <summary>
        /// The first of the Verify-prefixed settings. The rest (VerifyTitle, VerifyImage,
        /// VerifyButtons, VerifyDefaultButton, VerifyReturnValue, VerifyErrorLogAppend) are
        /// declared much further down, each under its own key.
        /// </summary>
        public VerifyMode VerifyMode
        {
            get => GetPropertyValue<VerifyMode>(PropType.VerifyMode);
            set => SetPropertyValue(PropType.VerifyMode, value);
        }
        public string FunctionName
        {
            get => GetPropertyValue<string>(PropType.FunctionName);
            set => SetPropertyValue(PropType.FunctionName, value);
        }
        /// <summary>
        /// The enum type is RbAppearance while the property and its key are both named
        /// RadioButtonAppearance. Searching for PropType.RadioButtonAppearance therefore finds this
        /// accessor, and searching for the type name does not find the key.
        /// </summary>
        public RbAppearance RadioButtonAppearance
        {
            get => GetPropertyValue<RbAppearance>(PropType.RadioButtonAppearance);
            set => SetPropertyValue(PropType.RadioButtonAppearance, value);
        }
        public EngineDirect ErrorDirective
        {
            get => GetPropertyValue<EngineDirect>(PropType.ErrorDirective);
            set => SetPropertyValue(PropType.ErrorDirective, value);
        }
        /// <summary>
        /// A bool, not message text. It only toggles a flag stored under PropType.ErrorMessage,
        /// separate from the ErrorDirective value above.
        /// </summary>
        public bool ErrorMessage
        {
            get => GetPropertyValue<bool>(PropType.ErrorMessage);
            set => SetPropertyValue(PropType.ErrorMessage, value);
        }
        /// <summary>
        /// A short ranges from -32768 to 32767. The accessor does not reject negative numbers, so a
        /// value such as -1 reaches SetPropertyValue as given.
        /// </summary>
        public short SplitPrimaryMinSize
        {
            get => GetPropertyValue<short>(PropType.SplitPrimaryMinSize);
            set => SetPropertyValue(PropType.SplitPrimaryMinSize, value);
        }
        /// <summary>
        /// Same short range and pass-through behaviour as SplitPrimaryMinSize, under a separate key
        /// with this exact spelling.
        /// </summary>
        public short SplitSecondayMinSize
        {
            get => GetPropertyValue<short>(PropType.SplitSecondayMinSize);
            set => SetPropertyValue(PropType.SplitSecondayMinSize, value);
        }
        /// <summary>
        /// The property is named FlowMode but its type is FlwMode. The sibling FlowDirection below
        /// uses a type of its own name.
        /// </summary>
        public FlwMode FlowMode
        {
            get => GetPropertyValue<FlwMode>(PropType.FlowMode);
            set => SetPropertyValue(PropType.FlowMode, value);
        }
        public FlowDirection FlowDirection
        {
            get => GetPropertyValue<FlowDirection>(PropType.FlowDirection);
            set => SetPropertyValue(PropType.FlowDirection, value);
        }
        /// <summary>
        /// A string, unlike VerifyDefaultButton, which is a ushort stored under a different key.
        /// Setting one does not change the other here.
        /// </summary>
        public string DefaultButton
        {
            get => GetPropertyValue<string>(PropType.DefaultButton);
            set => SetPropertyValue(PropType.DefaultButton, value);
        }
        public RowHighlightType RowHighlightStyle
        {
            get => GetPropertyValue<RowHighlightType>(PropType.RowHighlightStyle);
            set => SetPropertyValue(PropType.RowHighlightStyle, value);
        }
        /// <summary>
        /// Colours in this class are stored as plain long values (also AlternatingBgColor,
        /// HoveringColor, VisitedColor, GradientColor). No conversion to or from a colour structure
        /// happens in these accessors.
        /// </summary>
        public long RowHighlightColor
        {
            get => GetPropertyValue<long>(PropType.RowHighlightColor);
            set => SetPropertyValue(PropType.RowHighlightColor, value);
        }
        public BottomPositionInterval BottomPositionInterval
        {
            get => GetPropertyValue<BottomPositionInterval>(PropType.BottomPositionInterval);
            set => SetPropertyValue(PropType.BottomPositionInterval, value);
        }
        public SplitterStyle SplitStyle
        {
            get => GetPropertyValue<SplitterStyle>(PropType.SplitStyle);
            set => SetPropertyValue(PropType.SplitStyle, value);
        }
        /// <summary>
        /// The first of several independent Xsd bool flags. Each has its own key, and nothing here
        /// makes setting one update another, for example XsdCanBeInView and XsdInView.
        /// </summary>
        public bool XsdInView
        {
            get => GetPropertyValue<bool>(PropType.XsdInView);
            set => SetPropertyValue(PropType.XsdInView, value);
        }
        public bool XsdCanBeInView
        {
            get => GetPropertyValue<bool>(PropType.XsdCanBeInView);
            set => SetPropertyValue(PropType.XsdCanBeInView, value);
        }
        public bool XsdAlreadyScanned
        {
            get => GetPropertyValue<bool>(PropType.XsdAlreadyScanned);
            set => SetPropertyValue(PropType.XsdAlreadyScanned, value);
        }
        public bool XsdHasInViewSimples
        {
            get => GetPropertyValue<bool>(PropType.XsdHasInViewSimples);
            set => SetPropertyValue(PropType.XsdHasInViewSimples, value);
        }
        /// <summary>
        /// Typed as char rather than bool, so callers store and compare a character here, not true
        /// or false.
        /// </summary>
        public char XsdShouldTraverseDom
        {
            get => GetPropertyValue<char>(PropType.XsdShouldTraverseDom);
            set => SetPropertyValue(PropType.XsdShouldTraverseDom, value);
        }
        /// <summary>
        /// A short, like MinimumHeight below. Widths above 32767 cannot be represented, and the
        /// accessor passes any in-range value straight through.
        /// </summary>
        public short MinimumWidth
        {
            get => GetPropertyValue<short>(PropType.MinimumWidth);
            set => SetPropertyValue(PropType.MinimumWidth, value);
        }
        public short MinimumHeight
        {
            get => GetPropertyValue<short>(PropType.MinimumHeight);
            set => SetPropertyValue(PropType.MinimumHeight, value);
        }
        public string DestContextName
        {
            get => GetPropertyValue<string>(PropType.DestContextName);
            set => SetPropertyValue(PropType.DestContextName, value);
        }
        public bool KeepTreeView
        {
            get => GetPropertyValue<bool>(PropType.KeepTreeView);
            set => SetPropertyValue(PropType.KeepTreeView, value);
        }
        public bool ShowInWindowMenu
        {
            get => GetPropertyValue<bool>(PropType.ShowInWindowMenu);
            set => SetPropertyValue(PropType.ShowInWindowMenu, value);
        }
        public bool XsdUnderViewCompound
        {
            get => GetPropertyValue<bool>(PropType.XsdUnderViewCompound);
            set => SetPropertyValue(PropType.XsdUnderViewCompound, value);
        }
        public bool OnDockingTk
        {
            get => GetPropertyValue<bool>(PropType.OnDockingTk);
            set => SetPropertyValue(PropType.OnDockingTk, value);
        }
        public string XsdPath
        {
            get => GetPropertyValue<string>(PropType.XsdPath);
            set => SetPropertyValue(PropType.XsdPath, value);
        }
        /// <summary>
        /// An unsigned 64-bit value. Assigning a negative long needs an explicit cast, and
        /// unchecked((ulong)-1L) stores 18446744073709551615.
        /// </summary>
        public ulong UpdateStyle
        {
            get => GetPropertyValue<ulong>(PropType.UpdateStyle);
            set => SetPropertyValue(PropType.UpdateStyle, value);
        }
        public string PublicProgName
        {
            get => GetPropertyValue<string>(PropType.PublicProgName);
            set => SetPropertyValue(PropType.PublicProgName, value);
        }
        /// <summary>
        /// A property, not a method, despite its leading Set. Assigning to it calls
        /// SetPropertyValue with PropType.SetColorBy, and reading it returns a TableColorBy.
        /// </summary>
        public TableColorBy SetColorBy
        {
            get => GetPropertyValue<TableColorBy>(PropType.SetColorBy);
            set => SetPropertyValue(PropType.SetColorBy, value);
        }
        public long AlternatingBgColor
        {
            get => GetPropertyValue<long>(PropType.AlternatingBgColor);
            set => SetPropertyValue(PropType.AlternatingBgColor, value);
        }
        public bool AllowReorder
        {
            get => GetPropertyValue<bool>(PropType.AllowReorder);
            set => SetPropertyValue(PropType.AllowReorder, value);
        }
        public bool IgnoreHighlightBgColor
        {
            get => GetPropertyValue<bool>(PropType.IgnoreHighlightBgColor);
            set => SetPropertyValue(PropType.IgnoreHighlightBgColor, value);
        }
        /// <summary>
        /// ComplexIsn is also the type of PulldownMenu, ContextMenu, DisplayField, LinkField and
        /// Index. Each has its own key, so these values are held independently of one another.
        /// </summary>
        public ComplexIsn SubtaskId
        {
            get => GetPropertyValue<ComplexIsn>(PropType.SubtaskId);
            set => SetPropertyValue(PropType.SubtaskId, value);
        }
        public bool ParkOnClick
        {
            get => GetPropertyValue<bool>(PropType.ParkOnClick);
            set => SetPropertyValue(PropType.ParkOnClick, value);
        }
        public BlobContent Content
        {
            get => GetPropertyValue<BlobContent>(PropType.Content);
            set => SetPropertyValue(PropType.Content, value);
        }
        /// <summary>
        /// RangeFrom and RangeTo are stored under separate keys and are not compared here. Setting
        /// RangeFrom to 10 and RangeTo to 5 passes both values on as given.
        /// </summary>
        public long RangeFrom
        {
            get => GetPropertyValue<long>(PropType.RangeFrom);
            set => SetPropertyValue(PropType.RangeFrom, value);
        }
        public long RangeTo
        {
            get => GetPropertyValue<long>(PropType.RangeTo);
            set => SetPropertyValue(PropType.RangeTo, value);
        }
        public string UserstateId
        {
            get => GetPropertyValue<string>(PropType.UserstateId);
            set => SetPropertyValue(PropType.UserstateId, value);
        }
        /// <summary>
        /// A ushort holds 0 to 65535, so a negative or larger int needs a cast before assignment.
        /// </summary>
        public ushort XsdRecursionFld
        {
            get => GetPropertyValue<ushort>(PropType.XsdRecursionFld);
            set => SetPropertyValue(PropType.XsdRecursionFld, value);
        }
        public bool IncludeInLocateTk
        {
            get => GetPropertyValue<bool>(PropType.IncludeInLocateTk);
            set => SetPropertyValue(PropType.IncludeInLocateTk, value);
        }
        /// <summary>
        /// A string, while the similarly named SubtaskId above is a ComplexIsn under its own key.
        /// </summary>
        public string TaskId
        {
            get => GetPropertyValue<string>(PropType.TaskId);
            set => SetPropertyValue(PropType.TaskId, value);
        }
        public ComplexIsn PulldownMenu
        {
            get => GetPropertyValue<ComplexIsn>(PropType.PulldownMenu);
            set => SetPropertyValue(PropType.PulldownMenu, value);
        }
        public ComplexIsn ContextMenu
        {
            get => GetPropertyValue<ComplexIsn>(PropType.ContextMenu);
            set => SetPropertyValue(PropType.ContextMenu, value);
        }
        public ComplexIsn DisplayField
        {
            get => GetPropertyValue<ComplexIsn>(PropType.DisplayField);
            set => SetPropertyValue(PropType.DisplayField, value);
        }
        public ComplexIsn LinkField
        {
            get => GetPropertyValue<ComplexIsn>(PropType.LinkField);
            set => SetPropertyValue(PropType.LinkField, value);
        }
        /// <summary>
        /// Because using System is in effect, System.Index exists. Inside this class and its
        /// subclasses, however, the simple name Index binds to this property, so the type must be
        /// written System.Index.
        /// </summary>
        public ComplexIsn Index
        {
            get => GetPropertyValue<ComplexIsn>(PropType.Index);
            set => SetPropertyValue(PropType.Index, value);
        }
        public bool PreloadView
        {
            get => GetPropertyValue<bool>(PropType.PreloadView);
            set => SetPropertyValue(PropType.PreloadView, value);
        }
        public bool XsdSimpleContent
        {
            get => GetPropertyValue<bool>(PropType.XsdSimpleContent);
            set => SetPropertyValue(PropType.XsdSimpleContent, value);
        }
        public CtrlImageStyle WallpaperStyle
        {
            get => GetPropertyValue<CtrlImageStyle>(PropType.WallpaperStyle);
            set => SetPropertyValue(PropType.WallpaperStyle, value);
        }
        public bool PartOfDataview
        {
            get => GetPropertyValue<bool>(PropType.PartOfDataview);
            set => SetPropertyValue(PropType.PartOfDataview, value);
        }
        /// <summary>
        /// ExecuteOn and LoadImageFrom both use the ExecOn type but different keys. Changing one
        /// does not affect the other through these accessors.
        /// </summary>
        public ExecOn ExecuteOn
        {
            get => GetPropertyValue<ExecOn>(PropType.ExecuteOn);
            set => SetPropertyValue(PropType.ExecuteOn, value);
        }
        public ReferencedKey Headers
        {
            get => GetPropertyValue<ReferencedKey>(PropType.Headers);
            set => SetPropertyValue(PropType.Headers, value);
        }
        public bool Border
        {
            get => GetPropertyValue<bool>(PropType.Border);
            set => SetPropertyValue(PropType.Border, value);
        }
        /// <summary>
        /// The stored value is another MagicPropListBase object rather than a scalar, so one
        /// property list can refer to another of the same base type. ModelRichClientTbl below uses
        /// a separate key for a second such reference.
        /// </summary>
        public MagicPropListBase ModelRichClient
        {
            get => GetPropertyValue<MagicPropListBase>(PropType.ModelRichClient);
            set => SetPropertyValue(PropType.ModelRichClient, value);
        }
        public MagicPropListBase ModelRichClientTbl
        {
            get => GetPropertyValue<MagicPropListBase>(PropType.ModelRichClientTbl);
            set => SetPropertyValue(PropType.ModelRichClientTbl, value);
        }
        public MultilineHorizontalScrollBar MultilineWordwrapScroll
        {
            get => GetPropertyValue<MultilineHorizontalScrollBar>(PropType.MultilineWordwrapScroll);
            set => SetPropertyValue(PropType.MultilineWordwrapScroll, value);
        }
        public bool AllowQuery
        {
            get => GetPropertyValue<bool>(PropType.AllowQuery);
            set => SetPropertyValue(PropType.AllowQuery, value);
        }
        public ulong MainDisplay
        {
            get => GetPropertyValue<ulong>(PropType.MainDisplay);
            set => SetPropertyValue(PropType.MainDisplay, value);
        }
        /// <summary>
        /// A long, while DestSubformName further down is a string under a different key. Nothing in
        /// these accessors keeps the two consistent.
        /// </summary>
        public long DestSubform
        {
            get => GetPropertyValue<long>(PropType.DestSubform);
            set => SetPropertyValue(PropType.DestSubform, value);
        }
        public bool HorizontalPlacement
        {
            get => GetPropertyValue<bool>(PropType.HorizontalPlacement);
            set => SetPropertyValue(PropType.HorizontalPlacement, value);
        }
        public bool VerticalPlacement
        {
            get => GetPropertyValue<bool>(PropType.VerticalPlacement);
            set => SetPropertyValue(PropType.VerticalPlacement, value);
        }
        public FramesetStyle FramesetStyle
        {
            get => GetPropertyValue<FramesetStyle>(PropType.FramesetStyle);
            set => SetPropertyValue(PropType.FramesetStyle, value);
        }
        public FrameType FrameType
        {
            get => GetPropertyValue<FrameType>(PropType.FrameType);
            set => SetPropertyValue(PropType.FrameType, value);
        }
        public bool AllowEmptyDataview
        {
            get => GetPropertyValue<bool>(PropType.AllowEmptyDataview);
            set => SetPropertyValue(PropType.AllowEmptyDataview, value);
        }
        public bool ShowTitle
        {
            get => GetPropertyValue<bool>(PropType.ShowTitle);
            set => SetPropertyValue(PropType.ShowTitle, value);
        }
        /// <summary>
        /// Stored as a char, not as an enum or bool.
        /// </summary>
        public char TabbingCycle
        {
            get => GetPropertyValue<char>(PropType.TabbingCycle);
            set => SetPropertyValue(PropType.TabbingCycle, value);
        }
        public string VerifyTitle
        {
            get => GetPropertyValue<string>(PropType.VerifyTitle);
            set => SetPropertyValue(PropType.VerifyTitle, value);
        }
        public VerifyImage VerifyImage
        {
            get => GetPropertyValue<VerifyImage>(PropType.VerifyImage);
            set => SetPropertyValue(PropType.VerifyImage, value);
        }
        public VerifyButtons VerifyButtons
        {
            get => GetPropertyValue<VerifyButtons>(PropType.VerifyButtons);
            set => SetPropertyValue(PropType.VerifyButtons, value);
        }
        /// <summary>
        /// A ushort, so a button number such as 2 is stored as that plain number. VerifyButtons
        /// above holds a separate value of its own enum type.
        /// </summary>
        public ushort VerifyDefaultButton
        {
            get => GetPropertyValue<ushort>(PropType.VerifyDefaultButton);
            set => SetPropertyValue(PropType.VerifyDefaultButton, value);
        }
        public ReferencedKey VerifyReturnValue
        {
            get => GetPropertyValue<ReferencedKey>(PropType.VerifyReturnValue);
            set => SetPropertyValue(PropType.VerifyReturnValue, value);
        }
        public bool VerifyErrorLogAppend
        {
            get => GetPropertyValue<bool>(PropType.VerifyErrorLogAppend);
            set => SetPropertyValue(PropType.VerifyErrorLogAppend, value);
        }
        public bool RefreshWhenHidden
        {
            get => GetPropertyValue<bool>(PropType.RefreshWhenHidden);
            set => SetPropertyValue(PropType.RefreshWhenHidden, value);
        }
        public long HoveringColor
        {
            get => GetPropertyValue<long>(PropType.HoveringColor);
            set => SetPropertyValue(PropType.HoveringColor, value);
        }
        public long VisitedColor
        {
            get => GetPropertyValue<long>(PropType.VisitedColor);
            set => SetPropertyValue(PropType.VisitedColor, value);
        }
        public bool AllowOption
        {
            get => GetPropertyValue<bool>(PropType.AllowOption);
            set => SetPropertyValue(PropType.AllowOption, value);
        }
        public string VisibleLayersList
        {
            get => GetPropertyValue<string>(PropType.VisibleLayersList);
            set => SetPropertyValue(PropType.VisibleLayersList, value);
        }
        public bool Interactive
        {
            get => GetPropertyValue<bool>(PropType.Interactive);
            set => SetPropertyValue(PropType.Interactive, value);
        }
        /// <summary>
        /// ObjectType and RealObjectType are two independent string keys. Setting one leaves the
        /// other as it was.
        /// </summary>
        public string ObjectType
        {
            get => GetPropertyValue<string>(PropType.ObjectType);
            set => SetPropertyValue(PropType.ObjectType, value);
        }
        /// <summary>
        /// Holds a DotNetPropList object rather than a scalar, read and written whole through
        /// PropType.ObjectProperties.
        /// </summary>
        public DotNetPropList ObjectProperties
        {
            get => GetPropertyValue<DotNetPropList>(PropType.ObjectProperties);
            set => SetPropertyValue(PropType.ObjectProperties, value);
        }
        public long GradientColor
        {
            get => GetPropertyValue<long>(PropType.GradientColor);
            set => SetPropertyValue(PropType.GradientColor, value);
        }
        public GradientStyle GradientStyle
        {
            get => GetPropertyValue<GradientStyle>(PropType.GradientStyle);
            set => SetPropertyValue(PropType.GradientStyle, value);
        }
        public bool RetainFocus
        {
            get => GetPropertyValue<bool>(PropType.RetainFocus);
            set => SetPropertyValue(PropType.RetainFocus, value);
        }
        public string RealObjectType
        {
            get => GetPropertyValue<string>(PropType.RealObjectType);
            set => SetPropertyValue(PropType.RealObjectType, value);
        }
        /// <summary>
        /// An unsigned 64-bit identifier. As with UpdateStyle, a negative value can only be
        /// assigned through an explicit cast.
        /// </summary>
        public ulong AssemblyId
        {
            get => GetPropertyValue<ulong>(PropType.AssemblyId);
            set => SetPropertyValue(PropType.AssemblyId, value);
        }
        public string DotnetSnippet
        {
            get => GetPropertyValue<string>(PropType.DotnetSnippet);
            set => SetPropertyValue(PropType.DotnetSnippet, value);
        }
        public bool AllowLocateInQuery
        {
            get => GetPropertyValue<bool>(PropType.AllowLocateInQuery);
            set => SetPropertyValue(PropType.AllowLocateInQuery, value);
        }
        public ExecOn LoadImageFrom
        {
            get => GetPropertyValue<ExecOn>(PropType.LoadImageFrom);
            set => SetPropertyValue(PropType.LoadImageFrom, value);
        }
        public bool PrintData
        {
            get => GetPropertyValue<bool>(PropType.PrintData);
            set => SetPropertyValue(PropType.PrintData, value);
        }
        public bool AllowRange
        {
            get => GetPropertyValue<bool>(PropType.AllowRange);
            set => SetPropertyValue(PropType.AllowRange, value);
        }
        public bool AllowLocate
        {
            get => GetPropertyValue<bool>(PropType.AllowLocate);
            set => SetPropertyValue(PropType.AllowLocate, value);
        }
        public bool AllowSort
        {
            get => GetPropertyValue<bool>(PropType.AllowSort);
            set => SetPropertyValue(PropType.AllowSort, value);
        }
        public string DestSubformName
        {
            get => GetPropertyValue<string>(PropType.DestSubformName);
            set => SetPropertyValue(PropType.DestSubformName, value);
        }
        public bool PersistentFormstate
        {
            get => GetPropertyValue<bool>(PropType.PersistentFormstate);
            set => SetPropertyValue(PropType.PersistentFormstate, value);
        }

        /// <summary>
        /// Inputxsd and Outputxsd are strings under their own keys, separate from XsdPath, so each
        /// of the three is set and read on its own.
        /// </summary>
        public string Inputxsd
        {
            get => GetPropertyValue<string>(PropType.Inputxsd);
            set => SetPropertyValue(PropType.Inputxsd, value);
        }

        public string Outputxsd
        {
            get => GetPropertyValue<string>(PropType.Outputxsd);
            set => SetPropertyValue(PropType.Outputxsd, value);
        }
        public bool CloseTasksByMdiMenu
        {
            get => GetPropertyValue<bool>(PropType.CloseTasksByMdiMenu);
            set => SetPropertyValue(PropType.CloseTasksByMdiMenu, value);
        }

        /// <summary>
        /// The expression-bodied set here and in the next few members is spaced differently from
        /// the rest but behaves the same, passing the key and value to SetPropertyValue.
        /// </summary>
        public string CabinetFileName
        {
            get => GetPropertyValue<string>(PropType.CabinetFileName);
            set =>SetPropertyValue(PropType.CabinetFileName, value);
        }
        public string ProjectFileName
        { 
            get => GetPropertyValue<string>(PropType.ProjectFileName);
            set =>SetPropertyValue(PropType.ProjectFileName, value);
        }
        public bool LoadImmediate
        {
            get => GetPropertyValue<bool>(PropType.LoadImmediate);
            set =>SetPropertyValue(PropType.LoadImmediate, value);
        }
        public string HelpFile
        {
            get => GetPropertyValue<string>(PropType.HelpFile);
            set =>SetPropertyValue(PropType.HelpFile, value);
        }
        public string Helpkey
        {
            get => GetPropertyValue<string>(PropType.Helpkey);
            set => SetPropertyValue(PropType.Helpkey, value);
        }
        /// <summary>
        /// Held as a plain string, not a CultureInfo, so any parsing is left to the caller.
        /// </summary>
        public string Culture
        {
            get => GetPropertyValue<string>(PropType.Culture);
            set => SetPropertyValue(PropType.Culture, value);
        }
        public string Description
        {
            get => GetPropertyValue<string>(PropType.Description);
            set => SetPropertyValue(PropType.Description, value);
        }
        public string Identity
        {
            get => GetPropertyValue<string>(PropType.Identity);
            set => SetPropertyValue(PropType.Identity, value);
        }
        /// <summary>
        /// Within this class and its subclasses, the simple name Path means this string property.
        /// Code here that wants the System.IO.Path type must therefore write it fully qualified.
        /// </summary>
        public string Path
        {
            get => GetPropertyValue<string>(PropType.Path);
            set => SetPropertyValue(PropType.Path, value);
        }
        /// <summary>
        /// Kept as text, like Version below. Comparing two values as strings ranks "10.0" before
        /// "9.0", so they must be parsed first to get numeric order.
        /// </summary>
        public string RuntimeVersion
        {
            get => GetPropertyValue<string>(PropType.RuntimeVersion);
            set => SetPropertyValue(PropType.RuntimeVersion, value);
        }
        /// <summary>
        /// With using System in effect, System.Version also exists, but inside this class the
        /// simple name Version binds to this string property. The type must be written
        /// System.Version.
        /// </summary>
        public string Version
        {
            get => GetPropertyValue<string>(PropType.Version);
            set => SetPropertyValue(PropType.Version, value);
        }
        /// <summary>
        /// Resolved, SpecificVersion and StrongName are independent bool keys, each read back only
        /// as GetPropertyValue supplies it.
        /// </summary>
        public bool Resolved
        {
            get => GetPropertyValue<bool>(PropType.Resolved);
            set => SetPropertyValue(PropType.Resolved, value);
        }
        public bool SpecificVersion
        {
            get => GetPropertyValue<bool>(PropType.SpecificVersion);
            set => SetPropertyValue(PropType.SpecificVersion, value);
        }
        public bool StrongName
        {
            get => GetPropertyValue<bool>(PropType.StrongName);
            set => SetPropertyValue(PropType.StrongName, value);
        }
        /// <summary>
        /// Another property named like its enum type, stored under PropType.MediaOrientation.
        /// </summary>
        public MediaOrientation MediaOrientation
        {
            get => GetPropertyValue<MediaOrientation>(PropType.MediaOrientation);
            set => SetPropertyValue(PropType.MediaOrientation, value);
        }
        /// <summary>
        /// A string held under PropType.MediaFile. The accessor does not check that the text names
        /// an existing file.
        /// </summary>
        public string MediaFile
        {
            get => GetPropertyValue<string>(PropType.MediaFile);
            set => SetPropertyValue(PropType.MediaFile, value);
        }
    }
}
