/*
 * Picks the text-editor helper for a designer control. Rich-text controls get the RTF-based user
 * and every other control gets the plain-text user, both wrapping the same host control.
 */
using System.Windows;
using TorriMex.Common.Forms;
using TorriMex.Studio.FormDesignerControls;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors.TextUIEditors
{
	public class TextUIEditorUserFactory
	{
		public ITextUIEditorUser Create( IDesignerComponent designerComponent, System.Windows.Forms.Control hostChild )
		{
			ITextUIEditorUser textUIEditorUser;
			if( designerComponent is DesignerRichText )
			{
				textUIEditorUser = new DesignerComponentRtfEditorUser( designerComponent, hostChild );
			}
			else
			{
				textUIEditorUser = new DesignerComponentTextEditorUser( designerComponent, hostChild );
			}
			return textUIEditorUser;
		}
	}
}
