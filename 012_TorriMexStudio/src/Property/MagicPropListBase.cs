/*
 * Gives each entry of an inherited keyed property store a strongly typed C# property. Every getter
 * calls GetPropertyValue<T> with one PropType key and the property's own declared type. Every
 * setter calls SetPropertyValue with that same key and the incoming value, so a value written
 * through a property is read back from the entry it was written to. No property keeps a backing
 * field of its own, and the accessors add no validation, defaults or call order; each value's
 * range comes only from its declared C# type.
 */
using System.Drawing;

using com.torrimex.util;
using TorriMex.Studio.Program;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property
{
	public abstract partial class MagicPropListBase : PropListBase
	{
		/// <summary>
		/// Held as an ordinary field outside the keyed store, so reading or writing it goes through
		/// neither GetPropertyValue nor SetPropertyValue; none of the accessors in this class read
		/// or change it.
		/// </summary>
		protected ModelType modelType;
		/// <summary>
		/// The getter and setter both use PropType.Model. Every accessor below depends on the same
		/// pairing: if one side were given a different key, a value set through the property would
		/// be read back from another entry.
		/// </summary>
		public MgModel Model
		{
			get { return GetPropertyValue<MgModel>(PropType.Model); }
			set { SetPropertyValue(PropType.Model, value); }
		}

		public CtrlHotspotType HotspotType
		{
			get { return GetPropertyValue<CtrlHotspotType>(PropType.HotspotType); }
			set { SetPropertyValue(PropType.HotspotType, value); }
		}

		/// <summary>
		/// Typed as ushort, so the C# type alone bounds the count to 0..65535. Assigning an int
		/// such as 70000 will not compile without a cast, and an unchecked cast wraps it to 70000 -
		/// 65536 = 4464 before it reaches SetPropertyValue.
		/// </summary>
		public ushort LinesInTable
		{
			get { return GetPropertyValue<ushort>(PropType.LinesInTable); }
			set { SetPropertyValue(PropType.LinesInTable, value); }
		}

		/// <summary>
		/// TemplateFile, HtmlHeaderFile, File, Wallpaper, ImageFilename, JavaFilename,
		/// ActivexFilename and SoundFilename are all plain string entries; these accessors neither
		/// check that the named file exists nor alter the path text.
		/// </summary>
		public string TemplateFile
		{
			get { return GetPropertyValue<string>(PropType.TemplateFile); }
			set { SetPropertyValue(PropType.TemplateFile, value); }
		}
		
        public string TokenPrefix
		{
			get { return GetPropertyValue<string>(PropType.TokenPrefix); }
			set { SetPropertyValue(PropType.TokenPrefix, value); }
		}
		
		public string TokenSuffix
		{
			get { return GetPropertyValue<string>(PropType.TokenSuffix); }
			set { SetPropertyValue(PropType.TokenSuffix, value); }
		}

		/// <summary>
		/// Declared as object, so the getter asks the store for no narrower type and the caller
		/// must cast the result. The setter takes any value, and nothing here checks what kind of
		/// object is put under this key; Hyperlink, ContextVars, OleClass, ActivexClass, Parameters
		/// and MergeFields work the same way.
		/// </summary>
		public object MergeTags
		{
			get { return GetPropertyValue<object>(PropType.MergeTags); }
			set { SetPropertyValue(PropType.MergeTags, value); }
		}

		public object MergeFields
		{
			get { return GetPropertyValue<object>(PropType.MergeFields); }
			set { SetPropertyValue(PropType.MergeFields, value); }
		}

		public bool FramesetBorder
		{
			get { return GetPropertyValue<bool>(PropType.FramesetBorder); }
			set { SetPropertyValue(PropType.FramesetBorder, value); }
		}

		public ushort FramesetSpaceing
		{
			get { return GetPropertyValue<ushort>(PropType.FramesetSpaceing); }
			set { SetPropertyValue(PropType.FramesetSpaceing, value); }
		}

		public bool Relative
		{
			get { return GetPropertyValue<bool>(PropType.Relative); }
			set { SetPropertyValue(PropType.Relative, value); }
		}
		
		public bool Modal
		{
			get { return GetPropertyValue<bool>(PropType.Modal); }
			set { SetPropertyValue(PropType.Modal, value); }
		}
		
		public string HtmlHeaderFile
		{
			get { return GetPropertyValue<string>(PropType.HtmlHeaderFile); }
			set { SetPropertyValue(PropType.HtmlHeaderFile, value); }
		}
		
		public object Hyperlink
		{
			get { return GetPropertyValue<object>(PropType.Hyperlink); }
			set { SetPropertyValue(PropType.Hyperlink, value); }
		}

		public bool HtmlForm
		{
			get { return GetPropertyValue<bool>(PropType.HtmlForm); }
			set { SetPropertyValue(PropType.HtmlForm, value); }
		}

		public object ContextVars
		{
			get { return GetPropertyValue<object>(PropType.ContextVars); }
			set { SetPropertyValue(PropType.ContextVars, value); }
		}
		
		public Area FormMode
		{
			get { return GetPropertyValue<Area>(PropType.FormMode); }
			set { SetPropertyValue(PropType.FormMode, value); }
		}
		
		public FormExpandType FormExpand
		{
			get { return GetPropertyValue<FormExpandType>(PropType.FormExpand); }
			set { SetPropertyValue(PropType.FormExpand, value); }
		}

		public string Text
		{
			get { return GetPropertyValue<string>(PropType.Text); }
			set { SetPropertyValue(PropType.Text, value); }
		}

		public Placement Placement
		{
			get { return GetPropertyValue<Placement>(PropType.Placement); }
			set { SetPropertyValue(PropType.Placement, value); }
		}

		/// <summary>
		/// Left, Top, Width and Height are four separate long entries. Setting Left = 10 and Width
		/// = 50 stores two independent values, and no code here derives a right edge of 60 or keeps
		/// the four in step with one another.
		/// </summary>
		public long Left
		{
			get { return GetPropertyValue<long>(PropType.Left); }
			set { SetPropertyValue(PropType.Left, value); }
		}

		public long Top
		{
			get { return GetPropertyValue<long>(PropType.Top); }
			set { SetPropertyValue(PropType.Top, value); }
		}

		public long Width
		{
			get { return GetPropertyValue<long>(PropType.Width); }
			set { SetPropertyValue(PropType.Width, value); }
		}

		public long Height
		{
			get { return GetPropertyValue<long>(PropType.Height); }
			set { SetPropertyValue(PropType.Height, value); }
		}

		/// <summary>
		/// Typed as char rather than as a number, so the value is a 16-bit code unit. Storing layer
		/// 3 needs (char)3, and reading it back as a number needs (int)Layer. ChoiceColumns,
		/// VisibleLines, LineWidth, Columns, WidthPercent and IndentLevel follow the same pattern.
		/// </summary>
		public char Layer
		{
			get { return GetPropertyValue<char>(PropType.Layer); }
			set { SetPropertyValue(PropType.Layer, value); }
		}

		public bool TitleBar
		{
			get { return GetPropertyValue<bool>(PropType.TitleBar); }
			set { SetPropertyValue(PropType.TitleBar, value); }
		}

		public bool SystemMenu
		{
			get { return GetPropertyValue<bool>(PropType.SystemMenu); }
			set { SetPropertyValue(PropType.SystemMenu, value); }
		}

		public bool Minbox
		{
			get { return GetPropertyValue<bool>(PropType.Minbox); }
			set { SetPropertyValue(PropType.Minbox, value); }
		}

		public bool Maxbox
		{
			get { return GetPropertyValue<bool>(PropType.Maxbox); }
			set { SetPropertyValue(PropType.Maxbox, value); }
		}

		public string File
		{
			get { return GetPropertyValue<string>(PropType.File); }
			set { SetPropertyValue(PropType.File, value); }
		}

		public HelpCommand HelpCommand
		{
			get { return GetPropertyValue<HelpCommand>(PropType.HelpCommand); }
			set { SetPropertyValue(PropType.HelpCommand, value); }
		}

		public string HelpKey
		{
			get { return GetPropertyValue<string>(PropType.HelpKey); }
			set { SetPropertyValue(PropType.HelpKey, value); }
		}

		/// <summary>
		/// Uom has its own key. No code in this accessor reads or writes the Left, Top, Width,
		/// Height or grid entries, so any conversion between units must happen elsewhere.
		/// </summary>
		public WinUom Uom
		{
			get { return GetPropertyValue<WinUom>(PropType.Uom); }
			set { SetPropertyValue(PropType.Uom, value); }
		}

		/// <summary>
		/// VerticalFactor and HorizontalFactor are independent long entries, so a caller who wants
		/// both axes changed has to set each one separately.
		/// </summary>
		public long VerticalFactor
		{
			get { return GetPropertyValue<long>(PropType.VerticalFactor); }
			set { SetPropertyValue(PropType.VerticalFactor, value); }
		}

		public long HorizontalFactor
		{
			get { return GetPropertyValue<long>(PropType.HorizontalFactor); }
			set { SetPropertyValue(PropType.HorizontalFactor, value); }
		}

		public ushort TableditIdx
		{
			get { return GetPropertyValue<ushort>(PropType.TableditIdx); }
			set { SetPropertyValue(PropType.TableditIdx, value); }
		}

		public bool ShowGrid
		{
			get { return GetPropertyValue<bool>(PropType.ShowGrid); }
			set { SetPropertyValue(PropType.ShowGrid, value); }
		}

		public long GridX
		{
			get { return GetPropertyValue<long>(PropType.GridX); }
			set { SetPropertyValue(PropType.GridX, value); }
		}

		public long GridY
		{
			get { return GetPropertyValue<long>(PropType.GridY); }
			set { SetPropertyValue(PropType.GridY, value); }
		}

		public bool ObsoleteChildWin
		{
			get { return GetPropertyValue<bool>(PropType.ObsoleteChildWin); }
			set { SetPropertyValue(PropType.ObsoleteChildWin, value); }
		}

		public bool AvgPalette
		{
			get { return GetPropertyValue<bool>(PropType.AvgPalette); }
			set { SetPropertyValue(PropType.AvgPalette, value); }
		}

		public string Wallpaper
		{
			get { return GetPropertyValue<string>(PropType.Wallpaper); }
			set { SetPropertyValue(PropType.Wallpaper, value); }
		}

		/// <summary>
		/// The getter asks for exactly ReferencedKey under PropType.Data, and this class does no
		/// conversion on what comes back.
		/// </summary>
		public ReferencedKey Data
		{
			get { return GetPropertyValue<ReferencedKey>(PropType.Data); }
			set { SetPropertyValue(PropType.Data, value); }
		}

		public string VariableName
		{
			get { return GetPropertyValue<string>(PropType.VariableName); }
			set { SetPropertyValue(PropType.VariableName, value); }
		}

		public string Label
		{
			get { return GetPropertyValue<string>(PropType.Label); }
			set { SetPropertyValue(PropType.Label, value); }
		}

		public string Name
		{
			get { return GetPropertyValue<string>(PropType.Name); }
			set { SetPropertyValue(PropType.Name, value); }
		}

		public string NameDitTk
		{
			get { return GetPropertyValue<string>(PropType.NameDitTk); }
			set { SetPropertyValue(PropType.NameDitTk, value); }
		}

		public string DspIdTk
		{
			get { return GetPropertyValue<string>(PropType.DspIdTk); }
			set { SetPropertyValue(PropType.DspIdTk, value); }
		}

		public string CstFilenameTk
		{
			get { return GetPropertyValue<string>(PropType.CstFilenameTk); }
			set { SetPropertyValue(PropType.CstFilenameTk, value); }
		}

		/// <summary>
		/// Font and Color are plain long entries, not System.Drawing objects. Inside this class the
		/// member name Color hides the System.Drawing.Color type, so new code here that needs the
		/// drawing type must write System.Drawing.Color in full.
		/// </summary>
		public long Font
		{
			get { return GetPropertyValue<long>(PropType.Font); }
			set { SetPropertyValue(PropType.Font, value); }
		}

		public long Color
		{
			get { return GetPropertyValue<long>(PropType.Color); }
			set { SetPropertyValue(PropType.Color, value); }
		}

		public bool MustInput
		{
			get { return GetPropertyValue<bool>(PropType.MustInput); }
			set { SetPropertyValue(PropType.MustInput, value); }
		}

		public bool Modifiable
		{
			get { return GetPropertyValue<bool>(PropType.Modifiable); }
			set { SetPropertyValue(PropType.Modifiable, value); }
		}

		/// <summary>
		/// HelpScr, Tooltip, Prompt and SelectProgram share the ComplexIsn type but are stored
		/// under four distinct keys. HelpScrTk is a separate long entry, and nothing here keeps it
		/// consistent with HelpScr.
		/// </summary>
		public ComplexIsn HelpScr
		{
			get { return GetPropertyValue<ComplexIsn>(PropType.HelpScr); }
			set { SetPropertyValue(PropType.HelpScr, value); }
		}

		public long HelpScrTk
		{
			get { return GetPropertyValue<long>(PropType.HelpScrTk); }
			set { SetPropertyValue(PropType.HelpScrTk, value); }
		}

		public ComplexIsn Tooltip
		{
			get { return GetPropertyValue<ComplexIsn>(PropType.Tooltip); }
			set { SetPropertyValue(PropType.Tooltip, value); }
		}

		public ComplexIsn Prompt
		{
			get { return GetPropertyValue<ComplexIsn>(PropType.Prompt); }
			set { SetPropertyValue(PropType.Prompt, value); }
		}

		public ComplexIsn SelectProgram
		{
			get { return GetPropertyValue<ComplexIsn>(PropType.SelectProgram); }
			set { SetPropertyValue(PropType.SelectProgram, value); }
		}

		public SelprgMode SelectMode
		{
			get { return GetPropertyValue<SelprgMode>(PropType.SelectMode); }
			set { SetPropertyValue(PropType.SelectMode, value); }
		}

		public bool ModifyInQuery
		{
			get { return GetPropertyValue<bool>(PropType.ModifyInQuery); }
			set { SetPropertyValue(PropType.ModifyInQuery, value); }
		}

		/// <summary>
		/// Visible and Enabled are separate bool keys. Setting Visible = false passes only
		/// PropType.Visible, so the Enabled entry keeps whatever value it had.
		/// </summary>
		public bool Visible
		{
			get { return GetPropertyValue<bool>(PropType.Visible); }
			set { SetPropertyValue(PropType.Visible, value); }
		}

		public bool Enabled
		{
			get { return GetPropertyValue<bool>(PropType.Enabled); }
			set { SetPropertyValue(PropType.Enabled, value); }
		}

		public ControlStyle Style3d
		{
			get { return GetPropertyValue<ControlStyle>(PropType.Style3d); }
			set { SetPropertyValue(PropType.Style3d, value); }
		}

		/// <summary>
		/// Control border type
		/// </summary>
		public BorderType BorderStyle
		{
			get { return GetPropertyValue<BorderType>(PropType.BorderStyle); }
			set { SetPropertyValue(PropType.BorderStyle, value); }
		}

		/// <summary>
		/// Horizontal alignment of the text in a control
		/// </summary>
		public AlignmentTypeHori HorizontalAlignment
		{
			get { return GetPropertyValue<AlignmentTypeHori>(PropType.HorizontalAlignment); }
			set { SetPropertyValue(PropType.HorizontalAlignment, value); }
		}

		/// <summary>
		/// Vertical alignment of the text in a control
		/// </summary>
		public AlignmentTypeVert VerticalAlignment
		{
			get { return GetPropertyValue<AlignmentTypeVert>(PropType.VerticalAlignment); }
			set { SetPropertyValue(PropType.VerticalAlignment, value); }
		}

		public char ChoiceColumns
		{
			get { return GetPropertyValue<char>(PropType.ChoiceColumns); }
			set { SetPropertyValue(PropType.ChoiceColumns, value); }
		}

		public char VisibleLines
		{
			get { return GetPropertyValue<char>(PropType.VisibleLines); }
			set { SetPropertyValue(PropType.VisibleLines, value); }
		}

		public bool EnableRich
		{
			get { return GetPropertyValue<bool>(PropType.EnableRich); }
			set { SetPropertyValue(PropType.EnableRich, value); }
		}

		public ushort StaticType
		{
			get { return GetPropertyValue<ushort>(PropType.StaticType); }
			set { SetPropertyValue(PropType.StaticType, value); }
		}

		/// <summary>
		/// Multiline and its three companion flags are four separate bool entries. Setting
		/// Multiline to false does not clear MultilineHorizontalScroll, MultilineVerticalScroll or
		/// MultilineAllowCr here, so any rule that ties them together has to be enforced outside
		/// these setters.
		/// </summary>
		public bool Multiline
		{
			get { return GetPropertyValue<bool>(PropType.Multiline); }
			set { SetPropertyValue(PropType.Multiline, value); }
		}

		public bool MultilineHorizontalScroll
		{
			get { return GetPropertyValue<bool>(PropType.MultilineHorizontalScroll); }
			set { SetPropertyValue(PropType.MultilineHorizontalScroll, value); }
		}

		public bool MultilineVerticalScroll
		{
			get { return GetPropertyValue<bool>(PropType.MultilineVerticalScroll); }
			set { SetPropertyValue(PropType.MultilineVerticalScroll, value); }
		}

		public bool MultilineAllowCr
		{
			get { return GetPropertyValue<bool>(PropType.MultilineAllowCr); }
			set { SetPropertyValue(PropType.MultilineAllowCr, value); }
		}

		public CtrlLineType LineStyle
		{
			get { return GetPropertyValue<CtrlLineType>(PropType.LineStyle); }
			set { SetPropertyValue(PropType.LineStyle, value); }
		}

		public char LineWidth
		{
			get { return GetPropertyValue<char>(PropType.LineWidth); }
			set { SetPropertyValue(PropType.LineWidth, value); }
		}

		public bool ScrollBar
		{
			get { return GetPropertyValue<bool>(PropType.ScrollBar); }
			set { SetPropertyValue(PropType.ScrollBar, value); }
		}

		public bool LineDivider
		{
			get { return GetPropertyValue<bool>(PropType.LineDivider); }
			set { SetPropertyValue(PropType.LineDivider, value); }
		}

		public long TitleHeight
		{
			get { return GetPropertyValue<long>(PropType.TitleHeight); }
			set { SetPropertyValue(PropType.TitleHeight, value); }
		}

		public long RowHeight
		{
			get { return GetPropertyValue<long>(PropType.RowHeight); }
			set { SetPropertyValue(PropType.RowHeight, value); }
		}

		public char Columns
		{
			get { return GetPropertyValue<char>(PropType.Columns); }
			set { SetPropertyValue(PropType.Columns, value); }
		}

		public string Format
		{
			get { return GetPropertyValue<string>(PropType.Format); }
			set { SetPropertyValue(PropType.Format, value); }
		}

		public StorageAttributeType Attribute
		{
			get { return GetPropertyValue<StorageAttributeType>(PropType.Attribute); }
			set { SetPropertyValue(PropType.Attribute, value); }
		}

		/// <summary>
		/// Typed as short, so values range from -32768 to 32767; a negative value such as -1 passes
		/// through this setter unchanged.
		/// </summary>
		public short ExpandWindow
		{
			get { return GetPropertyValue<short>(PropType.ExpandWindow); }
			set { SetPropertyValue(PropType.ExpandWindow, value); }
		}

		public bool Password
		{
			get { return GetPropertyValue<bool>(PropType.Password); }
			set { SetPropertyValue(PropType.Password, value); }
		}

		public string ViewedCurrency
		{
			get { return GetPropertyValue<string>(PropType.ViewedCurrency); }
			set { SetPropertyValue(PropType.ViewedCurrency, value); }
		}

		public SideType TabControlSide
		{
			get { return GetPropertyValue<SideType>(PropType.TabControlSide); }
			set { SetPropertyValue(PropType.TabControlSide, value); }
		}

		public string ImageFilename
		{
			get { return GetPropertyValue<string>(PropType.ImageFilename); }
			set { SetPropertyValue(PropType.ImageFilename, value); }
		}

		public CtrlImageStyle ImageStyle
		{
			get { return GetPropertyValue<CtrlImageStyle>(PropType.ImageStyle); }
			set { SetPropertyValue(PropType.ImageStyle, value); }
		}

		public ImageEffects ImageEffects
		{
			get { return GetPropertyValue<ImageEffects>(PropType.ImageEffects); }
			set { SetPropertyValue(PropType.ImageEffects, value); }
		}

		public object OleClass
		{
			get { return GetPropertyValue<object>(PropType.OleClass); }
			set { SetPropertyValue(PropType.OleClass, value); }
		}

		public CtrlOleDisplayType OleDisplayAs
		{
			get { return GetPropertyValue<CtrlOleDisplayType>(PropType.OleDisplayAs); }
			set { SetPropertyValue(PropType.OleDisplayAs, value); }
		}

		public CtrlOleStoreType OleStoreAs
		{
			get { return GetPropertyValue<CtrlOleStoreType>(PropType.OleStoreAs); }
			set { SetPropertyValue(PropType.OleStoreAs, value); }
		}

		public bool OleAutoLinkUpdate
		{
			get { return GetPropertyValue<bool>(PropType.OleAutoLinkUpdate); }
			set { SetPropertyValue(PropType.OleAutoLinkUpdate, value); }
		}

		public bool OleUseFrameType
		{
			get { return GetPropertyValue<bool>(PropType.OleUseFrameType); }
			set { SetPropertyValue(PropType.OleUseFrameType, value); }
		}

		/// <summary>
		/// ButtonStyle and HtmlButtonType use different keys and different enum types,
		/// CtrlButtonTypeGui and CtrlButtonType. A value of one type cannot be assigned to the
		/// other property without an explicit conversion.
		/// </summary>
		public CtrlButtonTypeGui ButtonStyle
		{
			get { return GetPropertyValue<CtrlButtonTypeGui>(PropType.ButtonStyle); }
			set { SetPropertyValue(PropType.ButtonStyle, value); }
		}

		public ushort ReturnAction
		{
			get { return GetPropertyValue<ushort>(PropType.ReturnAction); }
			set { SetPropertyValue(PropType.ReturnAction, value); }
		}

		/// <summary>
		/// Kept as raw text; these accessors do not parse it into bounds or check its format.
		/// </summary>
		public string Range
		{
			get { return GetPropertyValue<string>(PropType.Range); }
			set { SetPropertyValue(PropType.Range, value); }
		}

		public SliderType SliderStyle
		{
			get { return GetPropertyValue<SliderType>(PropType.SliderStyle); }
			set { SetPropertyValue(PropType.SliderStyle, value); }
		}

		/// <summary>
		/// SliderStep is the only property here typed as int. It accepts zero or negative steps,
		/// because the setter forwards whatever int it receives.
		/// </summary>
		public int SliderStep
		{
			get { return GetPropertyValue<int>(PropType.SliderStep); }
			set { SetPropertyValue(PropType.SliderStep, value); }
		}

		public bool FixSizedTable
		{
			get { return GetPropertyValue<bool>(PropType.FixSizedTable); }
			set { SetPropertyValue(PropType.FixSizedTable, value); }
		}
		
		public bool TitleOnEveryPage
		{
			get { return GetPropertyValue<bool>(PropType.TitleOnEveryPage); }
			set { SetPropertyValue(PropType.TitleOnEveryPage, value); }
		}
		
		public bool PrintAttribute
		{
			get { return GetPropertyValue<bool>(PropType.PrintAttribute); }
			set { SetPropertyValue(PropType.PrintAttribute, value); }
		}

		/// <summary>
		/// Horizontal alignment of the text in a paragraph
		/// </summary>
		public AlignmentTypeHori HorzParaAlign
		{
			// Shares the AlignmentTypeHori type with HorizontalAlignment but is stored under its
			// own key, so setting one alignment does not change the other.
			get { return GetPropertyValue<AlignmentTypeHori>(PropType.HorzParaAlign); }
			set { SetPropertyValue(PropType.HorzParaAlign, value); }
		}
		
		/// <summary>
		/// Value which regulates the internal borders of the cells
		/// </summary>
		public short HtmlInternalAttribute
		{
			// As a short, the stored value can run from -32768 to 32767; this setter does not
			// limit it to a smaller range.
			get { return GetPropertyValue<short>(PropType.HtmlInternalAttribute); }
			set { SetPropertyValue(PropType.HtmlInternalAttribute, value); }
		}
		
		/// <summary>
		/// Value which regulates the external borders of the cells
		/// </summary>
		public short HtmlExternalAttribute
		{
			get { return GetPropertyValue<short>(PropType.HtmlExternalAttribute); }
			set { SetPropertyValue(PropType.HtmlExternalAttribute, value); }
		}

		/// <summary>
		/// Being a char, the value is not bounded to 0..100. For example, (char)150 is forwarded to
		/// SetPropertyValue as it stands.
		/// </summary>
		public char WidthPercent
		{
			get { return GetPropertyValue<char>(PropType.WidthPercent); }
			set { SetPropertyValue(PropType.WidthPercent, value); }
		}
		
		public bool HiddenVariable
		{
			get { return GetPropertyValue<bool>(PropType.HiddenVariable); }
			set { SetPropertyValue(PropType.HiddenVariable, value); }
		}
		
		public string AlternateText
		{
			get { return GetPropertyValue<string>(PropType.AlternateText); }
			set { SetPropertyValue(PropType.AlternateText, value); }
		}

		public long BorderWidth
		{
			get { return GetPropertyValue<long>(PropType.BorderWidth); }
			set { SetPropertyValue(PropType.BorderWidth, value); }
		}
		
		public HtmlAlignmentType AlignFollowText
		{
			get { return GetPropertyValue<HtmlAlignmentType>(PropType.AlignFollowText); }
			set { SetPropertyValue(PropType.AlignFollowText, value); }
		}
		
		public short HorizontalSpacing
		{
			get { return GetPropertyValue<short>(PropType.HorizontalSpacing); }
			set { SetPropertyValue(PropType.HorizontalSpacing, value); }
		}

		public short VerticalSpacing
		{
			get { return GetPropertyValue<short>(PropType.VerticalSpacing); }
			set { SetPropertyValue(PropType.VerticalSpacing, value); }
		}

		public string JavaFilename
		{
			get { return GetPropertyValue<string>(PropType.JavaFilename); }
			set { SetPropertyValue(PropType.JavaFilename, value); }
		}

		public char IndentLevel
		{
			get { return GetPropertyValue<char>(PropType.IndentLevel); }
			set { SetPropertyValue(PropType.IndentLevel, value); }
		}

		public CtrlTextType TextType
		{
			get { return GetPropertyValue<CtrlTextType>(PropType.TextType); }
			set { SetPropertyValue(PropType.TextType, value); }
		}

		public string ActivexFilename
		{
			get { return GetPropertyValue<string>(PropType.ActivexFilename); }
			set { SetPropertyValue(PropType.ActivexFilename, value); }
		}

		public object ActivexClass
		{
			get { return GetPropertyValue<object>(PropType.ActivexClass); }
			set { SetPropertyValue(PropType.ActivexClass, value); }
		}

		public CtrlButtonType HtmlButtonType
		{
			get { return GetPropertyValue<CtrlButtonType>(PropType.HtmlButtonType); }
			set { SetPropertyValue(PropType.HtmlButtonType, value); }
		}

		/// <summary>
		/// StaticRows and StaticColumns are short, while StaticHspace and StaticVspace below are
		/// long. A 3-by-4 layout is therefore stored as two short counts plus two long spacings,
		/// and nothing here combines them into a total size.
		/// </summary>
		public short StaticRows
		{
			get { return GetPropertyValue<short>(PropType.StaticRows); }
			set { SetPropertyValue(PropType.StaticRows, value); }
		}
		public short StaticColumns
		{
			get { return GetPropertyValue<short>(PropType.StaticColumns); }
			set { SetPropertyValue(PropType.StaticColumns, value); }
		}
		public long StaticHspace
		{
			get { return GetPropertyValue<long>(PropType.StaticHspace); }
			set { SetPropertyValue(PropType.StaticHspace, value); }
		}
		public long StaticVspace
		{
			get { return GetPropertyValue<long>(PropType.StaticVspace); }
			set { SetPropertyValue(PropType.StaticVspace, value); }
		}
		public bool FixWidth
		{
			get { return GetPropertyValue<bool>(PropType.FixWidth); }
			set { SetPropertyValue(PropType.FixWidth, value); }
		}

		public string SoundFilename
		{
			get { return GetPropertyValue<string>(PropType.SoundFilename); }
			set { SetPropertyValue(PropType.SoundFilename, value); }
		}

		public object Parameters
		{
			get { return GetPropertyValue<object>(PropType.Parameters); }
			set { SetPropertyValue(PropType.Parameters, value); }
		}
		
		public string FrameName
		{
			get { return GetPropertyValue<string>(PropType.FrameName); }
			set { SetPropertyValue(PropType.FrameName, value); }
		}

		public bool FrameScrollable
		{
			get { return GetPropertyValue<bool>(PropType.FrameScrollable); }
			set { SetPropertyValue(PropType.FrameScrollable, value); }
		}

		public bool FrameSizeable
		{
			get { return GetPropertyValue<bool>(PropType.FrameSizeable); }
			set { SetPropertyValue(PropType.FrameSizeable, value); }
		}

		/// <summary>
		/// Stored as a plain bool under its own key. Switching it passes only PropType.Hebrew, so
		/// HorizontalAlignment, HorzParaAlign and every other alignment entry keep their values.
		/// </summary>
		public bool Hebrew
		{
			get { return GetPropertyValue<bool>(PropType.Hebrew); }
			set { SetPropertyValue(PropType.Hebrew, value); }
		}

	}
}
