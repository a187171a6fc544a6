/*
 * Manages the parameter rows of one user event and writes row edits back. It opens the rows from
 * the native layer under the task's user-events handle and the event's Isn, creates them, and caps
 * their number at 256. Creating or deleting a row marks both this manager and the owning task
 * dirty, and so does editing one through ScreenPropertyChanged. The Model column is checked so
 * that only program models can be chosen.
 */
using System;
using System.ComponentModel;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Utils;


namespace TorriMex.Studio.Program.UserEvents
{
	public class EventParametersManager : TaskMultipleElementManager
	{
		const int  maxParametersCount = 256;

		public EventParametersManager(UserEvent userEvent)
			: base(userEvent.Task, DllObjectType.EventParameter)
		{
			// The collection calls createEventParameter to build each row; marshalledData is not
			// used there, only the owning task.
			dataElementCollection = new DataElementCollection(createEventParameter, Log, SetEventParameterIsDirty);
			dataElementCollection.Open(Task.UserEvents.Handle, userEvent.Isn, DllObjectType.EventParameter);					
		}

		public void SetEventParameterIsDirty()
		{
			IsDirty = false;
		}

		private EventParameter createEventParameter(IntPtr marshalledData, object dataManger)
		{
			EventParameter item = new EventParameter(Task);
			RegisterLineEventHandlers(item);
			return item;
		}

		public override bool IsDirty { get; set; }

		protected override NavigationHintBase NavigationHint
		{
			get { return new NavigateToZoomDialogHint(); }
		}

		#region Line logic

		internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
		{
			// The insert location is ignored; the line is created relative to o with 0 as the
			// second argument, and dirtiness is flagged only if a row was actually produced.
			ITableElement item = DataElementCollection.CreateLine(o, 0);
			if (item != null)
			{
				Task.IsDirty = IsDirty = true;
			}
			return item;
		}
		internal override MESSAGE_CODE DeleteLine(ITableElement element, object operationArgs)
		{
			UnregisterLineEventHandlers(element);
            Task.IsDirty = true;
			return base.DeleteLine(element, operationArgs);
		}

		internal override bool CanDeleteLine(ITableElement CurrentItem)
		{
			return (CurrentItem != null);
		}

		internal override bool CanCreateLine(ITableElement CurrentItem)
		{
			// Example: with 255 parameters another may be added; at 256, creation is refused.
			return dataElementCollection.Items.Count < maxParametersCount;
		}
		#endregion //Line logic

		internal override Type ElementType
		{
			get { return typeof(EventParameter); }
		}

		public override void CommitChanges(object currentEdit)
		{
			this.UpdateElement(this.Handle, (ITableElement)currentEdit);
		}
		internal override bool ValidateFieldData(ITableElement item, string propertyName, object newValue, out string errorMessage)
		{
			if (propertyName == "Model")
			{
				int displayIndex;
				// A non-string newValue makes the cast throw; text that is not a number leaves
				// displayIndex at 0, which skips the model check, as does an explicit 0.
				Int32.TryParse((string)newValue, out displayIndex);

				// The check uses the model index parsed from newValue.
				if (displayIndex > 0 && !(item as EventParameter).IsValidModel(displayIndex))
				{
					errorMessage = Properties.Resources.DbColumnsInvalidModelTypeError_s;
					return false;
				}
			}
			else
			{
				errorMessage = string.Empty;
			}

			return base.ValidateFieldData(item, propertyName, newValue, out errorMessage);
		}

		public override void ScreenPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			Task.IsDirty = IsDirty = true;

			base.ScreenPropertyChanged(sender, e);
		}
	}
}
