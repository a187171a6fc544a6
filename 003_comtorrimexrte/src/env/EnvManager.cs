using System;
using System.Text;
using com.torrimex.unipaas;
using com.torrimex.unipaas.management.env;
using com.torrimex.unipaas.util;
using com.torrimex.util;

namespace com.torrimex.rte.env
{
	/// <summary>
	/// Environment variables manager
	/// Instead of C's environment variables, engine2 has a global array of
	/// variables. This is done to enable multi-task tasks.
	/// This class replaces direct access by the engine to environment variables.
	/// Environment consts that are const through the entire process lifetime are
	/// redirected to the class PrgEnv (between the others, PrgEnv is a global
	/// array of variables).
	/// </summary>
	class Environment: com.torrimex.unipaas.management.env.IEnvironment {

		/// <summary>
		/// A value of 0 means not yet read; the code page is fetched from the core once and then
		/// cached.
		/// </summary>
		private int _codePage;

		/// <summary>
		/// returns the default language of the executer application (MAGIC_ENV in v9). 
		/// </summary>
		public char Language
		{
			get {
				return RTEmanager.CoreExecutor.GetLanguage();
			}
		}

		/// <summary>
		/// Special Numpad+ will be sent as char (its better to ignore it). 
		/// use this flag to handle decimal separator or other char
		/// </summary>
		public Boolean SpecialNumpadPlusChar
		{
			get;
			set;
		}

		/// <summary>
		/// if 'true' moving a control forward or backwards in the z order will create a zorder list
		/// that is different from the way it was handled in the past.
		/// </summary>
		public Boolean SpecialOldZorder
		{
			get;
			set;
		}

		// this special is used when Maximizing the active form, restore back its original pos if is should be maximized or not
		public Boolean SpecialRestoreMaximizedForm
		{
			get;
			set;
		}

		// this special is used to show focus color in radio buttons (black is the default)
		public Boolean SpecialUseColorForRadio
		{
			get;
			set;
		}

		// this special is used to align text for SHIFT & Right alignments:
		// when 'true' special the text will be aligned to the edit bounderies. when false the edit will be sized accordding to text.
		public Boolean SpecialEditShiftRightAligned
		{
			get;
			set;
		}

		// this special is to support the removal of gaining focus effect on edit controls and bgcolor
		public Boolean SpecialIgnoreBGinModify
		{
			get;
			set;
		}

		// this special that shows or hides the border in combo boxes
		public Boolean SpecialComboShowBorder
		{
			get;
			set;
		}

		public Boolean IgnoreReplaceDecimalSeparator
		{
			get;
			set;
		}

		/// <summary>
		/// mode of current date
		/// </summary>
		///  <returns>Returns date mode.</returns>
		public char GetDateMode(int compIdx)
		{
			return RTEmanager.CoreExecutor.GetDateMode(compIdx);
		}


		/// <summary>
		/// returns the mode from CENTRUY keyword in MAGIC.INI in the current language section. 
		/// </summary>
		public int GetCentury(int compIdx)
		{
			return RTEmanager.CoreExecutor.GetCentury(compIdx);
		}


		/// <summary>
		/// returns date type from DATE keyword in MAGIC.INI in the current language section.
		/// </summary>
		public char GetDate()
		{
			return RTEmanager.CoreExecutor.GetDate();
		}

		/// <summary>
		/// This special decides whether the CheckBox,Radio,Frame and Image controls will be rendered as
		/// Line/Rectangle if set to true. By default the value is 1 for mobile
		/// </summary>
		/// <returns></returns>
		internal bool GetSpecialRenderEditAndTextAsControls()
		{
			return RTEmanager.CoreExecutor.GetSpecialRenderEditAndTextAsControls();
		}

		/// <summary>
		/// returns time type from TIME keyword in MAGIC.INI in the current language section.
		/// </summary>
		public char GetTime()
		{
			return RTEmanager.CoreExecutor.GetTime();
		}


		/// <summary>
		/// returns decimal type from DECIMAL keyword in MAGIC.INI in the current language section.
		/// </summary>
		public char GetDecimal()
		{
			return RTEmanager.CoreExecutor.GetDecimal();
		}

		public bool CanReplaceDecimalSeparator()
		{
			// When the local override is set, the answer is false without asking the core.
			if (IgnoreReplaceDecimalSeparator)
				return false;
			return RTEmanager.CoreExecutor.CanReplaceDecimalSeparator();
		}

		/// <summary>
		/// returns thousands type from THOUSANDS keyword in MAGIC.INI in the current language section.
		/// </summary>
		public char GetThousands()
		{
			return RTEmanager.CoreExecutor.GetThousands();
		}


		/// <summary>
		/// This function returns the default color for controls (in case it is not defined).
		/// The legacy product defined BLACK on BLACK for its controls default, 
		/// 11C does not support its.
		/// </summary>
		public int GetDefaultColor()
		{
			return RTEmanager.CoreExecutor.GetDefaultColor();
		}


		/// <summary>
		/// returns default color for focused controls
		/// </summary>
		public int GetDefaultFocusColor()
		{
			return RTEmanager.CoreExecutor.GetDefaultFocusColor();
		}


		/// <summary>
		/// This function returns the default color for disabled controls
		/// </summary>
		public int GetDefaultDisabledColor()
		{
			return RTEmanager.CoreExecutor.GetDefaultDisabledColor();
		}



		/// <summary>
		/// This funcrion return the GUID that identifies the MSPlugin, used for GXI file location page
		/// </summary>
		public string GetGUID()
		{
			return RTEmanager.CoreExecutor.GetGUID();
		}

		/// <summary>
		/// This funcrion return the directory where the controls persistency files are saved
		/// </summary>
		public string GetControlsPersistencyPath()
		{
			return RTEmanager.CoreExecutor.GetControlsPersistencyPath();
		}

		public bool GetImeAutoOff()
		{
			return RTEmanager.CoreExecutor.GetImeAutoOff();
		}


		public int GetTooltipTimeout()
		{
			return RTEmanager.CoreExecutor.GetTooltipTimeout();
		}


		/// <summary>
		/// determines whether left-aligned edits should have leading spaces in console
		/// </summary>
		public bool GetSpecialEditLeftAlign()
		{
			return RTEmanager.CoreExecutor.GetSpecialEditLeftAlign();
		}


		/// <summary>
		/// Returns as400 mode flag from LocalInfo
		/// </summary>
		public int GetLocalAs400Set()
		{
			// The flag '4' is read with 0 passed as the second argument.
			return RTEmanager.CoreExecutor.GetLocalMagicFlag('4', 0);
		}

		/// <summary>
		/// returns f (character) flag value from local section of magic.ini, false if error occured
		/// </summary>
		public bool GetLocalFlag(char f)
		{
			return (RTEmanager.CoreExecutor.GetLocalMagicFlag(f, 0) != 0);
		}

		/// <summary>
		/// returns f (character) flag value from local section of magic.ini. Returns -1 if the flag was not found
		/// </summary>
		public int GetLocalFlagInt(char f)
		{
			return RTEmanager.CoreExecutor.GetLocalMagicFlag(f, 0);
		}


		/// <summary>
		/// Param 69 of MAGIC section
		/// </summary>
		/// <returns></returns>
		public int GetSignificantNumSize()
		{
			return RTEmanager.CoreExecutor.GetSignificantNumSize();
		}


		public int GetDebugLevel()
		{
			return RTEmanager.CoreExecutor.GetDebugLevel();	
		}



		public Encoding GetEncoding()
		{
			// A code page the core reports as 0 is not cached, so it is fetched again on every
			// call.
			if (_codePage == 0)
				_codePage = RTEmanager.CoreExecutor.GetCodePage();
			try
			{
				return Encoding.GetEncoding(_codePage);
			}
			catch (System.SystemException)
			{
				return null;
			} 
		}

		/// <summary>
		/// This always returns an empty string; the core is never consulted.
		/// </summary>
		public string ForwardSlashUsage
		{
			get
			{
				return string.Empty;
			}
		}

		public string GetDropUserFormats()
		{
			return RTEmanager.CoreExecutor.GetDropUserFormats(Manager.GetCurrentContextID());
		}

		/// <summary>
		/// Fills the Fonts table from an XML content
		/// </summary>
		internal static void FillFontsTable(string content)
		{

			// The content is encoded as UTF-8 bytes before being loaded into the fonts table.
			byte[] contentBytes = System.Text.Encoding.UTF8.GetBytes(content);
            Manager.GetFontsTable().FillFrom(contentBytes);
		}

		/// <summary>
		/// Fille the Colors table from an XML content
		/// </summary>
		/// <param name="content"></param>
		internal static void FillColorsTable(string content)
		{

			byte[] contentBytes = System.Text.Encoding.UTF8.GetBytes(content);
			Manager.GetColorsTable().FillFrom(contentBytes);
		}

		/// <summary>
		/// Access Test feature
		/// </summary>
		/// <returns></returns>
		internal bool GetAccessTest()
		{
			return RTEmanager.CoreExecutor.GetAccessTest();
		}

		/// <summary>
		/// Working with Windows Themes ? default is TRUE
		/// </summary>
		/// <returns></returns>
		internal bool GetWindowsXPThemes()
		{
			return RTEmanager.CoreExecutor.GetWindowsXPThemes();
		}

		/// <summary>
		/// Running in background mode ? mainly used with Task.Run command
		/// </summary>
		/// <returns></returns>
		internal bool GetBackgroundMode()
		{
			return RTEmanager.CoreExecutor.GetBackgroundMode();
		}

		/// <summary>
		/// Special_Eng_Logon keyword in Magic_ini.xml
		/// </summary>
		/// <returns></returns>
		public bool GetSpecialEngLogon()
		{
			return RTEmanager.CoreExecutor.GetSpecialEngLogon();
		}

		/// <summary>
		/// Special_Ignore_Btn_Format keyword in Magic_ini.xml
		/// </summary>
		/// <returns></returns>
		public bool GetSpecialIgnoreButtonFormat()
		{
			return RTEmanager.CoreExecutor.GetSpecialIgnoreButtonFormat();
		}

		/// <summary>
		/// Special_Text_Size_Factoring keyword in Magic_ini.xml
		/// </summary>
		public bool GetSpecialTextSizeFactoring()
		{
			return RTEmanager.CoreExecutor.GetSpecialTextSizeFactoring();
		}

		public bool GetSpecialFlatEditOnClassicTheme()
		{
			return RTEmanager.CoreExecutor.GetSpecialFlatEditOnClassicTheme();
		}

		public bool GetSpecialRadioSpacingV9Compatibility()
		{
			return RTEmanager.CoreExecutor.GetSpecialRadioSpacingV9Compatibility();
		}

		/// <summary>
		/// Language keyword in Magic.XML
		/// </summary>
		/// <returns>the language of the application</returns>
		public char GetLanguage()
		{
			return RTEmanager.CoreExecutor.GetLanguage();
		}

		public bool GetSpecialSwfControlNameProperty()
		{
			return RTEmanager.CoreExecutor.GetSpecialSwfControlNameProperty();
		}

		public bool GetSpecialLogInternalExceptions()
		{
			return RTEmanager.CoreExecutor.GetSpecialLogInternalExceptions();
		}

		public bool GetSpecialSwipeFlickeringRemoval()
		{
			return RTEmanager.CoreExecutor.GetSpecialSwipeFlickeringRemoval();
		}

		public bool GetSpecialOldZorder()
		{
			return RTEmanager.CoreExecutor.GetSpecialOldZorder();
		}

		public void AddExtraGengo()
		{
			StringBuilder sb = new StringBuilder(); 
			string extraGengo;
			// At most three extra entries are read, and the loop stops at the first empty one; for
			// example "A" and "B" followed by "" give "A;B".
			for (int i = 0; i < 3; ++i)
			{
				extraGengo = RTEmanager.CoreExecutor.GetExtraGengo(i);
				if (extraGengo.Length == 0)
					break;
				if (i > 0)
					sb.Append(";");
				sb.Append(extraGengo);
			}
			UtilDateJpn.getInstance().addExtraGengo(sb.ToString());			
		}

		public bool GetSpecialDisableMouseWheel()
		{
			return RTEmanager.CoreExecutor.GetSpecialDisableMouseWheel();
		}


		public bool GetSpecialLegacyTrimRange()
		{
			return RTEmanager.CoreExecutor.GetSpecialLegacyTrimRange();
		}

		public bool GetSpecialFirstRangeOnEmptyField()
		{
			return RTEmanager.CoreExecutor.GetSpecialFirstRangeOnEmptyField();
		}

		public bool GetSpecialUseBGColorForDisabledEdit()
		{
			return RTEmanager.CoreExecutor.GetSpecialUseBGColorForDisabledEdit();
		}

		/// <summary>
		/// This always returns false without asking the core.
		/// </summary>
		public bool GetSpecialAllowMinimizeAllModals()
		{
			return false;
		}

		public bool GetSpecialMainDisplayReevaluateOnVisibilityChange()
		{
			return RTEmanager.CoreExecutor.GetSpecialMainDisplayReevaluateOnVisibilityChange();
		}

		public bool GetSpecialAnsiBlobCheckNull()
		{
			return RTEmanager.CoreExecutor.GetSpecialAnsiBlobCheckNull();
		}

		/// <summary>
		/// This always returns false without asking the core.
		/// </summary>
		public bool GetSpecialValNewPolicy()
		{
			return false;
		}

		public bool GetSpecialTableReduceTitleHeight()
		{
			return RTEmanager.CoreExecutor.GetSpecialTableReduceTitleHeight();
		}

		public bool GetSpecialDotNetAllowZeroDate()
		{
			return RTEmanager.CoreExecutor.GetSpecialDotNetAllowZeroDate();
		}
		
		public bool GetSpecialReuseTableEditor()
		{
			return RTEmanager.CoreExecutor.GetSpecialReuseTableEditor();
		}

	} // end class Environment
} // end namespace
