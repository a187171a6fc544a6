/*
 * Edits the plain text of a designer control in a WinForms text box. The starting text comes from
 * the control's text property: Label for check boxes, ColumnTitle for table columns and Text
 * otherwise. On OK, the result is run through that property's display converter. A conversion
 * error keeps the dialog open, shows the message and puts focus back in the text box.
 */
using System;
using System.Windows;
using com.torrimex.controls;
using TorriMex.Common.Forms;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors.TextUIEditors
{
	class DesignerComponentTextEditorUser : ITextUIEditorUser
	{
		private System.Windows.Forms.Control hostChild;
		private IDesignerComponent designerControl;

		public DesignerComponentTextEditorUser( IDesignerComponent designerControl, System.Windows.Forms.Control hostChild )
		{
			this.designerControl = designerControl;
			this.hostChild = hostChild;
		}

		private PropType GetControlTextPropType()
		{
			if ( designerControl is DesignerCheckBox )
				return PropType.Label;
			if( designerControl is DesignerTableColumn )
				return PropType.ColumnTitle;
			return PropType.Text;
		}

		public CommandResult CheckIfTextIsValid( CommandResult commandResult )
		{
			// Only OK is checked; any other result, cancel included, passes through unchanged.
			if( commandResult == CommandResult.OK )
			{
				bool isTextValid;
				try
				{
					var propType = GetControlTextPropType();
					// The cast requires a ValidationDisplayConverter. Any other converter throws
					// inside the try and is handled like invalid text.
					var displayConverter = (ValidationDisplayConverter)designerControl.DesignerComponentPeer.PropertiesPresenter.GetPropertyDescriptorByType( propType ).Converter;
					// The converted value is discarded; ConvertFrom serves only as a test that
					// throws on text the property cannot take.
					displayConverter.ConvertFrom( GetData() );
					isTextValid = true;
				}
				catch( Exception ex )
				{
					isTextValid = false;
					TextUIEditor.log.Error( "Rich Text UI Editor window closed with exception:", ex );
					MgMessageBox.Show( ex.Message, Properties.Resources.Studio_s, System.Windows.MessageBoxButton.OK,
						 System.Windows.MessageBoxImage.Hand, System.Windows.MessageBoxResult.OK );
					hostChild.Focus();
				}
				if( isTextValid )
				{
					commandResult = CommandResult.OK;
				}
				else
				{
					// DoNotClose replaces OK, so the editor stays up for the user to correct the
					// text.
					commandResult = CommandResult.DoNotClose;
				}
			}
			return commandResult;
		}

		public bool IsRightToLeft()
		{
			return DesignerComponentTextUIEditorUserCommonUtil.IsRightToLeft( designerControl );
		}

		public object GetData()
		{
			if( DesignerControlUtils.IsTextEditableControl( designerControl ) )
			{
				// Text-editable controls require hostChild to be a TextBox; for other controls
				// null is returned and then goes to ConvertFrom.
				return ((System.Windows.Forms.TextBox)hostChild).Text;
			}
			return null;
		}

		public object GetInitialData()
		{
			var textPropType = GetControlTextPropType();
			hostChild.Text = (string)designerControl.DesignerComponentPeer.PropertyListContainer.PropList.GetPropertyValue( textPropType );
			// A control with its own Multiline setting passes it on, table columns are always
			// multi-line, and any other control leaves the text box as it is.
			if( designerControl is IMultilineProperty )
				((System.Windows.Forms.TextBox)hostChild).Multiline = ((IMultilineProperty)designerControl).Multiline;
			else if( designerControl is DesignerTableColumn )
				((System.Windows.Forms.TextBox)hostChild).Multiline = true;
			return hostChild.Text;
		}
	}
}
