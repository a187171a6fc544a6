/*
 * Models a trigger whose TriggerType decides which field holds its value: key combination, timer
 * interval, internal event code, error class, expression, event reference or variable. Setting a
 * different TriggerType runs Init, which clears every type-specific field and resets the
 * references, so only values set afterwards count. ConvertFromDllElement and ConvertToDllElement
 * move data to and from the native TRIGGER_CLASS structure. Binary serialization stores a pointer
 * to such a structure plus the task id. Editors read and write the active value as one object
 * through TriggerValue, SetTriggerValueObject and the UiEditor methods, each of which switches on
 * TriggerType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Windows.Forms;
using TorriMex.Studio.Builders;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Expressions.QuickExpression;
using TorriMex.Studio.Program.UserEvents;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Utils
{
	[Serializable]
	public class TriggerClass : IConvertible<TRIGGER_CLASS>, INotifyPropertyChanged, ISerializable, ITypeConverterProvider
	{
		/// <summary>
		/// Keys shared by GetObjectData and the deserializing constructor; both must use the same
		/// names.
		/// </summary>
		private const string TRIGGER_DATA = "TriggerData";
		private const string TASK_ID = "TaskID";

		/// <summary>
		/// Owning task. When it is null, the constructor creates no Expression or Var, and
		/// EventReference comes from the main program's root task.
		/// </summary>
		private Task task;
		public Task Task
		{
			get { return task; }
			set
			{
				task = value;
				// Assigning a task rebuilds EventReference against it but keeps the display index,
				// so the same event number is shown. Expression and Var are not touched here.
				if (task != null)
				{
					int index = EventReference.DisplayIndex;
					EventReference = task.CreateEventReference();
					EventReference.DisplayIndex = index;
				}
			}
		}

		private com.torrimex.util.TriggerType triggerType;
		private Keys systemKeyCombination;
		private TimeSpan timerInterval;
		private Events internalEventCode;
		private string eventName;
		private string dnType;

		public GUID ClsId = new GUID();

		[PropertyUsedInHashCode]
		public com.torrimex.util.TriggerType TriggerType 
		{
			get
			{ return triggerType; }
			set
			{
				// Assigning the current type again does nothing, so fields are cleared only on a
				// real change of type.
				if (triggerType != value) 
				{
					Init(value);
					OnPropertyChanged("TriggerType");
				}
			}
		}

		/// <summary>
		/// initialize data according to TriggerType
		/// </summary>
		/// <param name="triggerType"></param>
		private void Init(com.torrimex.util.TriggerType triggerType)
		{
			// The field is written directly, so TriggerType's setter is not re-entered. The setter
			// raises the TriggerType change after Init returns; the constructor's call raises
			// none.
			this.triggerType = triggerType;
			// These resets go through the properties, so each one that changes a value raises its
			// own PropertyChanged.
			SystemKeyCombination = Keys.None;
			TimerInterval = new TimeSpan();
			InternalEventCode = Events.None;
			TimerHdl = 0;
			ErrorType = com.torrimex.util.ErrorClassific.E_NONE;
			EventId = 0;
			AssemblyId = 0;
            
			// Order matters here. If DNType held a value, setting it to null runs
			// OnDotNetVariableChange, which sets EventName and RealDNType to "". RealDNType is
			// then nulled below, but EventName stays "" rather than null. If DNType was already
			// null, EventName stays null.
			EventName = null;
			EventNameLen = 0;
			DNType = null;
			RealDNType = null;

			// References are reset in place rather than recreated. EventReference is null when
			// there is neither a task nor a root task.
			if (EventReference != null)
			{
				EventReference.ReferencedElementKey.reset();
				EventReference.ComponentReference.Reset();
			}
			if (Var != null)
			{
				Var.ReferencedElementKey.reset();
			}
			if (Expression != null)
			{
				// Key 0 clears the expression reference.
				Expression.ReferencedElementKey = 0;
			}
		}

		[PropertyUsedInHashCode]
		public Keys SystemKeyCombination
		{
			get
			{ return systemKeyCombination; }
			set
			{
				if (systemKeyCombination != value)
				{
					systemKeyCombination = value;
					OnPropertyChanged("SystemKeyCombination");
				}
			}
		}

		[PropertyUsedInHashCode]
		public TimeSpan TimerInterval
		{
			get
			{ return timerInterval; }
			set
			{
				if (timerInterval != value)
				{
					timerInterval = value;
					OnPropertyChanged("TimerInterval");
				}
			}
		}

		[PropertyUsedInHashCode]
		[ColumnProperties(zoomType = ZoomType.SelectExpression)]
		[ZoomableColumnWithDescriptionFactory(DescriptionConverterType = typeof(RemoveNewLineCharactersConverter))]
		public DataElementReference Expression
		{
			// Assigned only by the constructor and Clone, and null when the trigger has no task.
			get; private set;
		}

		[PropertyUsedInHashCode]
		public Events InternalEventCode
		{
			get
			{ return internalEventCode; }
			set
			{
				if (internalEventCode != value)
				{
					internalEventCode = value;
					OnPropertyChanged("InternalEventCode");
				}
			}
		}

		[PropertyUsedInHashCode]
		public TaskElementReference EventReference
		{
			get; private set;
		}

		[PropertyUsedInHashCode]
		public int TimerHdl
		{
			get; set;
		}

		[PropertyUsedInHashCode]
		public com.torrimex.util.ErrorClassific ErrorType
		{
			get; set;
		}

		/// <summary>
		/// Only the Var created in the constructor is subscribed to ValueChangedEvent. A Var
		/// assigned from outside or built by Clone has no such handler.
		/// </summary>
		[PropertyUsedInHashCode]
		public MgVar Var
		{
			get; set;
		}

		[PropertyUsedInHashCode]
		public string EventName
		{
			get
			{ return eventName; }
			set
			{
				if (eventName != value)
				{
					eventName = value;
					OnPropertyChanged("EventName");
				}
			}
		}

		[PropertyUsedInHashCode]
		public int EventNameLen
		{
			get; set;
		}

		[PropertyUsedInHashCode]
		public int EventId
		{
			get; set;
		}

		[PropertyUsedInHashCode]
		public string DNType
		{
			get
			{
				// When Var references an element, the type is taken from its defining field's
				// ObjectType and the stored dnType is ignored. The stored value is used only for
				// an unreferenced variable.
				if (Var != null && Var.HasReferencedElement)
				{
					return Var.DefiningFld().PropList.ObjectType;
				}
				return dnType;
			}
			set
			{
				if (dnType != value)
				{
					dnType = value;
					// Clearing the type to null or empty also sets RealDNType and EventName to
					// empty strings.
					if (string.IsNullOrEmpty(dnType))
					{
						OnDotNetVariableChange();
					}
					OnPropertyChanged("DNType");
					// The two enablement flags are derived from DNType, so bindings are told to
					// re-read them.
					OnPropertyChanged("IsMgVarControlEnabled");
					OnPropertyChanged("IsEventNameEnabled");
				}
			}
		}

		[PropertyUsedInHashCode]
		public string RealDNType 
		{
			get; set;
		}

		[PropertyUsedInHashCode]
		public int AssemblyId
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the trigger valu en object - used from TriggerFilterControl
		/// </summary>
		public object TriggerValue
		{
			get { return GetTriggerValue(); }
			set
			{
				// An empty string is treated like null, so SetTriggerValueObject applies the
				// type's cleared value, such as 0, Keys.None or a zero TimeSpan.
				if (value is string)
					if (string.IsNullOrEmpty((string)value))
						value = null;
				SetTriggerValueObject(value);
			}
		}

		/// <summary>
		/// In case of error constract, either referenced variable or .Net variable
		/// are allowed (letting the user to select an unreferenced variable, we provide him with an unreferenced
		/// .Net variable).
		/// When bot variables are not referenced - ".Net" variable kind will be selected (user will have to
		/// select the .Net Assembly/Framework)
		/// </summary>
		public bool IsMgVarControlEnabled
		{
			get
			{
				// Enabled when the variable is referenced or no .Net type is set; disabled only
				// for an unreferenced variable that has a .Net type. Var must not be null here.
				if (Var.HasReferencedElement)
					return true;
				else if (string.IsNullOrEmpty(DNType))
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Set the focus for MgVar only in case of regular MgVar.
		/// </summary>
		public bool IsDNTypeFocusable
		{
			get
			{
				return !Var.HasReferencedElement;
			}
		}

		/// <summary>
		/// Enable the .Net Event name only if object type is selected
		/// </summary>
		public bool IsEventNameEnabled
		{
			get
			{
				if (!string.IsNullOrEmpty(DNType))
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// With a task, Expression, EventReference and Var are all created from it and Var changes
		/// are watched. Without one, only EventReference is created, from the root task if it
		/// exists.
		/// </summary>
		public TriggerClass(Task task)
		{
			this.task = task;
			if (task != null)
			{
				Expression = task.CreateExpressionReference();
				EventReference = task.CreateEventReference();
				Var = task.CreateVariableReference();
				Var.ValueChangedEvent += VariableValueChanged;
			}
			else if (ProjectManager.Instance.MainComponent.MainProgram.RootTask != null)
			{
				EventReference = ProjectManager.Instance.MainComponent.MainProgram.RootTask.CreateEventReference();
			}
			// Init is called directly rather than through the setter, so the reset happens without
			// comparing against the current type and raises no TriggerType change.
			Init(com.torrimex.util.TriggerType.kNoTrigger);
		}

		/// <summary>
		/// Raise event TriggerClass.Var property changed, To notify if there is a DotNet object
		/// If not we do not allow select field from the reference table, both of them are mutually exclusive
		/// </summary>
		private void VariableValueChanged(object oldValue, object newValue)
		{
			// An empty property name tells listeners that every property may have changed.
			// Bindings therefore re-read DNType, DotNetEventDesc and the enablement flags.
			OnPropertyChanged("");
		}

		/// <summary>
		/// The task is resolved from the stored id first so the references exist. Then the native
		/// structure behind the stored pointer is converted and left intact, so the same data can be
		/// read again. The pointer is only valid in the process that serialized it.
		/// </summary>
		protected TriggerClass(SerializationInfo info, StreamingContext context)
			: this(GetTaskFromTaskId(info))
		{
			// Marshal.PtrToStructure copies the native structure into a managed value, but its
			// string fields are still pointers into native memory.
			IntPtr triggerPtr = (IntPtr)info.GetValue(TRIGGER_DATA, typeof(IntPtr));
			var triggerStruct = (TRIGGER_CLASS)Marshal.PtrToStructure(triggerPtr, typeof(TRIGGER_CLASS));
			// Conversion frees the strings it reads, so it works on copies and the stored
			// structure stays readable.
			triggerStruct.EventName_ = CopyAnsi(triggerStruct.EventName_);
			triggerStruct.DNType_ = CopyAnsi(triggerStruct.DNType_);
			triggerStruct.RealDNType_ = CopyAnsi(triggerStruct.RealDNType_);
			// Runs after the chained constructor has built the references from the resolved task.
			// With no task, the native Expression and Var values are skipped.
			ConvertFromDllElement(triggerStruct);
		}

		private static IntPtr CopyAnsi(IntPtr source)
		{
			// Reads the ANSI string and allocates a new CoTaskMem copy, which conversion then
			// frees in place of the original.
			return Marshal.StringToCoTaskMemAnsi(Marshal.PtrToStringAnsi(source));
		}

		private static Task GetTaskFromTaskId(SerializationInfo info)
		{
			// A null TaskId gives a null task. Otherwise the task is looked up in the main
			// component.
			var taskId = info.GetValue(TASK_ID, typeof(TaskId)) as TaskId;
			if (taskId == null)
			{
				return null;
			}
			return ProjectManager.Instance.MainComponent.GetTaskIfExists(taskId);
		}

		#region IConvertible<TRIGGER_CLASS> Members

		/// <summary>
		/// Converts TRIGGER_CLASS dll element to c# element
		/// </summary>
		/// <param name="dllElement">by reference to create TriggerClass c# element</param>
		public void ConvertFromDllElement(TRIGGER_CLASS dllElement)
		{
			// TriggerType is set first because a change of type runs Init, which would wipe any
			// field assigned before it.
			TriggerType = (com.torrimex.util.TriggerType)dllElement.TriggerType_;
			SystemKeyCombination = KeyboardCodeConverter.GetKeyCombination((MagicKeyCombination)dllElement.SystemEvent_);
            // The native interval is in whole seconds; for example, 90 becomes a TimeSpan of 1:30.
            TimerInterval = TimeSpan.FromSeconds(dllElement.EventInterval_);
			InternalEventCode = (Events)dllElement.EventCode_;
			TimerHdl = dllElement.TimerHdl_;
			ErrorType = (com.torrimex.util.ErrorClassific)dllElement.ErrorType_;
			ClsId.ConvertFromDllElement(dllElement.ClsId_);
			// Written to the field rather than the property, so no EventName change is raised.
			// Each string pointer is freed once it is read, so a structure can be converted only
			// once unless its strings are copied first.
			eventName = MarshalObject.UnmarshalAndFreeAnsi(dllElement.EventName_);
			EventNameLen = dllElement.EventNameLen_;
			EventId = dllElement.EventId_;
			// If this assignment changes DNType to null or empty, its setter also empties
			// EventName, replacing the name just read.
			DNType = MarshalObject.UnmarshalAndFreeAnsi(dllElement.DNType_);
			RealDNType = MarshalObject.UnmarshalAndFreeAnsi(dllElement.RealDNType_);
			AssemblyId = dllElement.AssemblyId_;
			// EventReference must exist here; it is null only when there was neither a task nor a
			// root task.
			EventReference.ConvertFromDllElement(dllElement.EventIsn_);

			// Expression and Var exist only when there is a task, so component-level triggers
			// ignore these native values.
			if (task != null)
			{
				Expression.ReferencedElementKey = dllElement.Expression_;
				Var.ConvertFromDllElement(dllElement.Var_);
			}
		}

		/// <summary>
		/// Converts TriggerClass c# element to TRIGGER_CLASS dll element 
		/// </summary>
		/// <param name="dllElement">by reference to create TRIGGER_CLASS dll element</param>
		public void ConvertToDllElement(ref TRIGGER_CLASS dllElement)
		{
			// TriggerType_ is char-typed, hence the cast through int.
			dllElement.TriggerType_ = (char)(int)TriggerType;
			dllElement.SystemEvent_ = (int)KeyboardCodeConverter.GetMagicKeyCombination(SystemKeyCombination);
			// Fractions of a second are truncated; for example, 2.7 seconds is stored as 2.
			dllElement.EventInterval_ = (int)TimerInterval.TotalSeconds;
			// When a reference is null, its native field keeps whatever the caller initialized.
			if (Expression != null)
			{
				dllElement.Expression_ = Expression.ReferencedElementKey;
			}
			dllElement.EventCode_ = (short)(int)InternalEventCode;
			if (EventReference != null)
			{
				EventReference.ConvertToDllElement(ref dllElement.EventIsn_);
			}
			dllElement.TimerHdl_ = TimerHdl;
			dllElement.ErrorType_ = (int)ErrorType;
			if (Var != null)
			{
				Var.ConvertToDllElement(ref dllElement.Var_);
			}
			ClsId.ConvertToDllElement(ref dllElement.ClsId_);
			// Each string gets a new CoTaskMem ANSI allocation, and a null string becomes a zero
			// pointer. ConvertFromDllElement frees these allocations as it reads them.
			dllElement.EventName_ = Marshal.StringToCoTaskMemAnsi(EventName);
			dllElement.EventNameLen_ = EventNameLen;
			dllElement.EventId_ = EventId;
			// Uses the DNType getter, so for a referenced variable its field's ObjectType is
			// written, not the stored dnType.
			dllElement.DNType_ = Marshal.StringToCoTaskMemAnsi(DNType);
			dllElement.RealDNType_ = Marshal.StringToCoTaskMemAnsi(RealDNType);
			dllElement.AssemblyId_ = AssemblyId;
		}

		#endregion

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		protected void OnPropertyChanged(string propertyName, object value, object oldValue = null)
		{
			OnPropertyChanged(new PropertyValueEventArgs(propertyName, value, null));
		}

		private void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
		{
		    if (PropertyChanged != null)
			{
				PropertyChanged(this, eventArgs);
			}
		}

		#endregion

		public EnumDisplayer ErrorTypeItems
		{
			get
			{
				// A new list is built on every read, holding nine ErrorClassific values in the
				// order the editor shows them.
				List<object> errorTypeclassificItemsSource = new List<object>();
				errorTypeclassificItemsSource.AddRange(new object[]{
						com.torrimex.util.ErrorClassific.E_NONE,
						com.torrimex.util.ErrorClassific.E_DEFAULT,
						com.torrimex.util.ErrorClassific.E_SYS,
						com.torrimex.util.ErrorClassific.E_LGC,
						com.torrimex.util.ErrorClassific.E_BYP,
						com.torrimex.util.ErrorClassific.E_IOE,
						com.torrimex.util.ErrorClassific.E_MTH,
						com.torrimex.util.ErrorClassific.E_DB,
						com.torrimex.util.ErrorClassific.E_USR});
				return TaskUtils.CreateEnumDisplayer(typeof(com.torrimex.util.ErrorClassific), errorTypeclassificItemsSource);
			}
		}

		/// <summary>
		/// Gets the string representation of the trigger
		/// </summary>
		/// <returns></returns>
		public string GetTriggerValue()
		{
			// The trigger type's name is passed as the converter parameter to pick the format.
			// Types with no value, such as kNoTrigger, give an empty string.
			var converter = new TriggerValueConverter();
			object value = GetTriggerValueObject();
			if (value != null)
			{
				return (string)converter.Convert(value, null, TriggerType.ToString(), null);
			}
			return string.Empty;
		}

		public string GetTriggerDescription()
		{
			// For event triggers, the referenced user event's Description is shown instead of the
			// formatted value; with no referenced event, the result is "".
			if (triggerType == com.torrimex.util.TriggerType.kOnEvent)
			{
				UserEvent userEvent = (UserEvent)EventReference.ReferencedElement;
				if (userEvent != null)
				{
					return userEvent.Description;
				}
				else
				{
					return "";
				}
			}
			return GetTriggerValue();
		}

		/// <summary>
		/// get trigger value object according to the trigger type
		/// </summary>
		/// <returns></returns>
		private object GetTriggerValueObject()
		{
			object value = null;
			// Types not listed, such as kNoTrigger, leave the value null. kSetState and kPrefix
			// share the Expression reference.
			switch (TriggerType)
			{
				case com.torrimex.util.TriggerType.kOnEvent:
					value = EventReference;
					break;
				case com.torrimex.util.TriggerType.kSystemKeyboardEvent:
					value = SystemKeyCombination;
					break;
				case com.torrimex.util.TriggerType.kInternalEvent:
					value = InternalEventCode;
					break;
				case com.torrimex.util.TriggerType.kTimer:
					value = TimerInterval;
					break;
				case com.torrimex.util.TriggerType.kSetState:
				case com.torrimex.util.TriggerType.kPrefix:
					value = Expression;
					break;
				case com.torrimex.util.TriggerType.kError:
					value = ErrorType;
					break;
				case com.torrimex.util.TriggerType.kSetVar:
					value = Var;
					break;
			}
			return value;
		}

		/// <summary>
		/// get trigger UiEditor control Value object according to the trigger type
		/// </summary>
		/// <returns></returns>
		public object UiEditorGetTriggerValueObject()
		{
			object value = GetTriggerValueObject();
			// References are reduced to their display index and Var to its Literal; other types
			// pass through unchanged. The reference for the current type must exist, since it is
			// cast and dereferenced.
			switch (TriggerType)
			{
				case com.torrimex.util.TriggerType.kPrefix:
				case com.torrimex.util.TriggerType.kSetState:
					value = ((DataElementReference)value).DisplayIndex;
					break;
				case com.torrimex.util.TriggerType.kOnEvent:
					value = ((TaskElementReference)value).DisplayIndex;
					break;
				case com.torrimex.util.TriggerType.kSetVar:
					value = ((MgVar)value).Literal;
					break;
			}
			return value;
		}

		public void SetTriggerValueObject(object triggerValueObject)
		{
			// Inverse of UiEditorGetTriggerValueObject: references take an int display index and
			// Var takes a string literal. Null selects each type's empty value. Any other object
			// must match the type; for example, a kTimer trigger needs a TimeSpan.
			switch (TriggerType)
			{
				case com.torrimex.util.TriggerType.kOnEvent:
					EventReference.DisplayIndex = triggerValueObject == null ? 0 : (int)triggerValueObject;
					break;
				case com.torrimex.util.TriggerType.kSystemKeyboardEvent:
					SystemKeyCombination = triggerValueObject == null ? Keys.None : (Keys)triggerValueObject;
					break;
				case com.torrimex.util.TriggerType.kInternalEvent:
					InternalEventCode = triggerValueObject == null ? Events.None : (Events)triggerValueObject;
					break;
				case com.torrimex.util.TriggerType.kTimer:
					TimerInterval = triggerValueObject == null ? new TimeSpan() : (TimeSpan)triggerValueObject;
					break;
				case com.torrimex.util.TriggerType.kSetState:
				case com.torrimex.util.TriggerType.kPrefix:
					Expression.DisplayIndex = triggerValueObject == null ? 0 : (int)triggerValueObject;
					break;
				case com.torrimex.util.TriggerType.kError:
					ErrorType = triggerValueObject == null ? com.torrimex.util.ErrorClassific.E_NONE : (com.torrimex.util.ErrorClassific)triggerValueObject;
					break;
				case com.torrimex.util.TriggerType.kSetVar:
					// For a variable trigger, null clears the variable reference instead of
					// setting a literal.
					if (triggerValueObject == null)
					{
						if (Var != null)
						{
							Var.ReferencedElementKey.reset();
						}
					}
					else
					{
						Var.Literal = (string)triggerValueObject;
					}
					break;
			}
		}

		/// <summary>
		/// get trigger extra data according to the trigger type
		/// it is for UiEditorModel only - for set reference data
		/// </summary>
		/// <returns></returns>
		public object UiEditorGetExtraData()
		{
			// Returns the task against which references are resolved. Expression and variable
			// triggers use the owning task, which may be null. Event triggers at component level
			// use the main component's current task. Other types get null.
			switch (TriggerType)
			{
				case com.torrimex.util.TriggerType.kSetState:
				case com.torrimex.util.TriggerType.kPrefix:
				case com.torrimex.util.TriggerType.kSetVar:
					return task;
				case com.torrimex.util.TriggerType.kInternalEvent:
				case com.torrimex.util.TriggerType.kOnEvent:
					if (task == null)
					{// component level
						return ProjectManager.Instance.MainComponent.CurrentTask;
					}
					else
					{// task level
						return task;
					}
			}
			return null;
		}

		/// <summary>
		/// Handle several actions when selecting different .Net variable
		/// </summary>
		public void OnDotNetVariableChange()
		{
			// Writes empty strings, not null. Each setter raises a change only if its value
			// differs.
			RealDNType = "";
			EventName = "";
		}
		public override string ToString()
		{
			return GetTriggerValue();
		}

		public TypeConverter GetConverter(IValidationId validationId)
		{
			// validationId is not used; the converter is built from this trigger and its Task.
			return new TriggerClassDisplayConverter(this, Task);
		}

		/// <summary>
		/// The data is stored as a pointer to a freshly marshaled native structure plus the task
		/// id. The deserializing constructor converts that structure and leaves it intact.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Each call fills a new structure, so every serialization allocates native memory for
			// the structure and its three strings.
			TRIGGER_CLASS dllElement = new TRIGGER_CLASS();
			ConvertToDllElement(ref dllElement);

			IntPtr triggerObjectPtr = MarshalObject.MarshalStructure(dllElement);
			info.AddValue(TRIGGER_DATA, triggerObjectPtr);

			// Component-level triggers store a null TaskId, which deserialization turns back into
			// a null task.
			info.AddValue(TASK_ID, task != null ? task.TaskId : null);
		}

		internal bool IsSimilarEvent(TriggerClass trigger)
		{
			// A match needs the same type and, for internal, keyboard and user-event triggers, the
			// same code, keys or referenced event key. Every other type returns false even when
			// the triggers are equal.
			if (trigger != null && TriggerType == trigger.TriggerType)
			{
				switch (TriggerType)
				{
					case com.torrimex.util.TriggerType.kInternalEvent:
						return InternalEventCode == trigger.InternalEventCode;

					case com.torrimex.util.TriggerType.kSystemKeyboardEvent:
						return SystemKeyCombination == trigger.SystemKeyCombination;

					case com.torrimex.util.TriggerType.kOnEvent:
						return EventReference.ReferencedElementKey.Equals(trigger.EventReference.ReferencedElementKey);

				}
			}
			return false;
		}

		public TriggerClass Clone()
		{
			// MemberwiseClone copies every field, including task, strings, ClsId and the
			// PropertyChanged subscribers. The references are then rebuilt so the clone does not
			// share them.
			var trigger = (TriggerClass)MemberwiseClone();
			if(Expression != null)
				trigger.Expression = new DataElementReference(Expression);
			if (Var != null)
			{
				// The new Var is created from task, so this step needs a task whenever Var is set.
				// Only the key is copied, not the literal, and no ValueChangedEvent handler is
				// attached.
				trigger.Var = task.CreateVariableReference();
				trigger.Var.ReferencedElementKey = Var.ReferencedElementKey;
			}
			if (EventReference != null)
				trigger.EventReference = EventReference.Task.CreateEventReference(EventReference.ReferencedElementKey.Isn, EventReference.ReferencedElementKey.Parent);
			return trigger;
		}
		public string DotNetEventDesc
		{
			get
			{
				// Filled only when Var references an element (isn > 0). For example, a variable
				// described "btn" with event "Click" gives "btn.Click".
				if (Var != null && Var.ReferencedElementKey.Isn > 0)
					return Var.Description + "."+  EventName;
				return "";
			}
			// Assigned values are discarded; the text is always derived from Var and EventName.
			set
			{
				
			}
		}
	}
}
