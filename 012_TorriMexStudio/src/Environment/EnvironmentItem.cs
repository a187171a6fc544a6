/*
 * Holds the studio environment settings as a managed object and converts them to and from the
 * Bridge.StudioDllWrapper.ENVIRONMENT_ITEM structure through the two DataElementBase overrides.
 * ConvertFromDllElement fills the properties from a structure and reads the two string fields out
 * of native ANSI pointers through MarshalObject. ConvertToDllElement writes properties back and
 * allocates new ANSI copies for those strings. Loading LANGUAGE goes through its property setter,
 * so reading a structure can also set a language flag on CommonEnvironment. Apart from that
 * setter, the properties are plain auto-properties with no checks.
 */
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using TorriMex.Common.Utils;
namespace TorriMex.Studio.Environment
{
    public class EnvironmentItem : DataElementBase<Bridge.StudioDllWrapper.ENVIRONMENT_ITEM>
    {
        /// <summary>
        /// Backing field for LANGUAGE, kept apart from the property so that the setter can update
        /// CommonEnvironment while it stores the value.
        /// </summary>
        private char language;
        public bool IsNewToolkit { get; set; }
        public bool XXLNumeric { get; set; }
        /// <summary>
        /// 2,4,6,8
        /// </summary>
        public int PushButtonImagesNumber { get; set; }
        public bool UseWindowsXPThemes { get; set; }
        public bool SpecialFlatEditOnClassicTheme { get; set; }
        public bool SpecialRadioSpacingV9Compatibility { get; set; }
        public bool SpecialComChangeProps { get; set; }
        public bool IsFullToolkitSupport { get; set; }
        public bool SpecialLinkWriteAccess { get; set; }
        public bool DateYearLast { get; set; }
        public char LANGUAGE
        {
            get
            {
                return language;
            }
            set
            {
                // The value is stored before the checks, so any character is accepted. Only 'J',
                // 'C' and 'K' also set a flag; any other character changes just this field.
                language = value;

                // The comparisons are case-sensitive: 'J' sets CommonEnvironment.IsJapanese, while
                // 'j' falls through all three branches.
                if (language == 'J')
                {
                    CommonEnvironment.IsJapanese = true;
                }
                else if (language == 'C')
                {
                    CommonEnvironment.IsChinese = true;
                }
                else if (language == 'K')
                {
                    CommonEnvironment.IsKorean = true;
                }
            }
        }

        public string MagicRegistryKey { get; set; }
        public char TimeSeperate { get; set; }
        public bool DisableLocalFlags { get; set; }
        public char DecimalSeperator { get; set; }

        public bool IsFullTaskEditor { get; set; }

        public bool ExpressionAutoComplete { get; set; }
        public bool ExpressionSignatureHelp { get; set; }
        public string AuthoringToolPath { get; set; }
        public bool AllowTesting { get; set; }
        public bool TestUseOldTextbox { get; set; }
        public bool ShowCheckinScreen { get; set; }
        public bool ShowCheckoutScreen { get; set; }

        public bool SpecialUseColorForRadio { get; set; }
        public bool SpecialTable2dPrint { get; set; }
        public bool SpecialFormScalingByDefault { get; set; }
        public bool SpecialCheckBoxOwnerDraw { get; set; }

        public char ShortDescriptionChar { get; set; }
        public int ZoomButtonFont { get; set; }
        
        /// <summary>
        /// Every property keeps its default (false, 0, '\0' or null) until ConvertFromDllElement
        /// fills it.
        /// </summary>
        public EnvironmentItem()
        {
        }

        /// <summary>
        /// Copies the structure into the properties one field at a time. The LANGUAGE assignment is
        /// the one step that has an effect outside this object.
        /// </summary>
        protected override void ConvertFromDllElement(Bridge.StudioDllWrapper.ENVIRONMENT_ITEM dllElement)
        {
            IsNewToolkit = dllElement.IsNewToolkit;
            XXLNumeric = dllElement.XXLNumeric;
            PushButtonImagesNumber = dllElement.PushButtonImagesNumber;
            UseWindowsXPThemes = dllElement.UseWindowsXPThemes;
            SpecialRadioSpacingV9Compatibility =dllElement.SpecialRadioSpacingV9Compatibility;
            SpecialFlatEditOnClassicTheme = dllElement.SpecialFlatEditOnClassicTheme;
            SpecialComChangeProps = dllElement.SpecialComChangeProps;
            this.IsFullToolkitSupport = dllElement.IsFullToolkitSupport;
            this.SpecialLinkWriteAccess = dllElement.SpecialLinkWriteAccess;
            DateYearLast = dllElement.DateYearLast;
            // Assigned through the property rather than the field, so that loading a 'J', 'C' or
            // 'K' value also sets the matching CommonEnvironment flag.
            this.LANGUAGE = dllElement.LANGUAGE;
            // The structure carries this string as a native ANSI pointer, which
            // MarshalObject.UnmarshalAndFreeAnsi turns into a managed string.
            this.MagicRegistryKey = MarshalObject.UnmarshalAndFreeAnsi(dllElement.MagicRegistryKey);
            this.TimeSeperate = dllElement.TimeSeperate;
            this.DisableLocalFlags = dllElement.DisableLocalFlags;
            this.DecimalSeperator = dllElement.DecimalSeperator;

            this.IsFullTaskEditor = dllElement.IsFullTaskEditor;

            this.ExpressionAutoComplete = dllElement.ExpressionAutoComplete;
            this.ExpressionSignatureHelp = dllElement.ExpressionSignatureHelp;
            this.AuthoringToolPath = MarshalObject.UnmarshalAndFreeAnsi(dllElement.AuthoringToolPath);
            this.AllowTesting = dllElement.AllowTesting;
            this.TestUseOldTextbox = dllElement.TestUseOldTextbox;

            this.ShowCheckinScreen = dllElement.ShowCheckinScreen;
            this.ShowCheckoutScreen = dllElement.ShowCheckoutScreen;
            this.SpecialTable2dPrint = dllElement.SpecialTable2dPrint;
            this.SpecialUseColorForRadio = dllElement.SpecialUseColorForRadio;

            this.SpecialFormScalingByDefault = dllElement.SpecialFormScalingByDefault;
            this.SpecialCheckBoxOwnerDraw = dllElement.SpecialCheckBoxOwnerDraw;
            this.ShortDescriptionChar = dllElement.ShortDescriptionChar;
            this.ZoomButtonFont = dllElement.ZoomButtonFont;
        }

        /// <summary>
        /// Writes the properties listed below into the given structure field by field, in the
        /// reverse direction of ConvertFromDllElement.
        /// </summary>
        protected override void ConvertToDllElement(Bridge.StudioDllWrapper.ENVIRONMENT_ITEM dllElement)
        {
            dllElement.IsNewToolkit = IsNewToolkit;
            dllElement.XXLNumeric = XXLNumeric;
            dllElement.PushButtonImagesNumber = PushButtonImagesNumber;
            dllElement.UseWindowsXPThemes = UseWindowsXPThemes;
            dllElement.SpecialFlatEditOnClassicTheme = SpecialFlatEditOnClassicTheme;
            dllElement.SpecialRadioSpacingV9Compatibility = SpecialRadioSpacingV9Compatibility;
            dllElement.SpecialComChangeProps = SpecialComChangeProps;
            dllElement.IsFullToolkitSupport = IsFullToolkitSupport;
            dllElement.SpecialLinkWriteAccess = SpecialLinkWriteAccess;
            dllElement.DateYearLast = DateYearLast;
            // Only the stored character is copied; unlike loading, this step leaves
            // CommonEnvironment alone.
            dllElement.LANGUAGE = LANGUAGE;
            // Marshal.StringToCoTaskMemAnsi allocates a new ANSI copy in COM task memory on each
            // call, and a null MagicRegistryKey yields IntPtr.Zero.
            dllElement.MagicRegistryKey = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(MagicRegistryKey);
            dllElement.TimeSeperate = TimeSeperate;
            dllElement.DisableLocalFlags = DisableLocalFlags;
            dllElement.DecimalSeperator = DecimalSeperator;

            dllElement.IsFullTaskEditor = IsFullTaskEditor;

            dllElement.ExpressionAutoComplete = ExpressionAutoComplete;
            dllElement.ExpressionSignatureHelp = ExpressionSignatureHelp;
            // Uses the same conversion as MagicRegistryKey: a fresh ANSI buffer in COM task
            // memory, or IntPtr.Zero when AuthoringToolPath is null.
            dllElement.AuthoringToolPath = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(AuthoringToolPath);

            dllElement.ShowCheckinScreen = ShowCheckinScreen;
            dllElement.ShowCheckoutScreen = ShowCheckoutScreen;
            dllElement.SpecialUseColorForRadio = SpecialUseColorForRadio;
            dllElement.ShortDescriptionChar = ShortDescriptionChar;
            dllElement.ZoomButtonFont = ZoomButtonFont;
        }
    }
}
