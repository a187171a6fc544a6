/*
 * Backs the custom-properties grid by putting the properties of one list into an editable
 * collection. It creates and deletes lines on request and marks both itself and the task dirty on
 * each change. New lines take ISNs from a local counter seeded from the task's counter, and the
 * dialog writes that counter back to the task on commit.
 */
using System;
using TorriMex.Studio.Forms;
using TorriMex.Studio.DataElement;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Utils;
using System.ComponentModel;
using TorriMex.Studio.Project;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Program.CustomProperties
{
	public class CustomPropertiesListManager : TaskMultipleElementManager
	{
		public CustomPropertiesList customPropertiesList { get; set; }
		public int lastCustomPropertiesIsn = 0;

		public CustomPropertiesListManager(CustomPropertiesList sendCustomPropertiesList)
			: base(sendCustomPropertiesList.Task, DllObjectType.None)
		{
			// Seeded before any line is created, so the first new line gets the task counter plus
			// one.
			lastCustomPropertiesIsn = Task.TskrData.IsnCustomProperties;

			dataElementCollection = new DataElementCollectionManaged(Log);

			if (sendCustomPropertiesList != null)
			{
				FillCollection(sendCustomPropertiesList);
			}

			customPropertiesList = sendCustomPropertiesList;
		}

		public override bool IsDirty
		{
			get;
			set;
		}
		
		protected override NavigationHintBase NavigationHint
		{
			get { return new NavigateToZoomDialogHint(); }
		}

		internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
		{
			// The constructor also advances the task counter, but the Isn is then set from this
			// manager's own counter.
			CustomProperty customProperty = new CustomProperty(Task) { Isn = ++lastCustomPropertiesIsn };
			int idx = 0;

			// With o at display index 3, inserting before uses index 2 and any other location uses
			// 3; index 0 stays 0 both ways because of the clamp.
			if (insertLocation == InsertLocation.BeforeCurrentItem)
				idx = Math.Max(dataElementCollection.DisplayIdxByItem(o) - 1, 0);
			else
				idx = dataElementCollection.DisplayIdxByItem(o);

			dataElementCollection.InsertItem(idx, customProperty);

			RegisterLineEventHandlers(customProperty);
			IsDirty = Task.IsDirty = true;
			return customProperty;
		}

		internal override bool CanDeleteLine(ITableElement currentItem)
		{
			return currentItem != null;
		}

		internal override MESSAGE_CODE DeleteLine(ITableElement element, Object operationArgs)
		{
			dataElementCollection.RemoveItem(element.Isn, element);
			IsDirty = Task.IsDirty = true;
			return MESSAGE_CODE.CODE_SUCCESS;
		}

		internal override Type ElementType
		{
			get { return typeof(CustomProperty); }
		}

		public override void CommitChanges(object currentEdit)
		{
			
		}

		internal override bool CanEditItem(ITableElement CurrentItem)
		{
			return true;
		}

		internal override bool CanExecuteChecker(ITableElement CurrentItem)
		{
			return false;
		}

		internal override bool ValidateFieldData(ITableElement item, string fieldIndex, object newValue, out string errorMessage)
		{
			errorMessage = null;
			return true;
		}

		public override void ScreenPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// call overriden method
			base.ScreenPropertyChanged(sender, e);

			// Description is computed from the referenced expression rather than entered, so a
			// change to it alone does not make the list dirty.
			if (!string.Equals(e.PropertyName, "Description"))
			{
				IsDirty = Task.IsDirty = true;
			}
		}

		internal override bool CanCreateLineBefore(ITableElement currentItem)
		{
			return currentItem != null;
		}

		private void FillCollection(CustomPropertiesList sendCustomPropertiesList)
		{
			// Items are added directly and then wired with line event handlers, so edits on
			// existing lines are tracked like edits on new ones.
			foreach (ITableElement customProperty in sendCustomPropertiesList.GetCustomPropertiesList())
			{
				dataElementCollection.Items.Add(customProperty);
				RegisterLineEventHandlers(customProperty);
			}
		}
	}
}
