/*
 * Manages a task's list of form records on top of TaskMultipleElementManager, leaving the concrete
 * element type, the form type name and the overwrite rule to subclasses. The constructor gives the
 * data collection CreateItem as its factory, so every element it builds comes from GetTableElement
 * and sends property edits back through ChangeItemProperty. InitData records each supported form's
 * control state by Isn before the base load, and GetFormRefreshData serves that record later.
 * Close and DeleteLine close the form objects before handing over to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using TorriMex.Common;
using TorriMex.Common.Controls.DataGrid;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using com.torrimex.util;
using log4net;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Program
{
	public abstract class FormsDataMultipleElementManager : TaskMultipleElementManager
	{
		/// <summary>
		/// Keyed by form Isn; null until InitData runs, and an entry's value is null when the form
		/// had no ControlsDataMEM at that time.
		/// </summary>
		private Dictionary<int, Dictionary<int, TorriMex.Studio.Program.Forms.ControlState>> refreshDataDictionary;

		protected abstract string FormType
		{
			get;
		}

		protected abstract ITableElement GetTableElement();

		/// <summary>
		/// Consulted only for the Overwrite case in SupportLineManipulation.
		/// </summary>
		protected abstract bool CanOverwriteCurrent(ITableElement currentItem);

		public FormsDataMultipleElementManager(Task task, DllObjectType objectType, ILog log)
			: base(task, objectType)
		{
			// using the overridden method ensures the correct type of table data element is created
			DataElementCollection = new DataElementCollection(CreateItem, log, SetDirty);
		}

		public ITableElement CreateItem(IntPtr marshalledData, object DataManager)
		{
			var formData = GetTableElement();

			// set prop objects to point to Form Data which is inherited from MagicPropList
			formData.PropertyChangeDelegate = ChangeFormProperty;
			// add handlers for replicated objects
			RegisterLineEventHandlers(formData);
			return formData;
		}

		/// <summary>
		/// Returns null in three cases: InitData has not run, the form's model type was unsupported
		/// so no entry was added, or the entry was stored as null.
		/// </summary>
		internal Dictionary<int, TorriMex.Studio.Program.Forms.ControlState> GetFormRefreshData(int isn)
		{
			Dictionary<int, TorriMex.Studio.Program.Forms.ControlState> controlsDataFromMem = null;
			if (refreshDataDictionary != null)
			{
				refreshDataDictionary.TryGetValue(isn, out controlsDataFromMem);
			}

			return controlsDataFromMem;
		}

		/// <summary>
		/// Keeps only forms whose ControlsDataMEM is set; with none, the result is an empty list.
		/// </summary>
		public List<TorriMex.Studio.Program.Forms.FormData> BackupFormsData()
		{
			var ret = new List<TorriMex.Studio.Program.Forms.FormData>();

			foreach (TorriMex.Studio.Program.Forms.FormData formData in Items)
			{
				if (formData.ControlsDataMEM != null)
				{
					ret.Add(formData);
				}
			}

			return ret;
		}

		protected void ChangeFormProperty(object form, string propertyName, object newValue)
		{
			ChangeItemProperty(form as ITableElement, propertyName, newValue, null);
		}

		public override void InitData()
		{
			// A fresh dictionary on every call drops the previous snapshot; Add throws if two
			// forms share an Isn.
			refreshDataDictionary = new Dictionary<int, Dictionary<int, TorriMex.Studio.Program.Forms.ControlState>>();
			foreach (TorriMex.Studio.Program.Forms.FormData formData in Items)
			{
				if (formData.PropList.ModelType.IsSupportedForHybridStudio())
				{
					// get the form's fields & positions
					this.refreshDataDictionary.Add(formData.Isn, formData.ControlsDataMEM != null ? formData.GetFormState(true) : null);
				}
			}

			base.InitData();
		}

		protected override NavigationHintBase NavigationHint
		{
			get { return new NavigateInTabbedPresenterHint(FormType); }
		}

		public override void Close()
		{
			// The collection is marked valid and its invalidated items cleared before each form is
			// closed and the base class closes.
			dataElementCollection.IsDataValid = true;
			DataElementCollection.InvalidateItemsClear();
			foreach (TorriMex.Studio.Program.Forms.FormData formData in dataElementCollection)
			{
				formData.Close();
			}

			base.Close();
		}

		internal override bool ValidateFieldData(ITableElement item, string fieldIndex, object newValue, out string errorMessage)
		{
			errorMessage = null;
			return true;
		}

		internal override void RefreshData(object oldITableElement, object extraData, bool raiseRefresh, bool clearProperties = false)
		{
			int displayIdx = dataElementCollection.DisplayIdxByItem(oldITableElement);
			var formData = (TorriMex.Studio.Program.Forms.FormData)dataElementCollection.RefreshDataLineByIndex(displayIdx - 1, false, clearProperties);
			formData.InitControlsInfo(true);
		}

		/// <summary>
		/// Only Overwrite asks the subclass; every other manipulation type is allowed.
		/// </summary>
		public override bool SupportLineManipulation(LineManipulationType lineManipulationType, ITableElement CurrentItem)
		{
			bool supported = true;
			switch (lineManipulationType)
			{
				case LineManipulationType.Overwrite:
					supported = CanOverwriteCurrent(CurrentItem);
					break;
			}

			return supported;
		}

		public override bool SupportMultiSelection()
		{
			return true;
		}

		internal override MESSAGE_CODE DeleteLine(ITableElement element, object operationArgs)
		{
			((TorriMex.Studio.Program.Forms.FormData)element).Close();
			return base.DeleteLine(element, operationArgs);
		}
	}
}
