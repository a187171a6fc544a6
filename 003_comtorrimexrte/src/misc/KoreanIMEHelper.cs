using com.torrimex.util;

namespace com.torrimex.rte.misc
{
	/// <summary>
	/// Traces the keyboard events of the Korean input method when the default locale is Korean.
	/// </summary>
	internal static class KoreanIMEHelper
	{
		private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(KoreanIMEHelper));

		internal static bool isEnabled
		{
			get { return UtilStrByteMode.isLocaleDefLangKOR() && Log.IsDebugEnabled; }
		}

		internal static void LogAddKeyboardEvent(long contextID, int keyCode, bool isActChar, char chr,
			int im0, int im1, int im2, int im3, int im4, int im5, int im6, int im7)
		{
			Log.DebugFormat("AddKeyboardEvent ctx={0} key={1} actChar={2} chr={3} ime=({4},{5},{6},{7},{8},{9},{10},{11})",
				contextID, keyCode, isActChar, (int)chr, im0, im1, im2, im3, im4, im5, im6, im7);
		}
	}
}
