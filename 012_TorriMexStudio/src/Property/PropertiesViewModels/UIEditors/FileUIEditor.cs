/*
 * Opens the system file dialog for a file-path property, starting from the current value or, when
 * there is none, from the process's current directory.
 */
using System;
using System.ComponentModel;
using System.IO;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
	public class FileUIEditor : UIEditorDialog
	{
		public FileUIEditor( IPropertyListContainer container, PropType propType )
			: base( container, propType )
		{
		}

		/// <summary>
		/// Extra dialog options handed unchanged to SystemFileDialog; it stays null unless
		/// assigned.
		/// </summary>
		internal FileDialogData extraData { get; set; }

		public override ISelectionDialog CreateSelectionDialog( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			var initialFile = value as string;
			if( string.IsNullOrEmpty( initialFile ) )
			{
				// The appended separator marks the start path as a directory with no file name.
				initialFile = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar;
			}

			return new SystemFileDialog( initialFile, extraData, ZoomType.SelectOpenFile, true );
		}
	}
}
