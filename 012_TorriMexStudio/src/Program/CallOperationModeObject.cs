/*
 * Holds the settings that every kind of call operation shares and raises INotifyPropertyChanged
 * events for them. Derived classes supply the call mode and their own property types, and they
 * override the native conversion methods, handling their own fields before calling the base
 * versions here. The retain-focus flag is kept consistent by SetRetainFocus. It runs whenever
 * DestinationSubForm changes and again at the end of loading a native record. Event subscriptions
 * made here and in derived classes are released through UnregisterEventHandlers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using TorriMex.Studio.Bridge;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Program.Arguments;
using com.torrimex.util;
using TorriMex.Studio.Utils;
using System.Linq;

namespace TorriMex.Studio.Program
{

    public abstract class CallOperationModeObject : INotifyPropertyChanged
    {
        MgVar result;
        MgVar returnedContextId;
        DataElementReference destinationFrameExpression;
        protected BrkLevel breakLevel;
        TrueFalseExpression retainFocusYNExp;
        string destinationSubForm;
        string routePath;
        ArgumentList argumentList;
        
        public CallOperationModeObject(Task task, BrkLevel breakLevel)
        {
            Task = task;
            destinationFrameExpression = task.CreateExpressionReference();
            // CallOperationMode is abstract and is read here during base construction, before any
            // derived constructor body runs. The overrides in these files return constants, so the
            // value is already valid at this point.
            argumentList = new ArgumentList(task, CallOperationMode);
            this.breakLevel = breakLevel;
            result = task.CreateVariableReference();
            returnedContextId = task.CreateVariableReference();
            // The display-form reference is bound to the task's display-form collection, and its
            // key is what the native record carries.
            displayForm = new DataElementReference(task.DisplayForms.DataElementCollection);
        }

        public Task Task { get; protected set; }
        public event PropertyChangedEventHandler PropertyChanged;

        public abstract HashSet<Property.PropType> CallOperationProperties
        {
            get;
        }

        public virtual HashSet<Property.PropType> VirtualPropertiesPartialCollection
        {
            get
            {
                // A new set is built on each call from the common properties plus the
                // mode-specific ones, with duplicates collapsed. For example,
                // CallSubTaskOperation's 4 types don't overlap the 8 common ones, giving 12
                // entries.
                return new HashSet<Property.PropType>(commonProperties.Union(CallOperationProperties));
            }   

            
           }        


        public abstract CallOperationMode CallOperationMode
        {
            get;
        }

        public bool ArgumentsIsDefault
        {
            // An empty argument list counts as the default.
            get { return argumentList.Count == 0; }
        }

        
        [PropertyUsedInHashCode]
        public MgVar Result
        {
            get { return result; }
        }

        public bool ResultIsDefault
        {
            // The result is default while its variable key is empty, that is, while no variable
            // has been chosen.
            get { return Result.IsKeyEmpty; }
        }

        public int FirstArgIndex { get; set; }

        [PropertyUsedInHashCode]
        public TrueFalseExpression LockYNExp { get; set; }

        [PropertyUsedInHashCode]
        public TrueFalseExpression SynchronizeDataYNExp { get; set; }

        /// <summary>
        /// The three checks combine as follows. If the mode is not subtask, program, by-expression
        /// or by-name, or DestinationSubForm is null or empty, retain focus ends false. Otherwise,
        /// if the break level is subtask, remote or component, it ends true. Any other case keeps
        /// the previous value. Each forced value also sets the expression key to 0. Example:
        /// CallProgram at BrkLevelSubtask with subform "Sub1" gives true, while the same call with
        /// an empty subform gives false.
        /// </summary>
        public void SetRetainFocus()
        {
            bool isValidBreakLevelforRetainFocus = (this.breakLevel == BrkLevel.BrkLevelSubtask
                                                || this.breakLevel == BrkLevel.BrkLevelRemote
                                                || this.breakLevel == BrkLevel.BrkLevelComponent);

            bool isValidCallOperationforRetainFocus = IsCallSubtask()
                                                || IsCallProgram() 
                                                || IsCallByExpression()
                                                || IsCallByName();
            // RetainFocusYNExp is dereferenced without a null check, so it must be assigned before
            // DestinationSubForm is first set.
            if (String.IsNullOrEmpty(DestinationSubForm))
            {
                RetainFocusYNExp.TrueFalse = false;
            }
			if (isValidBreakLevelforRetainFocus)
            {
                RetainFocusYNExp.TrueFalse = true;
                RetainFocusYNExp.Expression.ReferencedElementKey = 0;
            }

            // This check runs last so that an empty subform or an unsupported mode overrides the
            // true value set by the break-level check.
            if (!isValidCallOperationforRetainFocus 
                || string.IsNullOrEmpty(DestinationSubForm))
            {
                RetainFocusYNExp.TrueFalse = false;
                RetainFocusYNExp.Expression.ReferencedElementKey = 0;
            }
        }
        
        [PropertyUsedInHashCode]
        public TrueFalseExpression RetainFocusYNExp
        {
            get { return retainFocusYNExp; }
            set
            {
                // The subscription moves from the old expression to the new one, so only the
                // current expression forwards its changes. Assigning the same instance does
                // nothing.
                if (retainFocusYNExp != value)
                {
                    if (retainFocusYNExp != null)
                    {
                        retainFocusYNExp.PropertyChanged -= RetainFocusYNExp_PropertyChanged;
                    }
                    retainFocusYNExp = value;
                    retainFocusYNExp.PropertyChanged += RetainFocusYNExp_PropertyChanged;
                    OnPropertyChanged("RetainFocusYNExp");
                }
                
            }
        }

		[PropertyUsedInHashCode]
        public string DestinationFrameName { get; set; }
        
		[PropertyUsedInHashCode]
        public DataElementReference DestinationFrameExpression { get { return destinationFrameExpression; } }

        private void DestinationFramePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("DestinationFrameExpression");
        }
        
        [PropertyUsedInHashCode]
        public MgVar ReturnedContextId { get { return returnedContextId; } }

        [PropertyUsedInHashCode]
        public DataElementReference DisplayForm { get { return displayForm; } }

        private void RetainFocusYNExp_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("RetainFocusYNExp");
        }

        [PropertyUsedInHashCode]
        public string DestinationSubForm
        {
            get { return destinationSubForm; }
            set
            {
                // Only a real change recomputes retain focus and notifies. The recomputation runs
                // before the notification, so listeners already see the updated RetainFocusYNExp.
                if (value != DestinationSubForm)
                {
                    destinationSubForm = value;
                    
                    SetRetainFocus();
                    
                    OnPropertyChanged("DestinationSubForm");
                }
            }
        }


        [PropertyUsedInHashCode]
        public string RoutePath
        {
            get { return routePath; }
            set
            {
                // Unlike DestinationSubForm, this setter raises no change notification.
                if (value != routePath)
                {
                    routePath = value;
                }
            }
        }

        /// <summary>
        /// This set is static and shared by all call modes, and every mode-specific set is merged
        /// with it in VirtualPropertiesPartialCollection.
        /// </summary>
        private static HashSet<Property.PropType> commonProperties = new HashSet<Property.PropType>()

        {
            Property.PropType.FlowMode,
            Property.PropType.FlowDirection,
            Property.PropType.Condition,
            Property.PropType.Parameters,
            Property.PropType.RetainFocus,
            Property.PropType.Lock,
            Property.PropType.DestSubformName,
            Property.PropType.DestSubform
        };
        


        [PropertyUsedInHashCode]
        public virtual ZoomType ZoomType
        {
            get { return ZoomType.Arguments; }
        }

        [PropertyUsedInHashCode]
        public ArgumentList ArgumentList
        {
            get { return argumentList; }
            set { argumentList = value; OnPropertyChanged("ArgumentList"); }
        }

        protected void OnPropertyChanged(string propName)
        {
            // Raising is skipped when no handler is subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        public virtual void ConvertFromDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
        {
            displayForm.ReferencedElementKey = dllElement.displayForm;
            LockYNExp = TrueFalseExpression.ConvertFromDllElement(dllElement.lockYNExp, Task);
            SynchronizeDataYNExp = TrueFalseExpression.ConvertFromDllElement(dllElement.synchronizeDataYNExp, Task);            
            // RetainFocusYNExp is assigned before DestinationSubForm because the subform setter
            // calls SetRetainFocus, which reads it.
            RetainFocusYNExp = TrueFalseExpression.ConvertFromDllElement(dllElement.retainFocusYNExp, Task);
            Result.ConvertFromDllElement(dllElement.result);
            ReturnedContextId.ConvertFromDllElement(dllElement.returnedContextId);
            destinationFrameExpression.ReferencedElementKey = dllElement.destinationFrameExpression;
            DestinationFrameName = MarshalObject.UnmarshalAndFreeAnsi(dllElement.destinationFrame);
            DestinationSubForm = dllElement.destinationSubForm;
            RoutePath = dllElement.RoutePath;
		    // The explicit call is needed because the DestinationSubForm setter recomputes only
		    // when the value changes. Without it, a record whose subform equals the current one
		    // would keep the retain-focus value read from the record unchecked.
		    SetRetainFocus();
            // Arguments are read last, with argsCount giving how many entries the native arguments
            // field holds.
            argumentList.ConvertFromDllElement(dllElement.arguments, dllElement.argsCount);            
        }

        public virtual void ConvertToDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
        {
            // argsCount is taken from the list's count so the native side knows how many entries
            // the arguments field holds.
            dllElement.argsCount = argumentList.Count;
            dllElement.displayForm = DisplayForm.ReferencedElementKey;
            dllElement.lockYNExp = TrueFalseExpression.ConvertToDllElement(LockYNExp);
            dllElement.synchronizeDataYNExp = TrueFalseExpression.ConvertToDllElement(SynchronizeDataYNExp);            
            dllElement.retainFocusYNExp = TrueFalseExpression.ConvertToDllElement(RetainFocusYNExp);
            Result.ConvertToDllElement(ref dllElement.result);
            ReturnedContextId.ConvertToDllElement(ref dllElement.returnedContextId);
            dllElement.destinationFrameExpression = DestinationFrameExpression.ReferencedElementKey;
            // Marshal.StringToCoTaskMemAnsi allocates unmanaged memory from the COM task
            // allocator, which stays allocated until freed with Marshal.FreeCoTaskMem. A null
            // DestinationFrameName yields IntPtr.Zero.
            dllElement.destinationFrame = Marshal.StringToCoTaskMemAnsi(DestinationFrameName);
            dllElement.destinationSubForm = DestinationSubForm;
            dllElement.RoutePath = RoutePath;
            dllElement.arguments = argumentList.ConvertToDllElement();
        }

        /// <summary>
        /// This public field backs DisplayForm. It is created in the constructor, and its key is
        /// copied to and from the native record.
        /// </summary>
        public DataElementReference displayForm;

        public virtual ArgumentsDialogData GetArgumentsDialogData()
        {            
            // The base dialog data is built around the calling task itself with a null TaskId.
            // CallSubTaskOperation overrides this method to pass the called subtask instead.
            return new ArgumentsDialogData(ArgumentList, Task, (TaskId)null, Task);
        }

        /// <summary>
        /// Each of these helpers compares CallOperationMode with one mode. SetRetainFocus uses four
        /// of them to decide whether retain focus is allowed.
        /// </summary>
        public bool IsCallProgram()
        {
            return CallOperationMode == CallOperationMode.CallProgram;
        }

        public bool IsCallSubtask()
        {
            return CallOperationMode == CallOperationMode.CallSubtask;
        }

        public bool IsCallByExpression()
        {
            return CallOperationMode == CallOperationMode.CallByExpression;
        }
        public bool IsInvokeUDP()
        {
            return CallOperationMode == CallOperationMode.InvokeUDP; 
        }

        public bool IsInvokeOsCommand()
        {
            return CallOperationMode == CallOperationMode.OsCommand; 
        }

        public bool IsInvokeDotNet()
        {
            return CallOperationMode == CallOperationMode.InvokeDotNet; 
        }

        public bool IsInvokeWebS()
        {
            return CallOperationMode == CallOperationMode.InvokeWebS; 
        }

        public bool IsInvokeWebSLite()
        {
            return CallOperationMode == CallOperationMode.InvokeWebSLite; 
        }

        public bool IsInvokeCOM()
        {
            return CallOperationMode == CallOperationMode.InvokeCOM; 
        }
        public bool IsCallByName()
        {
            return CallOperationMode == CallOperationMode.CallByName;
        }        
        public bool IsCallRemote()
        {
            return CallOperationMode == CallOperationMode.CallRemote;
        }

        /// <summary>
        /// Overrides must call this base version so the retain-focus handler is detached too.
        /// CallSubTaskOperation calls it first.
        /// </summary>
        public virtual void UnregisterEventHandlers()
        {
            if (retainFocusYNExp != null)
            {
                retainFocusYNExp.PropertyChanged -= RetainFocusYNExp_PropertyChanged;
            }
        }

        public virtual void dataObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }
    }
}
