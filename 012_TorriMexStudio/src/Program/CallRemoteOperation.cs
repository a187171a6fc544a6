/*
 * Describes a call to a remote program. Besides the shared call settings, it holds the remote
 * program as either literal text or an expression, plus service name, priority, wait flag, a
 * result file and variables that receive message id, reason code and return code. The native
 * conversions move these fields first and then defer to the base class. The three strings cross as
 * native ANSI pointers. Its static property set adds service, wait, result and status properties
 * to the common ones.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TorriMex.Studio.Bridge;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.Arguments;
using com.torrimex.util;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Project;

using TorriMex.Studio.Utils;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Program
{
    public class CallRemoteOperation : CallOperationModeObject
    {
        private DataElementReference remoteProgramExpression;
        protected string serviceName;
        /// <summary>
        /// The literal starts as an empty string rather than null, so RemoteProgram returns ""
        /// until a literal is set or loaded.
        /// </summary>
        protected string remoteProgram = "";

		private DataElementReference priorityExpression;
        MgVar messageId;
        MgVar reasonCode;
        MgVar returnCode;
        protected string resultFile;
        public CallRemoteOperation(Task task, BrkLevel breakLevel)
            : base(task, breakLevel)
        {
            remoteProgramExpression = task.CreateExpressionReference();
			priorityExpression = task.CreateExpressionReference();
            messageId = task.CreateVariableReference();
            reasonCode = task.CreateVariableReference();
            returnCode = task.CreateVariableReference();
        }

        public override CallOperationMode CallOperationMode
        {
            get { return CallOperationMode.CallRemote; }
        }
        [PropertyUsedInHashCode]
        public DataElementReference RemoteProgramExpression
        {
            get { return remoteProgramExpression; }
        }
        [PropertyUsedInHashCode]
        public string ServiceName
        {
            get { return serviceName; }
            // A change is raised on every assignment, even when the value is unchanged.
            set { serviceName = value; OnPropertyChanged("ServiceName"); }
        }

        public bool RemoteProgramIsFocusable
        {
			// The literal program name is editable only while no remote program expression is
			// chosen, that is, while the key is 0 or negative.
			get { return (RemoteProgramExpression.ReferencedElementKey <= 0); }
        }
        [PropertyUsedInHashCode]
        public string RemoteProgram
        {
            get
            {
                string remoteProgramValue = remoteProgram;
                // An expression key above 0 takes priority. With key 5, for example, the getter
                // returns the Description of the referenced expression even if the literal field
                // holds text.
                if (RemoteProgramExpression.ReferencedElementKey > 0)
                {
                    // The referenced element must be an Expression here, otherwise the cast throws
                    // InvalidCastException.
                    remoteProgramValue = ((Expression)RemoteProgramExpression.ReferencedElement).Description;
                }
                return remoteProgramValue;
            }
            set
            {
                // Only a changed literal raises RemoteProgram. While an expression is chosen, the
                // getter still returns the expression's description instead of this value.
                if (remoteProgram != value)
                {
                    remoteProgram = value;
                    OnPropertyChanged("RemoteProgram");
                }
            }
        }

        /// <summary>
        /// This setter and the ReasonCode, ReturnCode and ResultFile setters replace the value
        /// without raising a change notification.
        /// </summary>
        [PropertyUsedInHashCode]
        public MgVar MessageId
        {
            get { return messageId; }
            set { messageId = value; }
        }

        [PropertyUsedInHashCode]
        public MgVar ReasonCode
        {
            get { return reasonCode; }
            set { reasonCode = value; }
        }

        [PropertyUsedInHashCode]
        public MgVar ReturnCode
        {
            get { return returnCode; }
            set { returnCode = value; }
        }

        [PropertyUsedInHashCode]
        public string ResultFile
        {
            get { return resultFile; }
            set { resultFile = value; }
        }

		[PropertyUsedInHashCode]
		public DataElementReference PriorityExpression { get { return priorityExpression; } }
        
		[PropertyUsedInHashCode]
		public TrueFalseExpression WaitYNExp { get; set; }

        public override HashSet<PropType> CallOperationProperties
        {
            get { return properties; }

        }
        /// <summary>
        /// An expression change is re-raised under three names because the value of RemoteProgram
        /// depends on the expression.
        /// </summary>
        private void RemoteProgramPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("RemoteProgramExpression");
            OnPropertyChanged("RemoteProgramIndex");
            OnPropertyChanged("RemoteProgram");
        }
		
		private void PriorityPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("PriorityExpression");
        }
		
		
        public override void ConvertFromDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
        {
            remoteProgramExpression.ReferencedElementKey = dllElement.remoteProgramExpression;
            MessageId.ConvertFromDllElement(dllElement.messageId);
            ReasonCode.ConvertFromDllElement(dllElement.reasonCode);
            ReturnCode.ConvertFromDllElement(dllElement.returnCode);
			priorityExpression.ReferencedElementKey = dllElement.priorityExpression;
			WaitYNExp = TrueFalseExpression.ConvertFromDllElement(dllElement.waitYNExp, Task);
            // The three strings are written to the fields directly, bypassing the setters, so
            // loading a record raises no RemoteProgram or ServiceName notifications.
            remoteProgram = MarshalObject.UnmarshalAndFreeAnsi(dllElement.remoteProgram);
            serviceName = MarshalObject.UnmarshalAndFreeAnsi(dllElement.serviceName);
            resultFile = MarshalObject.UnmarshalAndFreeAnsi(dllElement.resultFile);
            base.ConvertFromDllElement(dllElement);
        }
		
        public override void ConvertToDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
        {
            dllElement.remoteProgramExpression = RemoteProgramExpression.ReferencedElementKey;            
            MessageId.ConvertToDllElement(ref dllElement.messageId);
            ReasonCode.ConvertToDllElement(ref dllElement.reasonCode);
            ReturnCode.ConvertToDllElement(ref dllElement.returnCode);
			dllElement.priorityExpression = PriorityExpression.ReferencedElementKey;
			dllElement.waitYNExp = TrueFalseExpression.ConvertToDllElement(WaitYNExp);
            // The literal field is written rather than the RemoteProgram getter, so an
            // expression's description is never sent as the literal name. Each
            // StringToCoTaskMemAnsi call allocates unmanaged memory that stays allocated until
            // freed with Marshal.FreeCoTaskMem, and a null string yields IntPtr.Zero.
            dllElement.remoteProgram = Marshal.StringToCoTaskMemAnsi (remoteProgram);
            dllElement.serviceName= Marshal.StringToCoTaskMemAnsi (serviceName);
            dllElement.resultFile = Marshal.StringToCoTaskMemAnsi (resultFile);
            base.ConvertToDllElement(dllElement);
        }

        /// <summary>
        /// This set is static and shared by every remote call operation. The base class unions it
        /// with the common properties.
        /// </summary>
        static HashSet<PropType> properties = new HashSet<PropType>()
        {
            PropType.ReturnValue,
            PropType.Service,
            PropType.Wait,     
            PropType.ResultFile,
            PropType.ReturnCode,
            PropType.ReasonCode,
            PropType.MessageId,
            PropType.Priority,
            PropType.ProgName,
        };
    }
}
