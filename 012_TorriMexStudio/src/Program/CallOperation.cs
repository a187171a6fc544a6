#region Imports

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Arguments;
using TorriMex.Studio.Program.Logic.Operation.Call;
using TorriMex.Studio.Utils;
using com.torrimex.util;
using log4net;
using TorriMex.Studio.Validation;


#endregion

namespace TorriMex.Studio.Program
{
	/// <summary>
	///   DataElement which represents all the Call operation's information.
	/// </summary>
	public class CallOperation : TaskTableDataElementBase<StudioDllWrapper.CALL_OPERATION_ITEM>
	{
		#region Member Variables
		private CallOperationModeObject callModeObject;
		private BrkLevel breakLevel;
		#endregion

		#region Constructor

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="task"> Task that contains this DataElement </param>
		public CallOperation(Task task, BrkLevel breakLevel) :base(task)
		{
			this.breakLevel = breakLevel;
		}
		#endregion
		#region Properties

		/// <summary> Isn of this dataElement </summary>
		public override int Isn { get; set; }
		/// <summary> Isn of HeaderLine this dataElement is related to, Relevant for SubTask and Program items, otherwise, is irrelevant (= 0)</summary>
		public override int HeaderIsn { get; set; }

		/// <summary> Object that presents all the data element according to it's type </summary>
		[PropertyUsedInHashCode]
        public CallOperationModeObject CallModeObject
		{
			get { return callModeObject; }
			set
			{
				if (callModeObject != value)
				{
					callModeObject = value;
					OnPropertyChanged("CallModeObject");
				}
			}
		}
        #endregion

		#region Event handlers
		/// <summary>
		/// Relays each property change of the mode object under the same property name, so bindings
		/// on this element see changes made inside the mode object.
		/// </summary>
		private void CallModeObjectPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged(e.PropertyName);
		}

		/// <summary>
		/// Unregister the event brokers
		/// </summary>
		internal void UnregisterEventHandlers()
		{
			if (CallModeObject != null)
			{
				CallModeObject.PropertyChanged -= CallModeObjectPropertyChanged;
				CallModeObject.UnregisterEventHandlers();
			}
		}
		/// <summary>
		/// Register the event brokers
		/// </summary>
		/// <param name="CallModeObject"></param>
		private void RegisterEventHandlers(CallOperationModeObject CallModeObject)
		{
			if (CallModeObject != null)
			{
				CallModeObject.PropertyChanged += CallModeObjectPropertyChanged;
			}
		}
		#endregion

		#region Private methods
		/// <summary>
		///   Create the right mode object based on type.
		/// </summary>
		/// <param name="callOperationMode"> CallOperationMode number </param>
		private void CreateCallOperationModeObject(CallOperationMode callOperationMode)
		{
			// Detach the handlers of the previous mode object before replacing it, so the old
			// object stops forwarding its property changes into this element.
			UnregisterEventHandlers();
			// A mode value not listed here matches no case, so CallModeObject keeps its previous
			// object and the caller then converts into that object.
			switch (callOperationMode)
			{
				case CallOperationMode.STATIC:
					CallModeObject = new CallProgramOperation(Task,breakLevel);
					break;
				case CallOperationMode.SUB_TASK:
					CallModeObject = new CallSubTaskOperation(Task,breakLevel);
					break;
				case CallOperationMode.BY_EXP:
					CallModeObject = new CallByExpressionOperation(Task,breakLevel);
					break;
				case CallOperationMode.BY_NAME:
					CallModeObject = new CallByNameOperation(Task,breakLevel);
					break;
				case CallOperationMode.REMOTE_TASK:
					CallModeObject = new CallRemoteOperation(Task,breakLevel);
					break;
				case CallOperationMode.INVOKE_UDP:
					CallModeObject = new InvokeUdpOperation(Task,breakLevel);
					break;
				case CallOperationMode.INVOKE_WEB_SERVICE:
					CallModeObject = new InvokeWebSOperation(Task,breakLevel);
					break;
				case CallOperationMode.INVOKE_WEB_SERVICE_LITE:
					CallModeObject = new InvokeWebSLiteOperation(Task,breakLevel);
					break;
				case CallOperationMode.INVOKE_DOT_NET:
					CallModeObject = new InvokeDotNetOperation(Task,breakLevel);
					break;
                case CallOperationMode.Invoke_COM:
                    CallModeObject = new InvokeComOperation(Task, breakLevel);
					break;
				case CallOperationMode.INVOKE_OS_COMMAND:
					CallModeObject = new InvokeOSCmdOperation(Task,breakLevel);
					break;
			}
			// Re-register on whatever object is now current; RegisterEventHandlers skips a null
			// object.
			RegisterEventHandlers(CallModeObject);
		}
        #endregion

		#region IConvertible Methods

		/// <summary> Convert dll data to CallOperation properties </summary>
		/// <param name="dllElement"> Dll input object </param>
		protected override void ConvertFromDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
		{
			// The mode object must be created from the native mode first, because the rest of the
			// conversion is delegated to the type chosen here.
			CreateCallOperationModeObject((CallOperationMode)dllElement.mode);
			CallModeObject.ConvertFromDllElement(dllElement);
		}

		/// <summary> Fill dll object from existing repository data of CallOpeartion </summary>
		/// <param name="dllElement"> Dll output object </param>
		protected override void ConvertToDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
		{
			// The mode is written back as a char, matching the cast applied to dllElement.mode
			// when reading.
			dllElement.mode = (char) CallModeObject.CallOperationMode;
			CallModeObject.ConvertToDllElement(dllElement);
		}
		#endregion
	}
}
