/*
 * Wraps the HTML tag entries that the native layer returns for a form as read-only rows, together
 * with a manager that loads them. The manager opens the collection on the task's DisplayForms
 * handle for one parent form and records whether that open succeeded. Its factory gives the
 * collection blank HtmlRetrieve objects, and the collection fills them through
 * ConvertFromDllElement. Creating, deleting, committing and writing rows back all throw or return
 * false, so the list is for selection only.
 */
using System;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Program.Forms
{
	internal class HtmlRetrieve : TaskTableDataElementBase <StudioDllWrapper.HTML_RETRIEVE_ITEM >, IItemName
	{
		public HtmlRetrieve( Task task )
			: base( task )
		{
		}

		public string Name
		{
			get;
			set;
		}

		public ControlType Type
		{
			get;
			set;
		}

        public override int Isn
        {
            get;
            set;
        }

        public override int HeaderIsn
        {
            get;
            set;
        }

		protected override void ConvertFromDllElement( StudioDllWrapper.HTML_RETRIEVE_ITEM dllElement )
		{
			// Only Isn, Name and Type are taken from the native item, and HeaderIsn is never set
			// here.
			Isn = dllElement.Isn;
			Name = dllElement.name;
			Type = dllElement.type;
		}

		protected override void ConvertToDllElement( StudioDllWrapper.HTML_RETRIEVE_ITEM dllElement )
		{
			// Rows are never written back, so this conversion throws.
			throw new NotSupportedException();
		}
	}

	internal class HtmlRetrieveMultipleElementManager : TaskMultipleElementManager
	{
		public bool ShouldShowDialog
		{
			get;
			set;
		}

		public HtmlRetrieveMultipleElementManager( Task task, int parentFormIsn )
			: base( task, DataElement.DllObjectType.HtmlRetrieve )
		{
			dataElementCollection = new DataElementCollection( this.createNewHtmlRetrieve, Log, SetDirty );
			// ShouldShowDialog becomes true, and data is loaded, only when Open succeeds; on
			// failure the collection stays unloaded and the flag stays false.
			if( dataElementCollection.Open( task.DisplayForms.Handle, parentFormIsn, DllObjectType.HtmlRetrieve ) )
			{
				ShouldShowDialog = true;
				dataElementCollection.InitData();
			}
		}

		public HtmlRetrieve createNewHtmlRetrieve( IntPtr marshalledData, object dataElementManaager )
		{
			// Both the marshalled pointer and the manager argument are ignored, and every row
			// starts as an empty element of this task.
			return new HtmlRetrieve( Task );
		}

		protected override Navigation.NavigationHintBase NavigationHint
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		internal override bool CanCreateLine( ITableElement CurrentItem )
		{
			// Together with CanDeleteLine returning false, this keeps any editor from offering to
			// add or remove tags.
			return false;
		}

		internal override ITableElement CreateLine( InsertLocation insertLocation, ITableElement CurrentItem )
		{
			throw new NotSupportedException();
		}

		internal override bool CanDeleteLine( ITableElement CurrentItem )
		{
			return false;
		}

		internal override StudioDllWrapper.MESSAGE_CODE DeleteLine( ITableElement element, object operationArgs )
		{
			throw new NotSupportedException();
		}

		internal override Type ElementType
		{
			get
			{
				return typeof( HtmlRetrieve );
			}
		}

		public override void CommitChanges( object currentEdit )
		{
			throw new NotSupportedException();
		}
	}
}
