/*
 * Two compile-time constants for the username pane: layer 1 and width 150.
 */
namespace com.torrimex.rte.util
{
	class RTEConstants
	{
		internal const int SB_USERNAME_PANE_LAYER = 1;
		internal const int SB_USERNAME_PANE_WIDTH = 150;
	}
}
