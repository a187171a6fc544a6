/*
 * Opens the placement dialog for a control's placement property and tells the builder whether the
 * control sits in a table, so that expression-driven coordinates can be locked.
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
	public class PlacementUIEditor : UIEditorDialog
	{
		public PlacementUIEditor( IPropertyListContainer container, PropType propType )
			: base( container, propType )
		{
		}

		public override ISelectionDialog CreateSelectionDialog( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			var builder = new PlacementDialogBuilder();
			var controlData = container as ControlData;
			// Only a ControlData container with a parent form can count as a table child; any
			// other container is treated as outside a table.
			bool isTableChild = ( controlData != null && controlData.ParentForm != null && controlData.ParentForm.ControlIsTableSon( controlData ) );
			return builder.Build( container.PropList, isTableChild, value );
		}
	}
}
