/*
 * Exposes task, trigger, dataview, mobile, tab, table, web and further control settings as typed
 * C# properties on the abstract property list, and adds no fields or storage of its own. Every
 * accessor is a thin pass-through. The getter calls the inherited GetPropertyValue with the
 * property's own type as the type argument, and the setter calls SetPropertyValue; both are keyed
 * by the PropType member that bears the property's name. Values therefore live wherever the base
 * list keeps them per key, so a read returns whatever any path last stored under that key. No
 * accessor calls another, so they can be used in any order.
 */
namespace TorriMex.Studio.Property
{
	/// <summary>
	/// This class includes those properties that are only relevant on specific control/task types.
	/// </summary>
	public abstract partial class MagicPropListBase : PropListBase
	{
        // Task
		public ulong TaskPropertiesMainDisplay
		{
			// The getter and setter of each property here must name the same PropType member. If
			// only one of them were changed, writes would go to one key while reads came from
			// another. This value is a ulong and cannot hold a negative number: an int -1 needs an
			// explicit cast, and an unchecked cast turns it into 18446744073709551615.
			get { return GetPropertyValue<ulong>(PropType.TaskPropertiesMainDisplay); }
			set { SetPropertyValue(PropType.TaskPropertiesMainDisplay, value); }
		}

		/// <summary>
		/// The Allow... switches from here down to TaskPropertiesAllowPrintData are each read and
		/// written under their own PropType key. This setter passes only its own key, so nothing in
		/// this file links one switch to another.
		/// </summary>
		public bool TaskPropertiesAllowChangingOptions
		{
			get { return GetPropertyValue<bool>(PropType.TaskPropertiesAllowChangingOptions); }
			set { SetPropertyValue(PropType.TaskPropertiesAllowChangingOptions, value); }
		}

		public bool TaskPropertiesAllowModifyMode
		{
			get { return GetPropertyValue<bool>(PropType.TaskPropertiesAllowModifyMode); }
			set { SetPropertyValue(PropType.TaskPropertiesAllowModifyMode, value); }
		}

		public bool TaskPropertiesAllowCreateMode
		{
			get { return GetPropertyValue<bool>(PropType.TaskPropertiesAllowCreateMode); }
			set { SetPropertyValue(PropType.TaskPropertiesAllowCreateMode, value); }
		}

		public bool TaskPropertiesAllowDeleteMode
		{
			get { return GetPropertyValue<bool>(PropType.TaskPropertiesAllowDeleteMode); }
			set { SetPropertyValue(PropType.TaskPropertiesAllowDeleteMode, value); }
		}

		public bool TaskPropertiesAllowQueryMode
		{
			get { return GetPropertyValue<bool>(PropType.TaskPropertiesAllowQueryMode); }
			set { SetPropertyValue(PropType.TaskPropertiesAllowQueryMode, value); }
		}

		/// <summary>
		/// AllowLocateInQuery and AllowLocate below are two distinct keys. Setting one here does
		/// not write the other, so code that needs both must set both.
		/// </summary>
		public bool TaskPropertiesAllowLocateInQuery
		{
			get { return GetPropertyValue<bool>(PropType.TaskPropertiesAllowLocateInQuery); }
			set { SetPropertyValue(PropType.TaskPropertiesAllowLocateInQuery, value); }
		}

		public bool TaskPropertiesAllowLocate
		{
			get { return GetPropertyValue<bool>(PropType.TaskPropertiesAllowLocate); }
			set { SetPropertyValue(PropType.TaskPropertiesAllowLocate, value); }
		}

		public bool TaskPropertiesAllowRange
		{
			get { return GetPropertyValue<bool>(PropType.TaskPropertiesAllowRange); }
			set { SetPropertyValue(PropType.TaskPropertiesAllowRange, value); }
		}

		public bool TaskPropertiesAllowIndex
		{
			get { return GetPropertyValue<bool>(PropType.TaskPropertiesAllowIndex); }
			set { SetPropertyValue(PropType.TaskPropertiesAllowIndex, value); }
		}

		public bool TaskPropertiesAllowSort
		{
			get { return GetPropertyValue<bool>(PropType.TaskPropertiesAllowSort); }
			set { SetPropertyValue(PropType.TaskPropertiesAllowSort, value); }
		}

		public bool TaskPropertiesAllowPrintData
		{
			get { return GetPropertyValue<bool>(PropType.TaskPropertiesAllowPrintData); }
			set { SetPropertyValue(PropType.TaskPropertiesAllowPrintData, value); }
		}

		public string TaskPropertiesSorting
		{
			// Sorting is held as a plain string. This accessor neither parses nor checks it, so
			// any text, including null, is handed to SetPropertyValue exactly as given.
			get { return GetPropertyValue<string>(PropType.TaskPropertiesSorting); }
			set { SetPropertyValue(PropType.TaskPropertiesSorting, value); }
		}

		public bool TaskPropertiesLocate
		{
			// This bool switch and its order, TaskPropertiesLocateOrder, are separate keys.
			// Turning the switch on writes nothing to the order, and a caller that needs both must
			// set each one.
			get { return GetPropertyValue<bool>(PropType.TaskPropertiesLocate); }
			set { SetPropertyValue(PropType.TaskPropertiesLocate, value); }
		}

		/// <summary>
		/// The locate and range orders share the com.torrimex.util.Order type but use separate
		/// keys. Setting one never changes the other.
		/// </summary>
		public com.torrimex.util.Order TaskPropertiesLocateOrder
		{
			get { return GetPropertyValue<com.torrimex.util.Order>(PropType.TaskPropertiesLocateOrder); }
			set { SetPropertyValue(PropType.TaskPropertiesLocateOrder, value); }
		}

		public ulong TaskPropertiesPosition
		{
			// The position is a raw ulong. How it is used lives under the separate
			// TaskPropertiesPositionUsage key, typed as the PositionUsage enum, so the two are
			// read and written independently.
			get { return GetPropertyValue<ulong>(PropType.TaskPropertiesPosition); }
			set { SetPropertyValue(PropType.TaskPropertiesPosition, value); }
		}

		public com.torrimex.util.PositionUsage TaskPropertiesPositionUsage
		{
			get { return GetPropertyValue<com.torrimex.util.PositionUsage>(PropType.TaskPropertiesPositionUsage); }
			set { SetPropertyValue(PropType.TaskPropertiesPositionUsage, value); }
		}

		public bool TaskPropertiesRange
		{
			// Range has a sibling switch, TaskPropertiesSqlRange, plus its own order key,
			// TaskPropertiesRangeOrder. This setter writes only the Range key.
			get { return GetPropertyValue<bool>(PropType.TaskPropertiesRange); }
			set { SetPropertyValue(PropType.TaskPropertiesRange, value); }
		}

		public com.torrimex.util.Order TaskPropertiesRangeOrder
		{
			get { return GetPropertyValue<com.torrimex.util.Order>(PropType.TaskPropertiesRangeOrder); }
			set { SetPropertyValue(PropType.TaskPropertiesRangeOrder, value); }
		}

		public bool TaskPropertiesSqlRange
		{
			get { return GetPropertyValue<bool>(PropType.TaskPropertiesSqlRange); }
			set { SetPropertyValue(PropType.TaskPropertiesSqlRange, value); }
		}

		public string TaskPropertiesDbSqlRange
		{
			// The SQL range text is a string that passes through unchecked, so a malformed or
			// empty expression is stored as given. Only the separate TaskPropertiesSqlRange bool
			// sits next to it in this file.
			get { return GetPropertyValue<string>(PropType.TaskPropertiesDbSqlRange); }
			set { SetPropertyValue(PropType.TaskPropertiesDbSqlRange, value); }
		}

		public string TaskPropertiesSqlStatementOutput
		{
			// The output text goes through as a string with no validation here, in the same way as
			// TaskPropertiesDbSqlRange.
			get { return GetPropertyValue<string>(PropType.TaskPropertiesSqlStatementOutput); }
			set { SetPropertyValue(PropType.TaskPropertiesSqlStatementOutput, value); }
		}

		public ulong TaskPropertiesHeaders
		{
			// Headers is a ulong, not an enum or flags type, so any value from 0 to
			// 18446744073709551615 reaches SetPropertyValue without being narrowed.
			get { return GetPropertyValue<ulong>(PropType.TaskPropertiesHeaders); }
			set { SetPropertyValue(PropType.TaskPropertiesHeaders, value); }
		}

		public bool TaskPropertiesKeepCreatedContext
		{
			get { return GetPropertyValue<bool>(PropType.TaskPropertiesKeepCreatedContext); }
			set { SetPropertyValue(PropType.TaskPropertiesKeepCreatedContext, value); }
		}

		/// <summary>
		/// The number of records sent at a time, stored as numeric like the record event interval.
		/// </summary>
		public ulong TaskPropertiesChunkSize
		{
			// This ulong takes zero as well as very large numbers. No lower or upper bound is
			// enforced in this accessor, so a range check must be made by the caller or elsewhere.
			get { return GetPropertyValue<ulong>(PropType.TaskPropertiesChunkSize); }
			set { SetPropertyValue(PropType.TaskPropertiesChunkSize, value); }
		}

		public string TaskPropertiesExitUrl
		{
			// The exit URL is kept as an unvalidated string, and null or relative text is passed
			// through unchanged.
			get { return GetPropertyValue<string>(PropType.TaskPropertiesExitUrl); }
			set { SetPropertyValue(PropType.TaskPropertiesExitUrl, value); }
		}

		public string TaskPropertiesIconFileName
		{
			get { return GetPropertyValue<string>(PropType.TaskPropertiesIconFileName); }
			set { SetPropertyValue(PropType.TaskPropertiesIconFileName, value); }
		}

		public bool TaskPropertiesRcmdiClosetask
		{
			get { return GetPropertyValue<bool>(PropType.TaskPropertiesRcmdiClosetask); }
			set { SetPropertyValue(PropType.TaskPropertiesRcmdiClosetask, value); }
		}

		public bool TaskPropertiesResidentTask
		{
			get { return GetPropertyValue<bool>(PropType.TaskPropertiesResidentTask); }
			set { SetPropertyValue(PropType.TaskPropertiesResidentTask, value); }
		}

		public ulong TaskPropertiesRecordEventInterval
		{
			// The record event interval shares the ulong type with TaskPropertiesChunkSize, so
			// either value can be assigned to the other without a cast.
			get { return GetPropertyValue<ulong>(PropType.TaskPropertiesRecordEventInterval); }
			set { SetPropertyValue(PropType.TaskPropertiesRecordEventInterval, value); }
		}

		public long TaskPropertiesRecordPerPage
		{
			// Records per page is a signed long, unlike the two ulong counts near it. A value such
			// as -1 is stored unchanged, and comparing it with TaskPropertiesChunkSize needs an
			// explicit conversion, because C# has no implicit conversion between long and ulong.
			get { return GetPropertyValue<long>(PropType.TaskPropertiesRecordPerPage); }
			set { SetPropertyValue(PropType.TaskPropertiesRecordPerPage, value); }
		}

		public bool TaskPropertiesPreloadView
		{
			get { return GetPropertyValue<bool>(PropType.TaskPropertiesPreloadView); }
			set { SetPropertyValue(PropType.TaskPropertiesPreloadView, value); }
		}

		public bool TaskPropertiesIndexOptimization
		{
			get { return GetPropertyValue<bool>(PropType.TaskPropertiesIndexOptimization); }
			set { SetPropertyValue(PropType.TaskPropertiesIndexOptimization, value); }
		}

        // Trigger
        public com.torrimex.util.TriggerType TriggerType
        {
            // The trigger kind is stored as the TriggerType enum and its value as a separate
            // string under TriggerValue. No check here ties the text to the kind, so each can be
            // set without the other.
            get { return GetPropertyValue<com.torrimex.util.TriggerType>(PropType.TriggerType); }
            set { SetPropertyValue(PropType.TriggerType, value); }
        }

        public string TriggerValue
        {
            get { return GetPropertyValue<string>(PropType.TriggerValue); }
            set { SetPropertyValue(PropType.TriggerValue, value); }
        }

        // Dataview
		public bool Dataviewcontrol
		{
			// The dataview switch and its field list, DataviewcontrolFields, are separate keys.
			// Setting the list does not turn the switch on.
			get { return GetPropertyValue<bool>(PropType.Dataviewcontrol); }
			set { SetPropertyValue(PropType.Dataviewcontrol, value); }
		}

        public string DataviewcontrolFields
		{
			get { return GetPropertyValue<string>(PropType.DataviewcontrolFields); }
			set { SetPropertyValue(PropType.DataviewcontrolFields, value); }
		}

        // Mobile
		public bool PopUp
		{
			// The mobile group starts here. Like every accessor in this file, PopUp stores a
			// single typed value under its own key and applies no platform check.
			get { return GetPropertyValue<bool>(PropType.PopUp); }
			set { SetPropertyValue(PropType.PopUp, value); }
		}

		public com.torrimex.util.OrientationLock OrientationLock
		{
			get { return GetPropertyValue<com.torrimex.util.OrientationLock>(PropType.OrientationLock); }
			set { SetPropertyValue(PropType.OrientationLock, value); }
		}

		public com.torrimex.util.EnterAnimation EnterAnimation
		{
			// Enter and exit animations are two separate enum types under two keys, so a value of
			// one enum cannot be assigned to the other property without a cast.
			get { return GetPropertyValue<com.torrimex.util.EnterAnimation>(PropType.EnterAnimation); }
			set { SetPropertyValue(PropType.EnterAnimation, value); }
		}

		public com.torrimex.util.ExitAnimation ExitAnimation
		{
			get { return GetPropertyValue<com.torrimex.util.ExitAnimation>(PropType.ExitAnimation); }
			set { SetPropertyValue(PropType.ExitAnimation, value); }
		}

		public Utils.ComplexIsn NavigationDrawerMenu
		{
			// The menu is held as a Utils.ComplexIsn value rather than as a menu object.
			// ActionBarMenu, ZoomButtonTooltip and JsonDefinition are typed the same way.
			get { return GetPropertyValue<Utils.ComplexIsn>(PropType.NavigationDrawerMenu); }
			set { SetPropertyValue(PropType.NavigationDrawerMenu, value); }
		}

		public long TitleBarColor
		{
			// Colors in this file are typed long, and widths and CornerRadius are ulong. A color
			// property therefore accepts a negative number, while a width property rejects one at
			// compile time unless it is cast.
			get { return GetPropertyValue<long>(PropType.TitleBarColor); }
			set { SetPropertyValue(PropType.TitleBarColor, value); }
		}

		public ulong MobileBorderWidth
		{
			// The border width, BorderFocusWidth and CornerRadius are ulong, so the smallest value
			// they can take is 0.
			get { return GetPropertyValue<ulong>(PropType.MobileBorderWidth); }
			set { SetPropertyValue(PropType.MobileBorderWidth, value); }
		}

		public long BorderColor
		{
			get { return GetPropertyValue<long>(PropType.BorderColor); }
			set { SetPropertyValue(PropType.BorderColor, value); }
		}

		public ulong BorderFocusWidth
		{
			get { return GetPropertyValue<ulong>(PropType.BorderFocusWidth); }
			set { SetPropertyValue(PropType.BorderFocusWidth, value); }
		}

		public long BorderFocusColor
		{
			get { return GetPropertyValue<long>(PropType.BorderFocusColor); }
			set { SetPropertyValue(PropType.BorderFocusColor, value); }
		}

		public ulong CornerRadius
		{
			get { return GetPropertyValue<ulong>(PropType.CornerRadius); }
			set { SetPropertyValue(PropType.CornerRadius, value); }
		}

		public bool OpenPicker
		{
			get { return GetPropertyValue<bool>(PropType.OpenPicker); }
			set { SetPropertyValue(PropType.OpenPicker, value); }
		}

		public com.torrimex.util.OpenEditDialog OpenEditDialog
		{
			// OpenEditDialog is read as an enum of the same name. OpenPicker just above is a plain
			// bool under a different key.
			get { return GetPropertyValue<com.torrimex.util.OpenEditDialog>(PropType.OpenEditDialog); }
			set { SetPropertyValue(PropType.OpenEditDialog, value); }
		}

		public bool DefaultAlignment
		{
			get { return GetPropertyValue<bool>(PropType.DefaultAlignment); }
			set { SetPropertyValue(PropType.DefaultAlignment, value); }
		}

		public string Hint
		{
			get { return GetPropertyValue<string>(PropType.Hint); }
			set { SetPropertyValue(PropType.Hint, value); }
		}

		public com.torrimex.util.KeyboardTypes KeyboardType
		{
			// The property name is singular, but the type argument is the plural KeyboardTypes
			// enum. Changing either type means changing both the property's declared type and the
			// GetPropertyValue argument, since they have to match for the code to compile.
			get { return GetPropertyValue<com.torrimex.util.KeyboardTypes>(PropType.KeyboardType); }
			set { SetPropertyValue(PropType.KeyboardType, value); }
		}

		public com.torrimex.util.KeyboardReturnKeys KeyboardReturnKey
		{
			// The return key is a separate enum key from KeyboardType. Setting the keyboard type
			// leaves it as it was.
			get { return GetPropertyValue<com.torrimex.util.KeyboardReturnKeys>(PropType.KeyboardReturnKey); }
			set { SetPropertyValue(PropType.KeyboardReturnKey, value); }
		}

		public bool AllowSuggestions
		{
			get { return GetPropertyValue<bool>(PropType.AllowSuggestions); }
			set { SetPropertyValue(PropType.AllowSuggestions, value); }
		}

		public string MobileImageListFileName
		{
			get { return GetPropertyValue<string>(PropType.MobileImageListFileName); }
			set { SetPropertyValue(PropType.MobileImageListFileName, value); }
		}

		public long TitleColor
		{
			get { return GetPropertyValue<long>(PropType.TitleColor); }
			set { SetPropertyValue(PropType.TitleColor, value); }
		}

		public long FocusColor
		{
			get { return GetPropertyValue<long>(PropType.FocusColor); }
			set { SetPropertyValue(PropType.FocusColor, value); }
		}

		public bool SwipeRefresh
		{
			get { return GetPropertyValue<bool>(PropType.SwipeRefresh); }
			set { SetPropertyValue(PropType.SwipeRefresh, value); }
		}

		public ushort FramesLayout
		{
			// FramesLayout is a ushort, from 0 to 65535. An int value needs a cast, and an
			// unchecked (ushort)70000 becomes 4464 because 70000 − 65536 = 4464.
			get { return GetPropertyValue<ushort>(PropType.FramesLayout); }
			set { SetPropertyValue(PropType.FramesLayout, value); }
		}

        public string DisplayName
		{
			// DisplayName and TaskVarDisplayName are different keys. Writing one does not fill in
			// the other.
			get { return GetPropertyValue<string>(PropType.DisplayName); }
			set { SetPropertyValue(PropType.DisplayName, value); }
		}

		public string TaskVarDisplayName
		{
			get { return GetPropertyValue<string>(PropType.TaskVarDisplayName); }
			set { SetPropertyValue(PropType.TaskVarDisplayName, value); }
		}

		public Utils.ComplexIsn ActionBarMenu
		{
			get { return GetPropertyValue<Utils.ComplexIsn>(PropType.ActionBarMenu); }
			set { SetPropertyValue(PropType.ActionBarMenu, value); }
		}

		public bool TopBorderMargin
		{
			// Despite what the name suggests, this is a bool switch under its own key, not a size.
			get { return GetPropertyValue<bool>(PropType.TopBorderMargin); }
			set { SetPropertyValue(PropType.TopBorderMargin, value); }
		}

		// Tab
		public long DividerColor
		{
			// The tab group's colors are long values, like every other color in this file.
			get { return GetPropertyValue<long>(PropType.DividerColor); }
			set { SetPropertyValue(PropType.DividerColor, value); }
		}

		public long HotTrackColor
		{
			get { return GetPropertyValue<long>(PropType.HotTrackColor); }
			set { SetPropertyValue(PropType.HotTrackColor, value); }
		}

		// Table
		public bool ColAllowFiltering
		{
			// The table group starts here. The column filtering switch is only a bool stored under
			// its own key.
			get { return GetPropertyValue<bool>(PropType.ColAllowFiltering); }
			set { SetPropertyValue(PropType.ColAllowFiltering, value); }
		}

		public bool FillWidth
		{
			get { return GetPropertyValue<bool>(PropType.FillWidth); }
			set { SetPropertyValue(PropType.FillWidth, value); }
		}

		public ushort TitlePadding
		{
			// Padding is a ushort, so values above 65535 or below 0 do not fit without an explicit
			// cast.
			get { return GetPropertyValue<ushort>(PropType.TitlePadding); }
			set { SetPropertyValue(PropType.TitlePadding, value); }
		}

		public com.torrimex.util.AlignmentTypeHori V11HorizontalAlignment
		{
			// Read and written as the AlignmentTypeHori enum. DefaultAlignment earlier is a
			// separate bool key.
			get { return GetPropertyValue<com.torrimex.util.AlignmentTypeHori>(PropType.V11HorizontalAlignment); }
			set { SetPropertyValue(PropType.V11HorizontalAlignment, value); }
		}

		public long HintColor
		{
			get { return GetPropertyValue<long>(PropType.HintColor); }
			set { SetPropertyValue(PropType.HintColor, value); }
		}

		public bool MultiColumnDisplay
		{
			get { return GetPropertyValue<bool>(PropType.MultiColumnDisplay); }
			set { SetPropertyValue(PropType.MultiColumnDisplay, value); }
		}

		public ulong UdpType
		{
			// UdpType is a raw ulong, not an enum, so any number is accepted here without a range
			// check.
			get { return GetPropertyValue<ulong>(PropType.UdpType); }
			set { SetPropertyValue(PropType.UdpType, value); }
		}

		public long SelectedTabColor
		{
			get { return GetPropertyValue<long>(PropType.SelectedTabColor); }
			set { SetPropertyValue(PropType.SelectedTabColor, value); }
		}

		public long V11Color
		{
			get { return GetPropertyValue<long>(PropType.V11Color); }
			set { SetPropertyValue(PropType.V11Color, value); }
		}

		public ushort PersistentFormStateVersion
		{
			// Stored as a ushort. Code that compares it with an int gets implicit widening, but
			// writing an int into it needs a cast.
			get { return GetPropertyValue<ushort>(PropType.PersistentFormStateVersion); }
			set { SetPropertyValue(PropType.PersistentFormStateVersion, value); }
		}

		public long InactiveRowHighlightColor
		{
			get { return GetPropertyValue<long>(PropType.InactiveRowHighlightColor); }
			set { SetPropertyValue(PropType.InactiveRowHighlightColor, value); }
		}

		public long RowBgColor
		{
			get { return GetPropertyValue<long>(PropType.RowBgColor); }
			set { SetPropertyValue(PropType.RowBgColor, value); }
		}

		public bool ShowEllipisis
		{
			get { return GetPropertyValue<bool>(PropType.ShowEllipisis); }
			set { SetPropertyValue(PropType.ShowEllipisis, value); }
		}

		public com.torrimex.util.ScrollBarThumbType ScrollBarThumb
		{
			// The property is named ScrollBarThumb, but its type is the ScrollBarThumbType enum.
			// Both the getter and the setter use that enum.
			get { return GetPropertyValue<com.torrimex.util.ScrollBarThumbType>(PropType.ScrollBarThumb); }
			set { SetPropertyValue(PropType.ScrollBarThumb, value); }
		}

		public string AccessibilityText
		{
			// Accessibility text is an unvalidated string and is passed through as given.
			get { return GetPropertyValue<string>(PropType.AccessibilityText); }
			set { SetPropertyValue(PropType.AccessibilityText, value); }
		}

		// Web
		public MagicPropListBase ModelWebClient
		{
			// The value is itself a MagicPropListBase, so one property list can carry another. A
			// nested setting is read in two steps, as in ModelWebClient.HtmlStyle, and that second
			// step throws NullReferenceException if the stored value is null.
			get { return GetPropertyValue<MagicPropListBase>(PropType.ModelWebClient); }
			set { SetPropertyValue(PropType.ModelWebClient, value); }
		}

		public MagicPropListBase ModelWebClientTbl
		{
			// The table web client model is a separate nested list under its own key. It is not
			// derived from ModelWebClient.
			get { return GetPropertyValue<MagicPropListBase>(PropType.ModelWebClientTbl); }
			set { SetPropertyValue(PropType.ModelWebClientTbl, value); }
		}

		public com.torrimex.util.TableWebStyle WebStyle
		{
			// WebStyle is the TableWebStyle enum. The free-form HtmlStyle and HtmlClasses strings
			// that follow are separate keys.
			get { return GetPropertyValue<com.torrimex.util.TableWebStyle>(PropType.WebStyle); }
			set { SetPropertyValue(PropType.WebStyle, value); }
		}

        public string HtmlStyle
		{
			get { return GetPropertyValue<string>(PropType.HtmlStyle); }
			set { SetPropertyValue(PropType.HtmlStyle, value); }
		}

		public string HtmlClasses
		{
			get { return GetPropertyValue<string>(PropType.HtmlClasses); }
			set { SetPropertyValue(PropType.HtmlClasses, value); }
		}

		public bool IsRouterOutlet
		{
			// The routing switches IsRouterOutlet, IsRoute, CallOprIsRoute, ExposedToRoute and
			// DefaultOutlet are independent bool keys. This file does not enforce any combination
			// of them.
			get { return GetPropertyValue<bool>(PropType.IsRouterOutlet); }
			set { SetPropertyValue(PropType.IsRouterOutlet, value); }
		}

		public bool IsRoute
		{
			get { return GetPropertyValue<bool>(PropType.IsRoute); }
			set { SetPropertyValue(PropType.IsRoute, value); }
		}

		public bool CallOprIsRoute
		{
			get { return GetPropertyValue<bool>(PropType.CallOprIsRoute); }
			set { SetPropertyValue(PropType.CallOprIsRoute, value); }
		}

		public string RoutePath
		{
			// The route path is passed through as raw text. The route's parameters sit under
			// RouteParams, a separate string key.
			get { return GetPropertyValue<string>(PropType.RoutePath); }
			set { SetPropertyValue(PropType.RoutePath, value); }
		}

		public bool ExposedToRoute
		{
			get { return GetPropertyValue<bool>(PropType.ExposedToRoute); }
			set { SetPropertyValue(PropType.ExposedToRoute, value); }
		}

		public bool DefaultOutlet
		{
			get { return GetPropertyValue<bool>(PropType.DefaultOutlet); }
			set { SetPropertyValue(PropType.DefaultOutlet, value); }
		}

		public object CustomProperties
		{
			// Typed as object, so GetPropertyValue<object> returns whatever was stored with no
			// conversion in this accessor. Callers have to check and cast the runtime type
			// themselves.
			get { return GetPropertyValue<object>(PropType.CustomProperties); }
			set { SetPropertyValue(PropType.CustomProperties, value); }
		}

		public string RouteParams
		{
			get { return GetPropertyValue<string>(PropType.RouteParams); }
			set { SetPropertyValue(PropType.RouteParams, value); }
		}

		public bool ExposedToClient
		{
			get { return GetPropertyValue<bool>(PropType.ExposedToClient); }
			set { SetPropertyValue(PropType.ExposedToClient, value); }
		}

		public bool BlockUi
		{
			// BlockUi is a bool key, independent of IsModal further down.
			get { return GetPropertyValue<bool>(PropType.BlockUi); }
			set { SetPropertyValue(PropType.BlockUi, value); }
		}

		// (V2E)
		public long DisabledColor
		{
			// The V2E group starts here. The disabled color is a long, like the other colors.
			get { return GetPropertyValue<long>(PropType.DisabledColor); }
			set { SetPropertyValue(PropType.DisabledColor, value); }
		}

		public bool ShowZoomButton
		{
			get { return GetPropertyValue<bool>(PropType.ShowZoomButton); }
			set { SetPropertyValue(PropType.ShowZoomButton, value); }
		}

		public long ConnectedZoomControl
		{
			// The connected zoom control is stored as a long number, not as an object reference.
			// Nothing in this accessor resolves or checks it.
			get { return GetPropertyValue<long>(PropType.ConnectedZoomControl); }
			set { SetPropertyValue(PropType.ConnectedZoomControl, value); }
		}

		public com.torrimex.util.CtrlButtonTypeGui ZoomButtonStyle
		{
			// The zoom button style uses the CtrlButtonTypeGui enum, while its image file and
			// color are separate string and long keys.
			get { return GetPropertyValue<com.torrimex.util.CtrlButtonTypeGui>(PropType.ZoomButtonStyle); }
			set { SetPropertyValue(PropType.ZoomButtonStyle, value); }
		}

		public string ZoomButtonImageFile
		{
			get { return GetPropertyValue<string>(PropType.ZoomButtonImageFile); }
			set { SetPropertyValue(PropType.ZoomButtonImageFile, value); }
		}

		public long ZoomButtonColor
		{
			get { return GetPropertyValue<long>(PropType.ZoomButtonColor); }
			set { SetPropertyValue(PropType.ZoomButtonColor, value); }
		}

		public com.torrimex.util.MgAutocompleteMode AutocompleteMode
		{
			// AutocompleteMode is the MgAutocompleteMode enum. AutocompleteModeForWc at the end of
			// the file is a separate bool key.
			get { return GetPropertyValue<com.torrimex.util.MgAutocompleteMode>(PropType.AutocompleteMode); }
			set { SetPropertyValue(PropType.AutocompleteMode, value); }
		}

		public short NumberFrozenColumns
		{
			// NumberFrozenColumns is a signed short, from -32768 to 32767, so the type allows
			// negative counts. AllowFreezingColumns is a separate bool key and is not checked
			// here.
			get { return GetPropertyValue<short>(PropType.NumberFrozenColumns); }
			set { SetPropertyValue(PropType.NumberFrozenColumns, value); }
		}

		public bool AllowFreezingColumns
		{
			get { return GetPropertyValue<bool>(PropType.AllowFreezingColumns); }
			set { SetPropertyValue(PropType.AllowFreezingColumns, value); }
		}

		public bool AutoDropDown
		{
			get { return GetPropertyValue<bool>(PropType.AutoDropDown); }
			set { SetPropertyValue(PropType.AutoDropDown, value); }
		}

		public long FrozenColumnsDivColor
		{
			// The divider color for frozen columns is a long, like the other color keys.
			get { return GetPropertyValue<long>(PropType.FrozenColumnsDivColor); }
			set { SetPropertyValue(PropType.FrozenColumnsDivColor, value); }
		}

		public bool KeepAwake
		{
			get { return GetPropertyValue<bool>(PropType.KeepAwake); }
			set { SetPropertyValue(PropType.KeepAwake, value); }
		}

		public Utils.ComplexIsn ZoomButtonTooltip
		{
			// The tooltip is held as a Utils.ComplexIsn rather than as text, so a plain string
			// cannot be assigned to it directly.
			get { return GetPropertyValue<Utils.ComplexIsn>(PropType.ZoomButtonTooltip); }
			set { SetPropertyValue(PropType.ZoomButtonTooltip, value); }
		}

		public bool OwnerDrawn
		{
			get { return GetPropertyValue<bool>(PropType.OwnerDrawn); }
			set { SetPropertyValue(PropType.OwnerDrawn, value); }
		}

		public bool AllowZoom
		{
			get { return GetPropertyValue<bool>(PropType.AllowZoom); }
			set { SetPropertyValue(PropType.AllowZoom, value); }
		}

		public object CustomValidators
		{
			// Like CustomProperties, this is typed object and its runtime type is not checked on
			// get or set.
			get { return GetPropertyValue<object>(PropType.CustomValidators); }
			set { SetPropertyValue(PropType.CustomValidators, value); }
		}

		/// <summary>
		/// BindingLevel is read back as the com.torrimex.util.BindingLevel enum. Values written
		/// through other paths must have been stored as that same type for the read to match.
		/// </summary>
		public com.torrimex.util.BindingLevel BindingLevel
		{
			get { return GetPropertyValue<com.torrimex.util.BindingLevel>(PropType.BindingLevel); }
			set { SetPropertyValue(PropType.BindingLevel, value); }
		}

        public ushort V11StaticType
		{
			// V11StaticType is a raw ushort, not an enum, so values from 0 to 65535 all pass
			// through unchanged.
			get { return GetPropertyValue<ushort>(PropType.V11StaticType); }
			set { SetPropertyValue(PropType.V11StaticType, value); }
		}

		public bool UseDefaultWidth
		{
			get { return GetPropertyValue<bool>(PropType.UseDefaultWidth); }
			set { SetPropertyValue(PropType.UseDefaultWidth, value); }
		}

		public bool ServerReadAhead
		{
			// ServerReadAhead is an independent bool key. Nothing here links it to
			// TaskPropertiesPreloadView.
			get { return GetPropertyValue<bool>(PropType.ServerReadAhead); }
			set { SetPropertyValue(PropType.ServerReadAhead, value); }
		}

		public bool IsModal
		{
			get { return GetPropertyValue<bool>(PropType.IsModal); }
			set { SetPropertyValue(PropType.IsModal, value); }
		}

		public bool WrapText
		{
			get { return GetPropertyValue<bool>(PropType.WrapText); }
			set { SetPropertyValue(PropType.WrapText, value); }
		}

		public Utils.ComplexIsn JsonDefinition
		{
			// The JSON definition is held as a Utils.ComplexIsn value, not as JSON text, so it is
			// never parsed here.
			get { return GetPropertyValue<Utils.ComplexIsn>(PropType.JsonDefinition); }
			set { SetPropertyValue(PropType.JsonDefinition, value); }
		}

		public bool AutocompleteModeForWc
		{
			// This bool and the AutocompleteMode enum are separate keys, and setting one leaves
			// the other unchanged.
			get { return GetPropertyValue<bool>(PropType.AutocompleteModeForWc); }
			set { SetPropertyValue(PropType.AutocompleteModeForWc, value); }
		}
	}
}
