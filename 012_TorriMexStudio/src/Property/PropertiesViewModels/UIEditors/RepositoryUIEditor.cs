/*
 * Selects a repository object for a property; the kind of object is the MagicObjects value given
 * at construction. The stored value is a ComplexIsn key, and ComponentElementReference converts it
 * to the dialog's display index on the way in and back to a key on the way out. The kind also
 * picks the zoom type and the dialog: menus get a pick list with text search, and every other kind
 * gets a components-aware selection dialog. Folders and component headers can never be chosen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.CRR;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
	public class RepositoryUIEditor : UIEditorDialog
	{
		/// <summary>
		/// Kind of repository object being selected; it drives both the reference type and the zoom
		/// type.
		/// </summary>
		protected MagicObjects MagicObject;

		public List<ModelType> AllowedModelTypes
		{
			get { return allowedModelTypes; }
			set { allowedModelTypes = value; }
		}
		private List<ModelType> allowedModelTypes = new List<ModelType>();


		public RepositoryUIEditor( IPropertyListContainer container, PropType propType, MagicObjects magicObject )
			: base( container, propType )
		{
			MagicObject = magicObject;
		}

		protected override bool IsElementSelectable( object element )
		{
			// Rejected before the base rule runs, so folders and component headers are
			// unselectable whatever the base allows.
			if( element is Folder || element is ComponentHeader )
				return false;
			return base.IsElementSelectable( element );
		}

		public override ISelectionDialog CreateSelectionDialog( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			var reference = new ComponentElementReference( MagicObject );
			// Only a non-null value is cast to ComplexIsn, so an empty property opens the dialog
			// with the reference as constructed.
			if( value != null )
				reference.ReferencedElementKey = (ComplexIsn)value;

			// Only the menu kind takes the pick-list path; its filter searches text rather than
			// component-aware filtering.
			if( GetZoomTypeByMagicObject == ZoomType.SelectMenu )
			{
				return new PickListDialog( GetZoomTypeByMagicObject, reference.DisplayIndex, IsElementSelectable, new TextSearchFilterFactory(), null );
			}
			return new ComponentsSupportedMagicObjectSelectionDialog( GetZoomTypeByMagicObject, reference.DisplayIndex, IsElementSelectable, new ComponentSupportedMagicObjectFilterFactory(
				GetZoomTypeByMagicObject, true, false ) );
		}

		public override object GetSelectedValue( ISelectionDialog selectionDialog )
		{
			int displayIndex = (int)base.GetSelectedValue( selectionDialog );
			// Setting DisplayIndex on a new reference of the same kind and reading
			// ReferencedElementKey turns the chosen row back into the stored key, mirroring
			// CreateSelectionDialog.
			return new ComponentElementReference( MagicObject ) { DisplayIndex = displayIndex }.ReferencedElementKey;
		}

		protected ZoomType GetZoomTypeByMagicObject
		{
			get
			{
				// Kinds without a case below keep ZoomType.Undefined, which is passed to the
				// dialog unchanged.
				ZoomType zoomType = ZoomType.Undefined;
				switch( MagicObject )
				{
				case MagicObjects.Model:
					zoomType = ZoomType.SelectAllModels;
					break;
				case MagicObjects.File:
					zoomType = ZoomType.SelectAllDataSources;
					break;
				case MagicObjects.Program:
					zoomType = ZoomType.SelectAllPrograms;
					break;
				case MagicObjects.Help:
					zoomType = ZoomType.SelectHelp;
					break;
				case MagicObjects.Right:
					zoomType = ZoomType.SelectRight;
					break;
				case MagicObjects.Menu:
					zoomType = ZoomType.SelectMenu;
					break;
				}
				return zoomType;
			}
		}
	}
}
