/*
 * Shows a comment's text in a multi-line WinForms text box and returns the edited text with
 * trailing spaces removed. No text is rejected, and layout is always left-to-right.
 */
using System;
using System.Windows;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.FormDesignerControls;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors.TextUIEditors
{
	public class CommentTextEditorUser : ITextUIEditorUser
	{
		private System.Windows.Forms.TextBox hostChild;
		private IComment commentObject;

		public CommentTextEditorUser( System.Windows.Forms.TextBox hostChild, IComment commentObject )
		{
			this.hostChild = hostChild;
			this.hostChild.Multiline = true;
			this.commentObject = commentObject;
		}

		public CommandResult CheckIfTextIsValid( CommandResult commandResult )
		{
			return commandResult;
		}

		public object GetInitialData()
		{
			hostChild.Text = commentObject.Comment;
			return hostChild.Text;
		}

		public object GetData()
		{
			// Only spaces are trimmed, so "note  " becomes "note", while trailing tabs or line
			// breaks are kept.
			return hostChild.Text.TrimEnd( new char[] { ' ' } );
		}

		public bool IsRightToLeft()
		{
			return false;
		}
	}
}
