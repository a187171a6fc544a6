/*
 * Supplies RTF content to the text editor for a rich-text designer control. The initial RTF is
 * read from the designer control itself, and the result is read from the host control, which must
 * be a RichTextBox. Text is accepted as is, and right-to-left follows the shared helper.
 */
using System.Windows;
using TorriMex.Common.Forms;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors.TextUIEditors
{
	public class DesignerComponentRtfEditorUser : ITextUIEditorUser
	{
		private System.Windows.Forms.Control hostChild;
		private IDesignerComponent designerControl;

		public DesignerComponentRtfEditorUser( IDesignerComponent designerControl, System.Windows.Forms.Control hostChild )
		{
			this.designerControl = designerControl;
			this.hostChild = hostChild;
		}

		public CommandResult CheckIfTextIsValid( CommandResult commandResult )
		{
			return commandResult;
		}

		public object GetData()
		{
			if( designerControl is DesignerRichText )
			{
				return ( (System.Windows.Forms.RichTextBox)hostChild ).Rtf;
			}
			// Any control other than DesignerRichText yields null; TextUIEditorUserFactory builds
			// this user only for DesignerRichText.
			return null;
		}

		public object GetInitialData()
		{
			// The initial RTF comes from the designer control itself, not from hostChild as in
			// GetData.
			return ( (System.Windows.Forms.RichTextBox)(DesignerRichText)designerControl ).Rtf;
		}

		public bool IsRightToLeft()
		{
			return DesignerComponentTextUIEditorUserCommonUtil.IsRightToLeft( designerControl );
		}
	}
}
