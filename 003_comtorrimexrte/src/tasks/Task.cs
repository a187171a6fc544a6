using System;
using System.Collections.Generic;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.unipaas.management.gui;
using com.torrimex.unipaas;
using com.torrimex.util;
using com.torrimex.util.Xml;
using com.torrimex.rte.gui;
using com.torrimex.rte.data;
using com.torrimex.rte.events;
using com.torrimex.unipaas.management.data;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.management.events;
using com.torrimex.unipaas.gui.low;
using com.torrimex.rte.exp;

namespace com.torrimex.rte.tasks
{
	/// <summary>
	/// represents a multiview task
	/// </summary>
	internal class Task : TaskBase
	{
		internal bool IsPartiallyLoaded { get; set; }
		internal bool IsClosing { get; set; }

		internal Task(long contextID)
			: base()
		{
			ContextID = contextID;
			// The action manager and data view are created here for every task, including
			// partially loaded ones.
			ActionManager = new ActionManager(this);
			DataView = new com.torrimex.rte.data.DataView(this);
		}

		#region form

		/// <summary>
		/// Sets the form
		/// </summary>
		/// <param name="form"></param>
		internal void SetForm(MgForm form)
		{
			this.Form = form;
		}

		internal bool IsHardModal { get; set; }

		#endregion


		#region Abstract methods

		/// <summary>
		/// esetablish the relationship between given task and its ancestor task (task itself is its first ancestor)
		/// </summary>
		/// <param name="generation">generation of ancedtor (in relation to passed task)</param>
        /// <returns></returns>
		public override ITask GetTaskAncestor(int generation)
		{   
			// The task tag must be a decimal integer, since Int32.Parse throws otherwise.
			int currTaskID = Int32.Parse(getTaskTag());
			TasksManager.DebugAssertNoCircularAncestors(currTaskID);
			// The ancestor is resolved by the core engine; the result is null if that task is not
			// loaded here.
			int tagID = RTEmanager.CoreExecutor.GetAncestorTaskID(ContextID, currTaskID, generation);
			return RTEmanager.TasksManager.GetTaskByID(tagID);
		}

		/// <summary>
		/// Returns the is aboring state of the task
		/// in the G tasks the aborting flag is returned from the DM
		/// </summary>
		/// <returns></returns>
		public override bool isAborting()
		{
			// Aborting is reported from the local closing flag, not asked of the engine.
			return IsClosing; //force VisAcq abort non blocked calls
		}
		
		/// <summary>
		/// create a new MG form
		/// </summary>
		/// <returns></returns>
		public override MgFormBase ConstructMgForm(ref bool alreadySetParentForm)
		{
			return new MgForm();
		}

		public override ITask GetContextTask()
		{
			int taskTag;
			// A tag that does not parse leaves taskTag at 0, which is then passed to the engine.
			Int32.TryParse(getTaskTag(), out taskTag);
			taskTag = RTEmanager.CoreExecutor.GetTriggeringTaskID(ContextID, taskTag);
			return RTEmanager.TasksManager.GetTaskByID(taskTag);
		}

		public override int GetTaskDepth()
		{
			int taskTag;
			Int32.TryParse(getTaskTag(), out taskTag);
			return RTEmanager.CoreExecutor.GetTaskDepth(ContextID, taskTag);
		}

		public override void OnDNControlCreate(int ditIdx)
		{
			// execute flows on G side only if the DN field exists
			if (getCtrl(ditIdx).DNObjectReferenceField != null)
				RTEmanager.CoreExecutor.ResetDNFieldNullVal(ContextID, ditIdx);
			
		}

		public override void GetDNControlEventsDetails(int ditIdx, out int dnObjectsCollectionKey, out List<string> allTasksDNEventsNames)
		{
			string allTasksDNEventsNamesString;
			RTEmanager.CoreExecutor.GetDNControlEventsDetails(ContextID, ditIdx, out dnObjectsCollectionKey, out allTasksDNEventsNamesString);
			
			// A null list from the engine gives an empty list; otherwise the names are split on
			// commas, so "A,B" gives two entries.
			allTasksDNEventsNames = (allTasksDNEventsNamesString != null) ? new List<string>(allTasksDNEventsNamesString.Split(',')) : new List<string>();
		}

		/// <summary> Refreshes the display. Refresh all properties values and makes it visible on the screen </summary>
		public override void RefreshDisplay()
		{
			Form.refreshProps();
			Form.refreshControls(false);

			// 'N' is the refresh type set once the refresh is done.
			_refreshType = 'N';

		}

		public void RefreshDimentionsAndFont(int zoomPercent)
		{
			Form.ControlsRefreshDimensionsAndFont(true, zoomPercent);
			// Flushes the queued resize and font commands.
			Commands.beginInvoke();
		}

		public override int GetDVControlPosition()
		{
			int taskTag;
			Int32.TryParse(getTaskTag(), out taskTag);
			return RTEmanager.CoreExecutor.GetDVControlPosition(ContextID, taskTag);
		}

		/// <summary>
		/// return task data field value in Variant
		/// </summary>
		/// <param name="fieldDef"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override void getFieldValue(FieldDef fieldDef, ref string value, ref bool isNull)
		{
			int taskTag;
			Int32.TryParse(getTaskTag(), out taskTag);
			// value is in Variant format
			RTEmanager.CoreExecutor.GetFieldValue(ContextID, taskTag, fieldDef.getId() + 1, ref value, ref isNull);

			// DOTNET fields are deserialized even when null; other null fields get the null value,
			// or the default value when there is none.
			if (isNull && (fieldDef.getType() != StorageAttribute.DOTNET))
				value = fieldDef.getNullValue() ?? fieldDef.getMagicDefaultValue();
			else
			{
				// blob, blob vector and dotnet fields which are passed in Variant format need to be first deserialized
				int offset;
				// Blob, blob vector and DOTNET values are deserialized with the cells type and the
				// flag set to false; all other types use NONE and true.
				if (fieldDef.getType() == StorageAttribute.BLOB || fieldDef.getType() == StorageAttribute.BLOB_VECTOR ||
					fieldDef.getType() == StorageAttribute.DOTNET)
					value = RecordUtils.deSerializeItemVal(value, fieldDef.getType(), fieldDef.getSize(), false, fieldDef.getCellsType(), out offset);
				else
					value = RecordUtils.deSerializeItemVal(value, fieldDef.getType(), fieldDef.getSize(), true, StorageAttribute.NONE, out offset);
			}
		}

		/// <summary>
		/// return a task field definition after re-initialising task's xml if partially loaded
		/// </summary>
		/// <param name="fldId"></param>
		/// <returns></returns>
		public override FieldDef getField(int fldId)
		{
			// Field definitions may be missing until the partially loaded task's XML has been
			// parsed.
			LoadIfPartiallyLoaded();
			return base.getField(fldId);
		}

		/// <summary>
		/// reload the task xml according to current request
		/// </summary>
        internal void LoadIfPartiallyLoaded()
		{
			if (IsPartiallyLoaded)
			{
				// IsPartiallyLoaded is not reset here, so every call reloads the task's XML.
				int taskTag = Int32.Parse(getTaskTag());
				string xmlData;
				xmlData = RTEmanager.CoreExecutor.SerializeTask(ContextID, taskTag);// access DB and gets the xml

				//this is done so we won't have to pass around the parser
				XmlParser prevParser = Manager.GetCurrentRuntimeContext().Parser;
				XmlParser parser = new XmlParser(xmlData);
				Manager.GetCurrentRuntimeContext().Parser = parser;
				do
				{
				} while (ReInitInnerObjects(parser.getNextTag()));
				Manager.GetCurrentRuntimeContext().Parser = prevParser;
			}
		}

		private bool ReInitInnerObjects(String currTagName)
		{
			XmlParser parser = Manager.GetCurrentRuntimeContext().Parser;

			if (currTagName == "task")
			{
				// A "task" tag refills this task's own attributes and inner objects instead of
				// creating a new Task as TasksManager would.
				fillAttributes();
				do
				{
				} while (initInnerObjects(parser.getNextTag(), null));
			}
			else
			{
				Task partialTask = null;
				// All other tags go to the manager; its "/task" and "/xml" handling ends the loop.
				return RTEmanager.TasksManager.InitInnerObjects(currTagName, ContextID, null, ref partialTask);
			}

			return true;
		}

		/// <summary>
		/// return task data field value as it should be displayed
		/// </summary>
		/// <param name="fieldDef"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override void getFieldDisplayValue(FieldDef fieldDef, ref string value, ref bool isNull)
		{
			getFieldValue(fieldDef, ref value, ref isNull);
			if (isNull && (fieldDef.getType() != StorageAttribute.DOTNET))
				value = fieldDef.getNullDisplay() ?? fieldDef.getMagicDefaultValue();
		}

		/// <summary>
		/// assign the new value in the DM for the given field in a specific
		/// </summary>
		/// <param name="fieldDef"></param>
		/// <param name="value"></param>
		public override void UpdateFieldValueAndStartRecompute(FieldDef fieldDef, String value, bool isNull)
		{
			// Writes happen only after the task prefix has run.
			if (TaskPrefixExecuted)// task not destroyed after access in updateSource
			{
				int taskTag;
				Int32.TryParse(getTaskTag(), out taskTag);
				bool isUnicode = ((fieldDef.getType() == StorageAttribute.BLOB) || (fieldDef.getType() == StorageAttribute.BLOB_VECTOR));
				// Null is sent to the engine as an empty string; blob and blob vector values are
				// serialized as Unicode.
				value = isNull ? String.Empty : RecordUtils.serializeItemVal(value, fieldDef.getType(), fieldDef.getCellsType(), isUnicode);
				// The engine is updated only if the task is still registered, since it may have
				// closed in the meantime.
				if (RTEmanager.TasksManager.GetTaskByID(taskTag) != null)
					RTEmanager.CoreExecutor.UpdateFieldValueAndStartRecompute(ContextID, taskTag, fieldDef.getId() + 1, value, isNull);
			}
		}

        /// <summary>
        /// check whether selected task's field value is null 
        /// </summary>
        /// <param name="fieldDef"></param>
        /// <returns></returns>
        public override bool IsFieldNull(FieldDef fieldDef)
		{
			int taskTag;
			Int32.TryParse(getTaskTag(), out taskTag);
			// Note the argument order: the field number comes before the task tag here.
			return RTEmanager.CoreExecutor.IsFieldNull(ContextID, fieldDef.getId() + 1, taskTag);
		}

		/// <summary>
		/// Fills the Task's data.
		/// Note: most of the complexity is due to a fact that there are no XML parsers for copyTask so we implemented one (copied)
		/// </summary>
		/// <param name="parentFrom"></param>
		/// <returns></returns>
		internal void FillData(MgFormBase parentFrom)
		{
			XmlParser parser = Manager.GetCurrentRuntimeContext().Parser;
			fillAttributes();
			
			// add the new Task the tasks list
			TasksManager.AddTask(getTaskTag(), this);
			// The main program is registered after AddTask, so GetMainProgByCtlIdx can resolve the
			// task.
			if (isMainProg())
				TasksManager.AddMainProgram(this.ContextID, getCtlIdx(), getTaskTag());

			do
			{
			} while (initInnerObjects(parser.getNextTag(), parentFrom));
		}

		/// <summary>
		/// return the expression value when executed in the DM
		/// </summary>
		/// <param name="expId"></param>
		/// <param name="resType"></param>
		/// <param name="length"></param>
		/// <param name="contentTypeUnicode"></param>
		/// <param name="resCellType"></param>
		/// <returns></returns>
		public override string CalculateExpression(int expId, StorageAttribute resType, int length, bool contentTypeUnicode, StorageAttribute resCellType)
		{
			int taskTag;
			Int32.TryParse(getTaskTag(), out taskTag);
			RteExpressionEvaluator rteExpressionEvaluator = new RteExpressionEvaluator();
			return rteExpressionEvaluator.EvaluateCoreExpression(ContextID, taskTag, expId, resType, contentTypeUnicode, resCellType);
		}

		/// <summary>
		/// Performs form initialization
		/// </summary>
		public override void InitForm()
		{
			if (Form != null)
			{
				RuntimeContext runtimeContext = ContextsManager.GetRuntimeContext(ContextID);
				// A form whose parent is an MDI frame in a parallel context gets main-program
				// setup; otherwise an SDI frame becomes the context frame only if none is set yet.
				if (runtimeContext.IsParallel && Form.ParentForm != null && Form.ParentForm.IsMDIFrame)
					((MgForm)Form).InitMainProgramFormForParallelContext();
				else if (Form.IsSDIFrame)
				{
					if (runtimeContext.FrameForm == null)
						runtimeContext.FrameForm = Form;
				}
			}
			// The base initialization runs after the frame form is assigned.
			base.InitForm(); // Call initForm in the parent
		}

		#endregion

	}
}
