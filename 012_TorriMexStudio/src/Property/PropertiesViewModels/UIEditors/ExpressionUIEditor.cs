/*
 * Edits an expression-valued property through a selection dialog, translating between the stored
 * expression key and the display index used by the task's ExpressionsCollection.
 * CreateSelectionDialog turns on the shared "expression editor open" flag on
 * StudioDllWrapper.Instance, and CleanUp turns it off again, so the two must stay paired.
 * GetSelectedValue maps the picked display index back to a key, and ValidateSelectedValue checks
 * that value against the container's rules as an expression result.
 */
using System;
using System.ComponentModel;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation;

using TorriMex.Studio.Bridge;
namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
	public class ExpressionUIEditor : UIEditorDialog
	{
		/// <summary>
		/// Task whose ExpressionsCollection converts between keys and display indexes in both
		/// directions.
		/// </summary>
		private Task task;

		public ExpressionUIEditor( IPropertyListContainer container, object propType, Task task )
			: base( container, propType )
		{
			this.task = task;
		}

		public override ISelectionDialog CreateSelectionDialog( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			StudioDllWrapper.Instance.SetExpressionEditorOpenOnFormEditor( true );
			if (value == null)
			{
				// A missing value is treated as key 0, so the int cast below does not fail and the
				// dialog starts at Isn2DisplayIdx(0).
				value = 0;
			}
			int exprIdx = task.ExpressionsCollection.Isn2DisplayIdx( (int)value );
			var builder = new SelectExpressionDialogBuilder( exprIdx, task );
			return builder.Build();
		}

		public override object GetSelectedValue( ISelectionDialog selectionDialog )
		{
			int displayIdx = (int)base.GetSelectedValue( selectionDialog );
			return task.ExpressionsCollection.DisplayIdx2Isn( displayIdx );
		}

		public override void ValidateSelectedValue( object value )
		{
			var validationService = new Validator( ((IValidatable)container).ValidationRulesSet );
			var isExprResult = new PropertyValidationId() { PropType = (PropType)propType, IsForExpression = true };
			var result = validationService.Validate( isExprResult, value );
			// A rejected value is reported by throwing PropertyValidationException with the full
			// result, not by returning a flag.
			if( !result.IsValid )
				throw new PropertyValidationException( result );
		}

		protected override void CleanUp()
		{
			StudioDllWrapper.Instance.SetExpressionEditorOpenOnFormEditor( false );
		}
	}
}
