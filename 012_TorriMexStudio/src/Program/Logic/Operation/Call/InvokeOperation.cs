using System;
using System.Collections.Generic;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Program.Logic.Operation.Call
{
	/// <summary>
	/// Call operation for a lightweight web service. On top of the invoke description it keeps a
	/// fault variable reference, the service name, the remote operation and the input and output
	/// XSD strings.
	/// </summary>
	public class InvokeWebSLiteOperation : InvokeOperation
	{
		private MgVar fault;
		private String serviceName;

		[PropertyUsedInHashCode]
		public MgVar Fault
		{
			get { return fault; }
		}

		[PropertyUsedInHashCode]
		public String InputXSD { get; set; }

		[PropertyUsedInHashCode]
		public String OutputXSD { get; set; }

		[PropertyUsedInHashCode]
		public String ServiceName
		{
			get { return serviceName; }
			// Raises "PropList" only when the name actually changes. The XSD and operation setters
			// raise no change notification at all.
			set { if (serviceName != value) { serviceName = value; OnPropertyChanged("PropList"); } }
		}

		[PropertyUsedInHashCode]
		public override ZoomType ZoomType
		{
			get { return ZoomType.WebSArguments; }
		}

		[PropertyUsedInHashCode]
		public String ServiceOperation { get; set; }

		public InvokeWebSLiteOperation(Task task, BrkLevel breakLevel)
			: base(task, breakLevel)
		{
			// The fault reference is created by the owning task, so it points into that task's
			// variables. It is filled or overwritten later by ConvertFromDllElement.
			fault = task.CreateVariableReference();
		}

		public override HashSet<PropType> VirtualPropertiesPartialCollection
		{
			get
			{
				return properties;
			}
		}

		/// <summary>
		/// return the opcode for this operation
		/// </summary>
		public override CallOperationMode CallOperationMode
		{
			get { return CallOperationMode.CALL_OPERATION_WEB_LITE; }
		}

		/// <summary>
		/// initialize operation from dll element
		/// </summary>
		/// <param name="dllElement">dll element representing the operation</param>
		public override void ConvertFromDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
		{
			/* Call WebS-Lite:
				char	spooler;  =  OPERATION_WEB_LITE;	// this is the first param in all operations!!!
				int	messageId;			// reference to value of fault
				int	serviceName;			// pointer to char
				int	remoteProgram;			// pointer to char
				int	ouputXSD;			// pointer to char 
				int	inputXSD;			// pointer to char 
				int	varLength;				// length of rest of struct
				char	nProps;				// number of properties
				STR_PROP_ITEM	prop[1];		        // start of properties array
				...							// DESCRIPTION, PARAMETERS
			*/

			Fault.ConvertFromDllElement(dllElement.messageId);
			// Each native string field is read into its own property. The field order here is
			// independent of the struct comment above.
			ServiceName = MarshalObject.UnmarshalAndFreeAnsi(dllElement.serviceName);
			ServiceOperation = MarshalObject.UnmarshalAndFreeAnsi(dllElement.remoteProgram);
			InputXSD = MarshalObject.UnmarshalAndFreeAnsi(dllElement.inputXSD);
			OutputXSD = MarshalObject.UnmarshalAndFreeAnsi(dllElement.outputXSD);

			// The base call runs last and handles the common part (description, then the shared
			// call-operation data).
			base.ConvertFromDllElement(dllElement);
		}

		/// <summary>
		/// convert element to dll element
		/// </summary>
		/// <param name="dllElement">dll element to convert to</param>
		public override void ConvertToDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
		{
			Fault.ConvertToDllElement(ref dllElement.messageId);
			// StringToCoTaskMemAnsi allocates COM task memory, which has to be released with
			// FreeCoTaskMem by whoever consumes the struct. A null property becomes IntPtr.Zero.
			// Characters outside the ANSI code page may be replaced.
			dllElement.serviceName = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(ServiceName);
			dllElement.remoteProgram = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(ServiceOperation);
			dllElement.inputXSD = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(InputXSD);
			dllElement.outputXSD = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(OutputXSD);

			base.ConvertToDllElement(dllElement);
		}

		/// <summary>
		/// Static and shared by every instance through VirtualPropertiesPartialCollection, so
		/// changing it changes the property list of all such operations.
		/// </summary>
		private static HashSet<PropType> properties = new HashSet<PropType>
		{
			PropType.FlowMode,
			PropType.FlowDirection,
			PropType.Condition,
			PropType.Service,
			PropType.WebServiceOperation,
			PropType.Inputxsd,
			PropType.Outputxsd,
			PropType.Parameters,
			PropType.ComReturnValue,
			PropType.ErrorDesc,
		};
	} //class


	/// <summary>
	/// Call operation for a full web service. Unlike the lite variant it adds a headers variable
	/// and has no XSD properties.
	/// </summary>
	public class InvokeWebSOperation : InvokeOperation
	{
		private MgVar headers;
		private MgVar fault;

		public InvokeWebSOperation(Task task, BrkLevel breakLevel)
			: base(task, breakLevel)
		{
			headers = task.CreateVariableReference();
			fault = task.CreateVariableReference();
		}

		/// <summary>
		/// return the opcode for this operation
		/// </summary>
		public override CallOperationMode CallOperationMode
		{
			get { return CallOperationMode.CALL_OPERATION_WEB; }
		}

		/// <summary>
		/// serviceName
		/// </summary>
		[PropertyUsedInHashCode]
		public String ServiceName { get; set; }

		/// <summary>
		/// remoteProgram
		/// </summary>
		[PropertyUsedInHashCode]
		public String ServiceOperation { get; set; }

		/// <summary>
		/// headers
		/// </summary>
		[PropertyUsedInHashCode]
		public MgVar Headers
		{
			get { return headers; }
		}

		[PropertyUsedInHashCode]
		public override ZoomType ZoomType
		{
			get { return ZoomType.WebSArguments; }
		}

		/// <summary>
		/// fault
		/// </summary>
		[PropertyUsedInHashCode]
		public MgVar Fault
		{
			get { return fault; }
		}

		public override HashSet<PropType> VirtualPropertiesPartialCollection
		{
			get
			{
				return properties;
			}
		}

		/// <summary>
		/// initialize operation from dll element
		/// </summary>
		/// <param name="dllElement">dll element representing the operation</param>
		public override void ConvertFromDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
		{
			/* Call WebS:
				char	spooler;  =  OPERATION_WEB;	// this is the first param in all operations!!!
				int	headers;			// reference to value of headers.
				int	messageId;			// reference to value of fault
				int	serviceName;			// pointer to char
				int	remoteProgram;			// pointer to char
				int	varLength;				// length of rest of struct
				char	nProps;				// number of properties
				STR_PROP_ITEM	prop[1];		        // start of properties array
				...							// DESCRIPTION, PARAMETERS
			*/

			Headers.ConvertFromDllElement(dllElement.header);
			Fault.ConvertFromDllElement(dllElement.messageId);
			ServiceName = MarshalObject.UnmarshalAndFreeAnsi(dllElement.serviceName);
			ServiceOperation = MarshalObject.UnmarshalAndFreeAnsi(dllElement.remoteProgram);

			base.ConvertFromDllElement(dllElement);
		}

		/// <summary>
		/// convert element to dll element
		/// </summary>
		/// <param name="dllElement">dll element to convert to</param>
		public override void ConvertToDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
		{
			Headers.ConvertToDllElement(ref dllElement.header);
			Fault.ConvertToDllElement(ref dllElement.messageId);
			dllElement.serviceName = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(ServiceName);
			dllElement.remoteProgram = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(ServiceOperation);

			base.ConvertToDllElement(dllElement);
		}

		private static HashSet<PropType> properties = new HashSet<PropType>
		{
			PropType.FlowMode,
			PropType.FlowDirection,
			PropType.Condition,
			PropType.Headers,
			PropType.Service,
			PropType.WebServiceOperation,
			PropType.Parameters,
			PropType.ComReturnValue,
			PropType.ErrorDesc,
		};
	} //class

	/// <summary>
	/// Common base for all invoke operations. It owns only the description, and its
	/// CallOperationProperties set is empty.
	/// </summary>
	public class InvokeOperation : CallOperationModeObject
	{
		private String description;
		public InvokeOperation(Task task, BrkLevel breakLevel)
			: base(task, breakLevel)
		{
		}

		public override HashSet<PropType> CallOperationProperties
		{
			get { return properties; }
		}

		/// <summary>
		/// description property of the operation
		/// </summary>
		[PropertyUsedInHashCode]
		public String Description
		{
			get { return description; }
			// Notifies "PropList" only on an actual change, so reloading the same text does not
			// refresh the property list.
			set { if (description != value) { description = value; OnPropertyChanged("PropList"); } }
		}
		/// <summary>
		/// return the opcode for this operation
		/// </summary>		
		public override CallOperationMode CallOperationMode
		{
			get { return CallOperationMode.CALL_OPERATION_INVOKE; }
		}

		/// <summary>
		/// initialize operation from dll element
		/// </summary>
		/// <param name="dllElement">dll element representing the operation</param>
		public override void ConvertFromDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
		{
			/* Invoke:
				char	spooler;  =  OPERATION_INVOKE; // this is the first param in all operations!!!
				char	mode;                          // mode of the Invoke
				int	description;                   // reference to mgVar which contains the description
				int	varLength;                     // length of rest of struct
				char	nProps;                        // number of properties
				STR_PROP_ITEM	prop[1];              // start of properties array
				...                                    // DESCRIPTION (and MGVAR SCHEMA if serviceType is 3), PARAMETERS 
			*/

			Description = MarshalObject.UnmarshalAndFreeAnsi(dllElement.description);

			base.ConvertFromDllElement(dllElement);
		}

		/// <summary>
		/// convert element to dll element
		/// </summary>
		/// <param name="dllElement">dll element to convert to</param>
		public override void ConvertToDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
		{
			dllElement.description = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(Description);

			base.ConvertToDllElement(dllElement);
		}

		private static HashSet<PropType> properties = new HashSet<PropType>
		{
		};
	} //class

	/// <summary>
	/// Invoke of a user-defined function, identified by an expression reference plus a calling
	/// convention and a function type.
	/// </summary>
	public class InvokeUdpOperation : InvokeOperation
	{
		private DataElement.DataElementReference udpExpression;

		public InvokeUdpOperation(Task task, BrkLevel breakLevel)
			: base(task, breakLevel)
		{
			udpExpression = task.CreateExpressionReference();
			// These are the defaults for a new operation only. ConvertFromDllElement overwrites
			// both with the native values.
			Convention = CallUdpConvention.UDP_CALL_DOTNET_CONVENTION;
			UDPType = CallUDPType.DOTNET_TYPE;
		}

		/// <summary>
		/// udpExpression that is the name of the UDP
		/// </summary>
		[PropertyUsedInHashCode]
		public DataElement.DataElementReference UDPExpression
		{
			get { return udpExpression; }
		}

		/// <summary>
		/// convention property
		/// </summary>
		[PropertyUsedInHashCode]
		public CallUdpConvention Convention { get; set; }

		/// <summary>
		/// udo type property
		/// </summary>
		[PropertyUsedInHashCode]
		public CallUDPType UDPType { get; set; }

		/// <summary>
		/// return the opcode for this operation
		/// </summary>
		public override CallOperationMode CallOperationMode
		{
			get { return CallOperationMode.CALL_OPERATION_INVOKE; }
		}

		public override HashSet<PropType> VirtualPropertiesPartialCollection
		{
			get { return properties; }
		}

		/// <summary>
		/// initialize operation from dll element
		/// </summary>
		/// <param name="dllElement">dll element representing the operation</param>
		public override void ConvertFromDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
		{
			/* Invoke udp:
				char	spooler;  =  OPERATION_INVOKE;			// this is the first param in all operations!!!
				int	calledItemComplexIsn;		// ISN of called item
				char	callConvention;				// calling convention, to be one of the following:	UDP_CALL_MAGIC_CONVENTION	UDP_CALL_CALL_CONVENTION	UDP_CALL_C_CONVENTION (not up)
				char	udpType;				// UDP type, to be one of the following:		STATCODE_TYPE			ALL_TYPES (not up)
				int	varLength;				// length of rest of struct
				char	nProps;					// number of properties
				STR_PROP_ITEM	prop[1];		        // start of properties array
				...						// DESCRIPTION, PARAMETERS
			*/
			udpExpression.ReferencedElementKey = dllElement.calledItemComplexIsn.ObjectIsn_;
			// The native codes are cast without range checks. An unknown code is kept as is and
			// written back unchanged.
			Convention = (CallUdpConvention)dllElement.callConvention;
			UDPType = (CallUDPType)dllElement.udpType;

			base.ConvertFromDllElement(dllElement);
		}

		/// <summary>
		/// convert element to dll element
		/// </summary>
		/// <param name="dllElement">dll element to convert to</param>
		public override void ConvertToDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
		{
			dllElement.calledItemComplexIsn.ObjectIsn_ = udpExpression.ReferencedElementKey;
			// The cast to char keeps only the low 16 bits of the enum value.
			dllElement.callConvention = (char)Convention;
			dllElement.udpType = (char)UDPType;

			base.ConvertToDllElement(dllElement);
		}

		private static HashSet<PropType> properties = new HashSet<PropType>
		{
			PropType.FlowMode,
			PropType.FlowDirection,
			PropType.Condition,
			PropType.Udp,
			PropType.Parameters,
			PropType.Convention,
			PropType.UdpType,
		};
	} //class

	/// <summary>
	/// Invoke of an OS command. The command is given either as an expression reference or as a
	/// literal string, and each setter clears the other so that only one is in effect.
	/// </summary>
	public class InvokeOSCmdOperation : InvokeOperation
	{
		private DataElement.DataElementReference osCmdExpression;
		private TrueFalseValues wait;
		private String osCommand;

		public InvokeOSCmdOperation(Task task, BrkLevel breakLevel)
			: base(task, breakLevel)
		{
			osCmdExpression = task.CreateExpressionReference();
			// A new operation does not wait and shows the window maximized. Loading from the
			// native struct overwrites both.
			WaitYN = TrueFalseValues.False;
			Show = CallOsShow.SHOW_WINDOW_MAX;

			// Keeps the literal command and the expression exclusive: choosing an expression
			// clears the literal text.
			osCmdExpression.ValueChangedEvent += referenceValue_ValueChangedEvent;
		}

		/// <summary>
		/// wait property of the operation
		/// </summary>
		[PropertyUsedInHashCode]
		public TrueFalseValues WaitYN
		{
			// Raises "WaitYN" on every assignment, even when the value is the same.
			get { return wait; }
			set
			{
				wait = value;

				OnPropertyChanged("WaitYN"); 
			}
		}

		public bool OsCommandeDescIsVisible
		{
			get
			{
				// The literal description is shown only while no expression is referenced (key 0
				// or below).
				return OSCmdExpression.ReferencedElementKey <= 0;
			}
		}

		public String OsCommand
		{
			get { return osCommand; }
			set
			{
				osCommand = value;

				// Only a non-empty literal resets the expression key. Clearing the literal to ""
				// leaves the expression untouched, so the clear done in the value-changed handler
				// does not undo the expression just chosen.
				if (!String.IsNullOrEmpty(osCommand))
				{
					OSCmdExpression.ReferencedElementKey = 0;
				}

				OnPropertyChanged("OsCommand"); 
			}
		}

		[PropertyUsedInHashCode]
		public String OsCommandDesc
		{
			get { return OsCommand; }
			// Display alias of OsCommand. OsCommand raises "OsCommand" first, then this raises
			// "OsCommandDesc".
			set { if (OsCommand != value) { OsCommand = value; OnPropertyChanged("OsCommandDesc"); } }
		}

		[PropertyUsedInHashCode]
		public CallOsShow Show { get; set; }

		/// <summary>
		/// osCmdExpression that is the name of the OS command
		/// </summary>
		[PropertyUsedInHashCode]
		public DataElement.DataElementReference OSCmdExpression
		{
			get { return osCmdExpression; }
		}

		/// <summary>
		/// return the opcode for this operation
		/// </summary>
		public override CallOperationMode CallOperationMode
		{
			get { return CallOperationMode.CALL_OPERATION_OS_CMD; }
		}

		public override HashSet<PropType> VirtualPropertiesPartialCollection
		{
			get { return properties; }
		}

		/// <summary>
		/// initialize operation from dll element
		/// </summary>
		/// <param name="dllElement">dll element representing the operation</param>
		public override void ConvertFromDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
		{
			/* Invoke OS command:
				char	spooler;  =  OPERATION_INVOKE;			// this is the first param in all operations!!!
				int	calledItemComplexIsn;		// ISN of called item
				char	waitYNExp;		// Wait Y/N
				char	show;			// Window show type of the task executed
				int	cmd;			// Cmd on which to ShellExecuteEx
				STR_PROP_ITEM	prop[1];		        // start of properties array
				...						// DESCRIPTION, PARAMETERS
			*/
			osCmdExpression.ReferencedElementKey = dllElement.calledItemComplexIsn.ObjectIsn_;
			WaitYN = (TrueFalseValues)dllElement.waitYNExp;
			Show = (CallOsShow)dllElement.show;
			// Assigns the field, not the property, so the expression key read just above is not
			// reset to 0 and no change events fire while loading.
			osCommand = MarshalObject.UnmarshalAndFreeAnsi(dllElement.cmd);

			base.ConvertFromDllElement(dllElement);
		}

		/// <summary>
		/// convert element to dll element
		/// </summary>
		/// <param name="dllElement">dll element to convert to</param>
		public override void ConvertToDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
		{
			dllElement.calledItemComplexIsn.ObjectIsn_ = osCmdExpression.ReferencedElementKey;
			dllElement.waitYNExp = (Int32)WaitYN;
			dllElement.show = (int)Show;
			// A null or empty command becomes IntPtr.Zero or an empty ANSI string respectively.
			dllElement.cmd = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(osCommand);

			base.ConvertToDllElement(dllElement);
		}

		/// <summary>
		/// new value for expression was set 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void referenceValue_ValueChangedEvent(object sender, DataElement.ValueChangedEventArgs e)
		{
			// The literal is cleared only when the sender is a reference with DisplayIndex > 0,
			// that is, when an expression is actually selected.
			if (sender is DataElement.DataElementReference && ((DataElement.DataElementReference)sender).DisplayIndex > 0)
			{
				OsCommand = "";
			}

			// An empty property name tells bindings that every property may have changed.
			OnPropertyChanged("");
		}

        /// <summary>
        /// Both the expression and the literal feed the displayed description, so a change to
        /// either refreshes "OsCommandDesc".
        /// </summary>
        public override void dataObject_PropertyChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
			if (e.PropertyName == "OSCmdExpression")
			{
				OnPropertyChanged("OsCommandDesc");
			}
			else if (e.PropertyName == "OsCommand")
			{
				OnPropertyChanged("OsCommandDesc");
			}
		}

		/// <summary>
		/// Shared static list of the properties shown for OS command operations.
		/// </summary>
		private static HashSet<PropType> properties = new HashSet<PropType>
		{
			PropType.FlowMode,
			PropType.FlowDirection,
			PropType.Condition,
			PropType.OsCommand,
			PropType.ReturnValue,
			PropType.Wait,
			PropType.Show,
		};
	} //class

} //namespace
