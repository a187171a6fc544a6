/*
 * Manages the template tags of one IO form. The constructor opens a DataElementCollection on the
 * IO forms handle for the given parent form isn, with createNewTemplateTag as the row factory.
 * ShouldShowDialog is set and data is loaded only when Open succeeds. CreateLine returns null and
 * CanDeleteLine returns false.
 */
using System;
using log4net;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Navigation;

namespace TorriMex.Studio.Program.Forms
{
	class TemplateTagMultipleElementManager : TaskMultipleElementManager
	{
		public bool ShouldShowDialog{ get; set; }

		protected override NavigationHintBase NavigationHint
		{
			get { return null; }
		}

		public TemplateTagMultipleElementManager(Task task, int parentFormIsn)
            : base(task, DllObjectType.TemplateTag)
        {
            dataElementCollection = new DataElementCollection(createNewTemplateTag, Log, SetDirty);
            // If Open fails, ShouldShowDialog stays false and InitData is not called.
            if (dataElementCollection.Open(this.Task.IOForms.Handle, parentFormIsn, DllObjectType.TemplateTag))
            {
            	ShouldShowDialog = true;
                dataElementCollection.InitData();
           	}
		}

		/// <summary>
		/// Both arguments are ignored; each call returns a fresh TemplateTag bound to this
		/// manager's task.
		/// </summary>
		public TemplateTag createNewTemplateTag(IntPtr MarshalledData, object DataManager)
        {
            return new TemplateTag(this.Task);
        }

		internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o) {return null;}

		internal override bool CanDeleteLine(ITableElement CurrentItem)
        {
			return false;
        }

		/// <summary>
		/// Reports TemplateTag, the type createNewTemplateTag produces.
		/// </summary>
		internal override Type ElementType
        {
            get { return typeof(TemplateTag); }
        }

		public override void CommitChanges(object currentEdit)
        {
        }
	}
}
