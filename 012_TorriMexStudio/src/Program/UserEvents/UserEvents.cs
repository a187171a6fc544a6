/*
 * Manages the list of user events of one task and writes edits back through the user-events
 * handle. It opens the events from the native layer by task handle and Isn, and creates and
 * deletes their rows. The collection's init and free hooks open and close each event's parameter
 * data, so parameters follow the lifetime of their event. Any screen edit marks the list dirty,
 * and a TriggerType change is also reported to the collection together with its values.
 */
using System;
using com.torrimex.util;
using log4net;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Program.UserEvents
{
	public class UserEvents : TaskMultipleElementManager
	{
		protected override NavigationHintBase NavigationHint
		{
			get
			{
				return new NavigateInTabbedPresenterHint(Properties.Resources.UserEvents_s);
			}
		}

		public UserEvents(Task taskRelated, ILog log) : base(taskRelated, DllObjectType.UserEvent)
		{
			// SetFreeItem and SetInitItem assume every item is a UserEvent; any other type makes
			// the as-cast yield null and the call throw.
			this.DataElementCollection = new DataElementCollection(this.CreateItem, log, this.SetDirty);
			this.DataElementCollection.FreeItemDelegate = this.SetFreeItem;
			this.DataElementCollection.InitItemDelegate = this.SetInitItem;
		}

		public virtual ITableElement CreateItem(IntPtr marshalledData, object DataManager)
		{
			ITableElement item = new UserEvent(Task);
			RegisterLineEventHandlers(item);
			return item;
		}

		protected void SetFreeItem(object item)
		{
			(item as UserEvent).CloseParametersInfo();
		}
		protected void SetInitItem(object item)
		{
			(item as UserEvent).InitParametersInfo();
		}

		public override void Open()
		{
			this.DataElementCollection.Open(this.Task.Handle, this.Task.Isn, DllObjectType.UserEvent);
		}

		public override void ScreenPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			base.ScreenPropertyChanged(sender, e);

			PropertyValueEventArgs propertyChangedArgs = e as PropertyValueEventArgs;
			if (propertyChangedArgs != null)
			{
				// Only trigger type changes carry their values onward, and only when the arguments
				// are PropertyValueEventArgs; other changes stop at the dirty flag below.
				if (propertyChangedArgs.PropertyName == "TriggerType")
				{
					//Triggers oldValue and newValue
					dataElementCollection.OnElementPropertyChanged(propertyChangedArgs.PropertyName, propertyChangedArgs.NewValue, propertyChangedArgs.OldValue);
				}
			}

			IsDirty = true;
		}

		internal override ITableElement ChangeItemProperty(ITableElement currentItem, string property, object newValue, object oldValue)
		{
			// Returns the item unchanged; property changes are not turned into a replacement row
			// here.
			return currentItem;
		}

		#region Line logic

		internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement itemBefore)
		{
			// A task header as the anchor is replaced by null, so the header is never passed on as
			// the row to insert after.
			return (UserEvent)CreateLine(((itemBefore is TaskHeader) ? null : itemBefore), 0);
		}
		internal override MESSAGE_CODE DeleteLine(ITableElement element, object operationArgs)
		{
			UnregisterLineEventHandlers(element);
			return base.DeleteLine(element, operationArgs);
		}

		internal override bool CanDeleteLine(ITableElement CurrentItem)
		{
			return (CurrentItem != null);
		}
		#endregion //Line logic

		#region ValidateFieldData
		internal override bool ValidateFieldData(ITableElement item, string fieldIndex, object newValue, out string errorMessage)
		{
			// Accepts every value for every field and reports no error.
			errorMessage = null;
			return true;
		}
		#endregion //ValidateFieldData

		internal override Type ElementType
		{
			get { return typeof(UserEvent); }
		}

		public override void CommitChanges(object currentEdit)
		{
			UserEvent editItem = currentEdit as UserEvent;
			// Writes through Task.UserEvents.Handle, the task's own list, rather than through a
			// handle passed in.
			this.UpdateElement(this.Task.UserEvents.Handle, editItem);
		}

		protected override void CreateHierarchyTraversingEnumerator()
		{
			hierarchyTraversingEnumerator = new TaskItemHierarchyEnumerator(this);
		}

		public override bool SupportLineManipulation(LineManipulationType lineManipulationType, ITableElement CurrentItem)
		{
			// Only inserting after a row is restricted, and only to rows that are user events,
			// which excludes the task header; every other operation, including ones not listed, is
			// allowed.
			bool Supported = true;
			switch (lineManipulationType)
			{
				case LineManipulationType.INSERT_AFTER:
					{
						Supported = (CurrentItem is UserEvent);
						break;
					}
				case LineManipulationType.INSERT_BEFORE:
					{
						break;
					}
				case LineManipulationType.INSERT_FIRST:
					{
						break;
					}
				case LineManipulationType.INSERT_LAST:
					{
						break;
					}
			}
			return Supported;
		}

		public override bool SupportMultiSelection()
		{
			return true;
		}

        /// <summary>
        /// Returning properly constructed reference to a given collection item 
        /// </summary>
		public override ElementReferenceBase GetElementReference(ITableElement item)
		{
			// A null item still gets a reference to the event collection, just without a display
			// index.
			TaskElementReference reference = Task.CreateEventReference();
			if (item != null)
			{
				reference.DisplayIndex = GetDisplayIndexOfItem(item, reference.GetCollectionDelegate);
			}
			return reference;
		}
	}
}
