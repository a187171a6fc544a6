/*
 * Opens a picture-editing dialog on the property's current value, passing along a PictureExtraData
 * that holds the property list's storage attribute and its owning task.
 */
using System;
using System.ComponentModel;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property.PropertiesPresenters;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
	public class PictureUIEditor : UIEditorDialog
	{
		public PictureUIEditor( IPropertyListContainer container, PropType propType )
			: base( container, propType )
		{
		}
	
		public override ISelectionDialog CreateSelectionDialog( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			// The cast requires the container's property list to be a TaskElementPropList; any
			// other list throws InvalidCastException here.
			return new ModifyPictureDialog( container.PropList.GetPropertyValue( propType ),
				new PictureExtraData( container.PropList.Attribute, ((TaskElementPropList)container.PropList).Task ) );
		}
	}

	public class PictureExtraData
	{
		/// <summary>
		/// Both values are set only through the constructor, so they stay fixed for the object's
		/// life.
		/// </summary>
		public com.torrimex.util.StorageAttributeType attribute { get; private set; }
	
		public Task task { get; private set; }

		public PictureExtraData( com.torrimex.util.StorageAttributeType attribute, Task task )
		{
			this.attribute = attribute;
			this.task = task;
		}
	}
}
