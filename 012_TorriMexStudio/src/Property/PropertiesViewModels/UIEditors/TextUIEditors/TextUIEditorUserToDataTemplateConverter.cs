/*
 * Chooses the WPF data template for a text-editor user from the ResourceDictionary passed as the
 * converter parameter. Comment users get the comment template; any other value, null included,
 * gets the general text template.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors.TextUIEditors
{
	class TextUIEditorUserToDataTemplateConverter : IValueConverter
	{
		public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			ResourceDictionary dictionary = (ResourceDictionary)parameter;
			var textEditorUser = value as ITextUIEditorUser;
			if ( textEditorUser is CommentTextEditorUser )
			{
				return (DataTemplate)dictionary["CommentDialogTextEditorUserDataTemplate"];
			}
			return (DataTemplate)dictionary["TextEditorUserDataTemplate"];
		}

		public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			throw new NotImplementedException();
		}
	}
}
