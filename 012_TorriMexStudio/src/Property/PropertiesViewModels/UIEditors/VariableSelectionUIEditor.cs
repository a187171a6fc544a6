/*
 * Chooses a variable of the task for a property. The stored ReferencedKey is turned into a
 * variable literal that preselects the entry in the selection dialog. The literal picked there is
 * turned back into a key through MgVar.Literal2ReferencedKey.
 */
using System;
using System.ComponentModel;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
	class VariableSelectionUIEditor : UIEditorDialog
	{
		private Task task;

		public VariableSelectionUIEditor( IPropertyListContainer container, PropType propType, Task task )
			: base( container, propType )
		{
			this.task = task;
		}

		public bool DefaultFilter()
		{
			return true;
		}

		public override ISelectionDialog CreateSelectionDialog( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			MgVar varReference;
			// With no value and at least one variable, the dialog starts on the task's first
			// variable. With a value, or with no variables at all, a plain reference is built and
			// the value's key is set when present.
			if ( value != null || task.veeCollection.Items.Count == 0 )
			{
				varReference = task.CreateVariableReference();
				if( value != null )
					varReference.ReferencedElementKey = (ReferencedKey)value;
			}
			else
			{
				int defaultTaskIsn = task.veeCollection[0].Isn;
				varReference = task.CreateVariableReference( defaultTaskIsn, 0 );
			}

			return new SelectVariableDialog( varReference.Literal, task, IsElementSelectable, new VariableFilterFactory( null ) );
		}

		public override object GetSelectedValue( ISelectionDialog selectionDialog )
		{
			// The dialog yields a literal string, not an index, so the key is rebuilt from the
			// literal against this task.
			string literal = (string)base.GetSelectedValue( selectionDialog );
			return MgVar.Literal2ReferencedKey( task, literal );
		}
	}
}
