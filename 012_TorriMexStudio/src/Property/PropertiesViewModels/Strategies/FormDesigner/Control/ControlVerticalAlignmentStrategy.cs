/*
 * Decides when vertical alignment is locked or hidden for a control, from its model type, text
 * layout, column title and 3D style.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	public class ControlVerticalAlignmentStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyVisible
	{
		#region ctor

		public ControlVerticalAlignmentStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
		}

		#endregion ctor

		#region IPropertyReadOnly

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool readOnly = false;
			if (!(list.ModelType.IsCheckBox() || list.ModelType.IsRadio()))
			{
				if (list.IsStaticGroup() || list.IsRichText() ||
					(list.IsPropertyExistsInModel(PropType.Multiline) && list.Multiline))
				{
					readOnly = true;
				}
				else if (list.ModelType.IsTextCtrl() && list.IsTextStaticLines())
				{
					readOnly = true;
				}
				// For columns this overrides the earlier checks: a title containing a CRLF line
				// break locks the property, and any other title unlocks it. For example, Total and
				// Sales split by CRLF is locked, while Total alone is not.
				if (list.ModelType.IsColumn())
				{
					if (IsMultiLine(list.ColumnTitle))
					{
						readOnly = true;
					}
					else
					{
						readOnly = false;
					}
				}
			}

			// Check boxes and radios skip the block above, so they are locked only here, when
			// drawn raised 3D.
			if (list.IsPropertyExistsInModel(PropType.Style3d))
			{
					if (list.ModelType.IsRadio() && list.Style3d.Raised3D())
				{
					readOnly = true;
				}
				if (list.ModelType.IsCheckBox() && list.Style3d.Raised3D())
				{
					readOnly = true;
				}
			}

			return readOnly;
		}

		private bool IsMultiLine(string text)
		{
			// Only a CRLF pair counts: a lone LF does not make the text multi-line, and null is
			// treated as single-line.
			if (text != null && text.Contains("\r\n"))
			{
				return true;
			}
			return false;
		}
		#endregion IPropertyReadOnly

		#region IPropertyVisible

		public bool IsVisible(bool defaultVisibility)
		{
			if (list.IsGui0GroupControl() || list.IsStaticGroup() || list.IsRichText())
				return false;

			return defaultVisibility;
		}

		#endregion IPropertyVisible
	}
}
