/*
 * Zoom parameter: either none or a quick expression.
 */
namespace TorriMex.Studio.Forms
{
	public enum ZoomParameter
	{
		None,
		QuickExpression,
	}
}
