/*
 * Picks a model from the repository for a model property. The current MgModel's display index
 * preselects a row in a components-aware model dialog, and the chosen key is wrapped back into an
 * MgModel. Selectability is inherited from RepositoryUIEditor, so folders and component headers
 * stay unselectable. ModelConverter replaces the base converter only for the CellModel property.
 */
using System;
using System.ComponentModel;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
	public class ModelUIEditor : RepositoryUIEditor
	{
		private MagicPropListBase list;

		public ModelUIEditor( IPropertyListContainer container, PropType propType )
			: base( container, propType, MagicObjects.Model )
		{
			this.list = container.PropList;
		}

		public override ISelectionDialog CreateSelectionDialog( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			// Display index 0 is kept when the value is not an MgModel, null included.
			int displayIndex = 0;
			MgModel model = value as MgModel;
			if( model != null )
			{
				displayIndex = model.GetModelReference().DisplayIndex;
			}
			return new ComponentsSupportedModelSelectionDialog( ZoomType.SelectAllModels, displayIndex, IsElementSelectable, new ComponentSupportedMagicObjectFilterFactory(
				ZoomType.SelectAllModels, true, false ) );
		}

		public override object GetSelectedValue( ISelectionDialog selectionDialog )
		{
			// The base here is RepositoryUIEditor, which has already turned the dialog's display
			// index into the referenced key; that key is wrapped as an MgModel.
			return new MgModel( (ComplexIsn)base.GetSelectedValue( selectionDialog ) );
		}

		protected override TypeConverter GetConverter()
		{
			if( (PropType)propType == PropType.CellModel )
			{
				return new ModelConverter();
			}

			return base.GetConverter();
		}
	}
}
