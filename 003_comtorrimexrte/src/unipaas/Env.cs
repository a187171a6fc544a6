// Part of the runtime's managed GUI framework (com.torrimex.unipaas), written here because only
// 003 uses it: the environment settings the GUI layer reads; the runtime implements them.
using System;
using System.Text;

namespace com.torrimex.unipaas.management.env
{
	public interface IEnvironment
	{
		char Language { get; }
		Boolean SpecialNumpadPlusChar { get; set; }
		Boolean SpecialOldZorder { get; set; }
		Boolean SpecialRestoreMaximizedForm { get; set; }
		Boolean SpecialUseColorForRadio { get; set; }
		Boolean SpecialEditShiftRightAligned { get; set; }
		Boolean SpecialIgnoreBGinModify { get; set; }
		Boolean SpecialComboShowBorder { get; set; }
		Boolean IgnoreReplaceDecimalSeparator { get; set; }
		char GetDateMode(int compIdx);
		int GetCentury(int compIdx);
		char GetDate();
		char GetTime();
		char GetDecimal();
		bool CanReplaceDecimalSeparator();
		char GetThousands();
		int GetDefaultColor();
		int GetDefaultFocusColor();
		int GetDefaultDisabledColor();
		string GetGUID();
		string GetControlsPersistencyPath();
		bool GetImeAutoOff();
		int GetTooltipTimeout();
		bool GetSpecialEditLeftAlign();
		int GetLocalAs400Set();
		bool GetLocalFlag(char f);
		int GetLocalFlagInt(char f);
		int GetSignificantNumSize();
		int GetDebugLevel();
		Encoding GetEncoding();
		string ForwardSlashUsage { get; }
		string GetDropUserFormats();
		bool GetSpecialEngLogon();
		bool GetSpecialIgnoreButtonFormat();
		bool GetSpecialTextSizeFactoring();
		bool GetSpecialFlatEditOnClassicTheme();
		bool GetSpecialRadioSpacingV9Compatibility();
		char GetLanguage();
		bool GetSpecialSwfControlNameProperty();
		bool GetSpecialLogInternalExceptions();
		bool GetSpecialSwipeFlickeringRemoval();
		bool GetSpecialOldZorder();
		void AddExtraGengo();
		bool GetSpecialDisableMouseWheel();
		bool GetSpecialLegacyTrimRange();
		bool GetSpecialFirstRangeOnEmptyField();
		bool GetSpecialUseBGColorForDisabledEdit();
		bool GetSpecialAllowMinimizeAllModals();
		bool GetSpecialMainDisplayReevaluateOnVisibilityChange();
		bool GetSpecialAnsiBlobCheckNull();
		bool GetSpecialValNewPolicy();
		bool GetSpecialTableReduceTitleHeight();
		bool GetSpecialDotNetAllowZeroDate();
		bool GetSpecialReuseTableEditor();
	}
}
