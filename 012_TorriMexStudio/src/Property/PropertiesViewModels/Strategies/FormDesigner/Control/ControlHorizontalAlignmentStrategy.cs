/*
 * Decides when horizontal alignment is locked or hidden for a control, from its model type and
 * text layout in the property list.
 */
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	public class ControlHorizontalAlignmentStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyVisible
	{
		#region ctor

		public ControlHorizontalAlignmentStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
		}

		#endregion ctor

		#region IPropertyReadOnly

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool readOnly = false;
			// && binds first: the property is locked for text controls with static lines, or for
			// any control with RTF text regardless of its type.
			if (list.ModelType.IsTextCtrl() && list.IsTextStaticLines() || list.IsRtfText())
			{
				readOnly = true;
			}
			if (list.ModelType.IsTab() && list.IsTabSysTabControl32())
            {
                readOnly = true;
            }
			
			return readOnly;
		}

		#endregion IPropertyReadOnly

		#region IPropertyVisible

		public bool IsVisible(bool defaultVisibility)
		{
			// RTF text is both locked above and hidden here; Gui0 group controls are hidden but
			// can still be edited.
			if (list.IsGui0GroupControl()||list.IsRtfText())
				return false;

			return defaultVisibility;
		}

		#endregion IPropertyVisible
	}
}
