/*
 * Manages the merge-parameter rows of one parent form, kept in a native data-element collection.
 * Rows are loaded at construction, and each row created gets the manager's line event handlers.
 * Field edits are checked first by rules of this class and then by the base class. Commits write a
 * row to the native layer and read it back. UpdateCollection ends an editing session by restoring
 * or dropping the task's saved native state and then reloading all rows.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using com.torrimex.util;
using TorriMex.Common.Forms;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Property;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using q = TorriMex.Studio.Navigation.NavigationHintBase;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Form;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using System.ComponentModel.Design;
using ValidationResult = TorriMex.Studio.Validation.ValidationResult;

namespace TorriMex.Studio.Program.Forms
{
	public class MergeDataMultipleElementManager : TaskMultipleElementManager
	{
		#region Public properties
		/// <summary>
		/// Isn of the parent form; it is passed to every MergeParam that the factory creates.
		/// </summary>
		public int ParentIsn;
		#endregion

		#region Constuctor
		public MergeDataMultipleElementManager( int Isn, int handle, Task Task )
			: base( Task, DataElement.DllObjectType.MergeParam )
		{
			ParentIsn = Isn;
			dataElementCollection = new DataElementCollection( createMergeData, Log, SetDirty );
			dataElementCollection.Open( handle, Isn, DataElement.DllObjectType.MergeParam );
			// Rows are loaded right after Open, without checking the result of Open.
			dataElementCollection.InitData();

		}
		#endregion
		#region Public methods
		public override void RegisterLineEventHandlers( ITableElement iTableElement )
		{
			base.RegisterLineEventHandlers( iTableElement);
		}
		#endregion
		#region Private methods
		private MergeParam createMergeData( IntPtr marshalledData, object DataManager )
		{
			var mergeParam = new MergeParam( this.Task, ParentIsn );

			// Each row created by the collection is hooked to the manager's change handlers before
			// it is returned.
			RegisterLineEventHandlers( mergeParam );

			return mergeParam;
		}
		#endregion

		#region Property overrides
		protected override q NavigationHint
		{
			get { throw new NotSupportedException(); }
		}
		#endregion

		#region Overrides
		internal override ITableElement CreateLine( TorriMex.Studio.DataElement.InsertLocation insertLocation, ITableElement o )
		{
			// The insertLocation argument is not used, and the collection is always passed 0 along
			// with the current item. The manager is marked dirty only when a row was actually
			// created.
			ITableElement item = DataElementCollection.CreateLine( o, 0 );

			if( item != null )
			{
				IsDirty = true;
			}

			return item;
		}

		internal override bool CanDeleteLine( TorriMex.Studio.DataElement.ITableElement CurrentItem )
		{
			// Any existing row may be deleted, and only a null current item is refused.
			return ( CurrentItem != null );
		}

		internal override bool CanCreateHeaderLine( ITableElement CurrentItem )
		{
			return false;
		}

		internal override bool CanEditItem( ITableElement CurrentItem )
		{
			return true;
		}

		internal override bool ValidateFieldData( ITableElement item, string fieldIndex, object newValue, out string errorMessage )
		{
			switch( fieldIndex )
			{
				case "Name":
					foreach( MergeParam mergeDataItem in dataElementCollection.Items )
					{
						// A name is refused when any row whose NameExpression key is non-zero
						// already has that exact, non-empty name. The row being edited is included
						// in the scan.
						if( ( mergeDataItem.NameExpression.ReferencedElementKey != 0 )
				&& mergeDataItem.Name.Equals( newValue.ToString() ) && mergeDataItem.Name != "" )
						{
							errorMessage = Resources.MrgTabDuplicateTagName_s;
							return false;
						}
					}
					break;

				case "NameExpression":
				case "VariableExpression":
				case "FormatExpression":
					// The typed text is first turned into an expression reference through the
					// task's expression collection, so the row validates the reference and not the
					// raw string.
					object tempnewvalue = new DataElementReferenceDisplayConverter( Task.ExpressionsCollection ).ConvertFrom( null, null, ( newValue ).ToString() );

					ValidationResult validationResult = ( ( IValidatable ) item ).Validate( fieldIndex, tempnewvalue, false );
					if( !validationResult.IsValid )
					{
						errorMessage = validationResult.ErrorStrings();
						return false;
					}
					break;
			}

			// Values that pass the checks above, and fields not listed, still go through the base
			// validation.
			return base.ValidateFieldData( item, fieldIndex, newValue, out errorMessage );
		}

		internal override Type ElementType
		{
			get { return typeof( MergeParam ); }
		}

		#endregion

		public override void CommitChanges(object currentEdit)
		{
			// After writing the row, it is read back by its Isn into the same object, so the row
			// shows what the native layer stored.
			UpdateElement(Handle, (ITableElement)currentEdit);
			dataElementCollection.GetDataLine(((MergeParam)currentEdit).Isn, (IDataElement)currentEdit);
		}
		public override string ToString()
		{
			// Returns only the row count, for example "3" for three rows.
			return DataElementCollection.Items.Count.ToString();
		}

		public void UpdateCollection( CommandResult result )
		{
			// Cancel restores the saved native state and Done drops it; any other result does
			// neither. All three paths reload the rows from the native collection.
			if( result == CommandResult.Cancel )
			{
				StudioDllWrapper.Instance.StateRestore( Task.Handle );
			}
			if( result == CommandResult.Done )
			{
				StudioDllWrapper.Instance.StateDrop( Task.Handle );
			}
			dataElementCollection.InitData();
		}

		public override void ScreenPropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			string propertyName=e.PropertyName;
			// A DisplayName change is written to the native element at once and does not reach the
			// base handler.
			if (propertyName == "DisplayName")
			{
				UpdateElement( dataElementCollection.Handle, ( ITableElement ) sender );
				return;
			}
			base.ScreenPropertyChanged( sender, e );
		}
	}
}
