/*
 * Models a break element of a task and converts it to and from the native BRK record. The
 * constructor builds the trigger, expression and variable references from the owning task and
 * subscribes to the trigger, so some trigger changes are re-raised as this element's own
 * notifications. Several setters also reset dependent settings: changing Level updates call
 * operations in the task logic, a Group scope turns propagation off, and a new trigger type
 * restores defaults for engine direction, text, propagation and the event reference.
 * ConvertFromDllElement and ConvertToDllElement copy each field between this object and the native
 * record, translating enums through char codes.
 */
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Bridge;
using com.torrimex.util;
using TorriMex.Studio.Utils;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Program
{	/// <summary>
    ///	This class holds the properties of a break element
    /// </summary>
    public class Break : TaskTableDataElementBase<StudioDllWrapper.BRK>
    {
        private BrkLevel level;
        private EngineDirect engineDirect;
        private TriggerClass trigger;
        private BrkType type;
        private string text;
        public BrkScope scope;
        /// <summary>
        /// While assigned, this expression is observed through EnabledYNEXP_PropertyChanged, so any
        /// change inside it is reported as a change of EnabledYNEXP.
        /// </summary>
        private TrueFalseExpression enabledYNEXP;
        /// <summary>
        /// Created by the task in the constructor and then filled by ConvertFromDllElement; the
        /// Reference setter can replace the whole object.
        /// </summary>
        private MgVar reference;
        /// <summary>
        /// Carries the break's return expression: its ReferencedElementKey receives the native
        /// ReturnExp value when loading and supplies it when saving.
        /// </summary>
        public DataElementReference expression;

        /// <summary>
        /// Initialize the TriggerClass, expression and Reference elements
        /// </summary>
        /// <param name="task">The task that contains this break element</param>
        public Break(Task task)
            : base(task)
        {            
            // The trigger is subscribed at once, so its TriggerType, TimerInterval, EventReference
            // and EventName changes are re-raised on this break from the start.
            trigger = new TriggerClass(task);
            trigger.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(trigger_PropertyChanged);
            expression = task.CreateExpressionReference();
            reference = task.CreateVariableReference();
        }

        #region public properties

        [PropertyUsedInHashCode]
        public TriggerClass Trigger
        {            
            get
            {
                return trigger;
            }
            set
            {
                // Comparison is by reference, so assigning the same trigger instance again does
                // nothing and no handler is attached twice.
                if (trigger != value)
                {
                    // The handler is detached from the old trigger first so that it stops
                    // forwarding notifications once it has been replaced.
                    if (Trigger != null)
                    {
                        Trigger.PropertyChanged -= trigger_PropertyChanged;
                    }
                    // Must run before the trigger field is replaced, because it compares the old
                    // and new trigger types. The event reference it resets is the old trigger's,
                    // which is being replaced; the new trigger keeps its own.
                    SetDefaultWhileTriggerChange(value, trigger);

                    trigger = value;
                    // The new trigger is dereferenced here to attach the handler, so a null value
                    // cannot be assigned.
                    Trigger.PropertyChanged += trigger_PropertyChanged;
                    OnPropertyChanged("Trigger");
                }
            }
        }

        void trigger_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only these four trigger property names are forwarded, under the same names; any
            // other change on the trigger is ignored by this element.
            switch (e.PropertyName)
            {
                case "TriggerType":
                case "TimerInterval":
                case "EventReference":
                case "EventName":
                    OnPropertyChanged(e.PropertyName);
                    break;
            }
            
        }


        public override int Isn { get; set; }

        /// <summary>
        /// Gets or sets the Level.
        /// </summary>
        /// <value>The Level.</value>
        [PropertyUsedInHashCode]
        public BrkLevel Level
        {
            get
            {
                return level;
            }
            set
            {
                if (level != value)
                {
                    level = value;
                    // SetCallOperationRetainFocus runs before the Level notification, so listeners
                    // already see the updated call operations.
                    SetCallOperationRetainFocus();
                    OnPropertyChanged("Level");
                }
            }
        }

        /// <summary>
        /// Set the CallOperationMode 'Retain focus'
        /// </summary>
        private void SetCallOperationRetainFocus()
        { 
            // Only the task, record and control levels touch call operations. Every
            // LogicCallOperation in the task's logic collection gets SetRetainFocus on its call
            // mode object, not just the operations under this break.
            if (level == BrkLevel.Task || level == BrkLevel.Record || level == BrkLevel.Control)
            {
                // A null logic or a null item list makes this a no-op.
                if (Task.Logic != null)
                {
                    if (Task.Logic.DataElementCollection.Items != null)
                    {
                        for (int i = 0; i < Task.Logic.DataElementCollection.Items.Count; i++)
                        {
                            //check all logic elements
                            if (Task.Logic.DataElementCollection.Items[i] is Logic.Operation.LogicCallOperation)
                                ((Logic.Operation.LogicCallOperation)Task.Logic.DataElementCollection.Items[i]).CallModeObject.SetRetainFocus();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the break type.
        /// </summary>
        /// <value>The break type.</value>
        [PropertyUsedInHashCode]
        public BrkType Type
        {
            get
            {
                return type;
            }
            set
            {
                if (type != value)
                {
                    type = value;
                    // Type uses the notification overload that also passes the new value, with
                    // null as the third argument.
                    OnPropertyChanged("Type", value, null);
                }
            }
        }

        [PropertyUsedInHashCode]
        public int FormIsn { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        [PropertyUsedInHashCode]
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                if (text != value)
                {
                    text = value;
                    OnPropertyChanged("Text");
                }
            }
        }

        [PropertyUsedInHashCode]
        public int ReturnExp { get; set; }
        public int Pos { get; set; }
        public int Len { get; set; }
        public int FlowPos { get; set; }

        /// <summary>
        /// Gets or sets the Scope.
        /// </summary>
        /// <value>The Scope.</value>
        [PropertyUsedInHashCode]
        public BrkScope Scope
        {
            get
            {
                return scope;
            }
            set
            {
                if (scope != value)
                {
                    scope = value;
                    // A Group scope forces propagation off: the flag is cleared and the expression
                    // display index is reset to 0. Propagate must already be set at this point,
                    // which is why ConvertFromDllElement assigns it before Scope.
                    if (scope == BrkScope.Group)
                    {
                        Propagate.TrueFalse = false;
                        Propagate.Expression.DisplayIndex = 0;
                    }

                    OnPropertyChanged("Scope");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Enabled YNEXP.
        /// </summary>
        /// <value>The Enabled YNEXP.</value>
        [PropertyUsedInHashCode]
        public TrueFalseExpression EnabledYNEXP
        {
            get
            {
                return enabledYNEXP;
            }
            set
            {
                if (enabledYNEXP != value)
                {
                    // Unsubscribing from the old expression keeps it from raising EnabledYNEXP
                    // after being replaced; the new value is subscribed at once, so it cannot be
                    // null.
                    if (EnabledYNEXP != null)
                        EnabledYNEXP.PropertyChanged -= EnabledYNEXP_PropertyChanged;
                    enabledYNEXP = value;
                    EnabledYNEXP.PropertyChanged += EnabledYNEXP_PropertyChanged;
                    OnPropertyChanged("EnabledYNEXP");
                }
            }
        }

        /// <summary>
        /// Any property change inside the enabled expression, whatever its name, is reported as a
        /// change of EnabledYNEXP itself.
        /// </summary>
        void EnabledYNEXP_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("EnabledYNEXP");
        }

        /// <summary>
        /// Gets or sets the Propagate.
        /// </summary>
        /// <value>The Propagate.</value>
        [PropertyUsedInHashCode]
        public TrueFalseExpression Propagate { get; set; }

        /// <summary>
        /// Gets or sets the ExecOn.
        /// </summary>
        /// <value>The ExecOn.</value>
        [PropertyUsedInHashCode]
        public ExecOn ExecOn { get; set; }

        /// <summary>
        /// Gets or sets the EngineDirect.
        /// </summary>
        /// <value>The EngineDirect.</value>
        [PropertyUsedInHashCode]
        public EngineDirect EngineDirect
        {
            get
            {
                return engineDirect;
            }
            set
            {
                if (engineDirect != value)
                {
                    engineDirect = value;
                    OnPropertyChanged("EngineDirect");
                }
            }
        }

        [PropertyUsedInHashCode]
        public TrueFalseExpression ShowMsg { get; set; }

        /// <summary>
        /// Gets the Last Positioned item.
        /// </summary>
        public int LastPositioned { get; set; }

        public int VeePos { get; set; }
        public int VeeLen { get; set; }
        public int VirLen { get; set; }
        public int ParametersCount { get; set; }
        public bool HasCallOper { get; set; }

        #endregion

        #region private methods

        /// <summary>
        /// Set the properties when the Trigger is changed
        /// </summary>
        /// <param name="newValue"> The new Trigger</param>
        /// <param name="oldValue"> The old Trigger</param>
        private void SetDefaultWhileTriggerChange(TriggerClass newValue, TriggerClass oldValue)
        {
            // Both types default to EngineEvent when the matching trigger is null, so replacing a
            // null trigger with an EngineEvent trigger counts as no type change and applies no
            // defaults.
            TriggerType newTriggerType = TriggerType.EngineEvent;
            TriggerType oldTriggerType = TriggerType.EngineEvent;

            if (newValue != null)
            {
                newTriggerType = newValue.TriggerType;
            }

            if (oldValue != null)
            {
                oldTriggerType = oldValue.TriggerType;
            }

            SetDefaultWhileTriggerTypeChange(newTriggerType, oldTriggerType);
        }

        /// <summary>
        /// Does nothing unless the type actually changes. Error gets the error defaults, and every
        /// other type sets EngineDirect to On. Timer and Enter also clear Text and turn propagation
        /// off, ExitProgram and Fatal clear Text, and in every case the event reference key of the
        /// current Trigger is reset. Example: going from Timer to Error runs SetDefaultForTypeError
        /// and resets the event key.
        /// </summary>
        public void SetDefaultWhileTriggerTypeChange(TriggerType newTriggerType, TriggerType oldTriggerType)
        {
            if (newTriggerType != oldTriggerType)
            {
                if (newTriggerType == TriggerType.Error)
                {
                    SetDefaultForTypeError();
                }
                else
                {
                    EngineDirect = EngineDirect.On;
                }

                if (newTriggerType == TriggerType.Timer || newTriggerType == TriggerType.Enter)
                {
                    Text = null;
                    // Propagate is dereferenced here, so it has to be assigned before a Timer or
                    // Enter type is applied.
                    Propagate.Expression.DisplayIndex = 0;
                    Propagate.TrueFalse = false;
                }

                if (newTriggerType == TriggerType.ExitProgram || newTriggerType == TriggerType.Fatal)
                {
                    Text = null;
                }

                Trigger.EventReference.ReferencedElementKey.reset();
                
            }
        }

        /// <summary>
        /// Set the properties when the Trigger Type is changed to TypeError
        /// </summary>
        private void SetDefaultForTypeError()
        {
            // Error defaults are execution on the server, a cleared engine direction and a message
            // shown. text is set through the field, so unlike the Text setter it raises no Text
            // notification.
            ExecOn = ExecOn.Server;
            EngineDirect = EngineDirect.Clear;
            ShowMsg.TrueFalse = true;
            text = null;
        }

        #endregion

        public int CmtLen { get; set; }
        public int CmtOfs { get; set; }
        public int PropListIdx { get; set; }
        public bool Expanded { get; set; }
        public bool Disabled { get; set; }
        public override int HeaderIsn { get; set; }

        /// <summary>
        /// True only for a record-level break of the Repetition type; record-level breaks of other
        /// types return false.
        /// </summary>
        public bool IsRecordMainLevel
        {
            get
            {
                return (Level == BrkLevel.Record && Type == BrkType.Repetition);
            }
        }

        public bool IsRemarkLevel
        {
            get
            {
                return Level == BrkLevel.Remark;
            }
        }

        public bool IsHandlerLevel
        {
            get
            {
                return Level == BrkLevel.Handler;
            }
        }

        public bool IsTaskLevel
        {
            get
            {
                return Level == BrkLevel.Task;
            }
        }

        public bool IsRecordLevel
        {
            get
            {
                return Level == BrkLevel.Record;
            }
        }

        public bool IsGroupLevel
        {
            get
            {
                return Level == BrkLevel.Group;
            }
        }

        public bool IsControlLevel
        {
            get
            {
                return Level == BrkLevel.Control;
            }
        }

        public bool IsFunctionLevel
        {
            get
            {
                return Level == BrkLevel.Function;
            }
        }

        public bool IsVariableChangeLevel
        {
            get
            {
                return Level == BrkLevel.Variable;
            }
        }

        public bool IsRecordMainCompatibleLevel
        {
            get
            {
                return Level == BrkLevel.MainRecordCompatible;
            }
        }

        public MgVar Reference
        {
            get
            {
                return reference;
            }
            set
            {
                if (reference != value)
                {
                    reference = value;
                    OnPropertyChanged("Reference");
                }
            }
        }

        /// <summary>
        /// Each execution mask is loaded and saved through its own conversion methods, by ref, into
        /// the matching field of the native record.
        /// </summary>
        public ExecutionMask BCExec = new ExecutionMask();
        public ExecutionMask RCExec = new ExecutionMask();
        public ExecutionMask WebCExec = new ExecutionMask();

        /// <summary>
        /// Read-only because the reference object is fixed at construction; only its referenced key
        /// changes.
        /// </summary>
        [PropertyUsedInHashCode]
        public DataElementReference Expression
        {
            get
            {
                return expression;
            }
        }

        #region protected methods

        /// <summary>
        /// Level and EngineDirect are written to their fields directly, so loading neither calls
        /// SetCallOperationRetainFocus nor raises their notifications, while Type, Text, Scope and
        /// EnabledYNEXP go through their setters and can notify.
        /// </summary>
        protected override void ConvertFromDllElement(StudioDllWrapper.BRK dllElement)
        {
            Isn = dllElement.Isn;
            level = (BrkLevel) dllElement.Level;
            Type = (BrkType) dllElement.Type;
            FormIsn = dllElement.FormIsn;
            Text = dllElement.Text;
            // The native ReturnExp goes into the expression reference key, not into the ReturnExp
            // property, which this method leaves unchanged.
            expression.ReferencedElementKey = dllElement.ReturnExp;
            // Propagate is loaded before Scope because the Scope setter writes into Propagate when
            // the scope becomes Group.
            Propagate = TrueFalseExpression.ConvertFromDllElement(dllElement.Propagate, Task);
            Scope = (BrkScope) dllElement.Scope;
            // Assigned through the setter so that the new expression gets subscribed; its
            // DefaultTrueFalse is then forced to true.
            EnabledYNEXP = TrueFalseExpression.ConvertFromDllElement(dllElement.EnabledYNEXP, Task);
            EnabledYNEXP.DefaultTrueFalse = true;
            engineDirect = (EngineDirect) dllElement.EngineDirect;
            ShowMsg = TrueFalseExpression.ConvertFromDllElement(dllElement.ShowMsg, Task);
            LastPositioned = dllElement.LastPositioned;
            HasCallOper = dllElement.HasCallOper;
            trigger.ConvertFromDllElement(dllElement.Trigger);
            BCExec.ConvertFromDllElement(dllElement.BCExec);
            RCExec.ConvertFromDllElement(dllElement.RCExec);
            WebCExec.ConvertFromDllElement(dllElement.WebCExec);
            PropListIdx = dllElement.PropListIdx;
            Expanded = dllElement.Expanded;
            ExecOn = ConvertExecOnFromCharToEnum(dllElement.ExecOn);
            Disabled = dllElement.Disabled;
            Reference.ConvertFromDllElement(dllElement.Reference);
            // The native PrmLen field holds the parameter count.
            ParametersCount = dllElement.PrmLen;
        }

        protected override void ConvertToDllElement(StudioDllWrapper.BRK dllElement)
        {
            dllElement.Isn = Isn;
            // Enums are stored as single chars in the native record, matching the casts used when
            // loading.
            dllElement.Level = (char) Level;
            dllElement.Type = (char) Type;
            dllElement.FormIsn = FormIsn;
            dllElement.Text = Text;
            dllElement.ReturnExp = expression.ReferencedElementKey;
            dllElement.Scope = (char) Scope;
            dllElement.EnabledYNEXP = TrueFalseExpression.ConvertToDllElement(EnabledYNEXP);
            dllElement.Propagate = TrueFalseExpression.ConvertToDllElement(Propagate);
            dllElement.EngineDirect = (char) EngineDirect;
            dllElement.ShowMsg = TrueFalseExpression.ConvertToDllElement(ShowMsg);
            dllElement.LastPositioned = LastPositioned;
            dllElement.HasCallOper = HasCallOper;
            trigger.ConvertToDllElement(ref dllElement.Trigger);
            BCExec.ConvertToDllElement(ref dllElement.BCExec);
            RCExec.ConvertToDllElement(ref dllElement.RCExec);
            WebCExec.ConvertToDllElement(ref dllElement.WebCExec);
            dllElement.PropListIdx = PropListIdx;
            dllElement.Expanded = Expanded;
            dllElement.ExecOn = ConvertExecOnFromEnumToChar(ExecOn);
            dllElement.Disabled = Disabled;
            Reference.ConvertToDllElement(ref dllElement.Reference);
            dllElement.PrmLen = ParametersCount;
        }

        private void ExpressionPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DisplayIndex")
            {
                OnPropertyChanged("expression");
            }
        }

        /// <summary>
        /// Maps native codes to ExecOn: 'O' is Both, 'S' is Server, 'C' is Client and ' ' is None.
        /// A zero char returns None at once, and on a task that isn't rich client every code gives
        /// None, as does any unlisted char. Example: 'S' gives Server on a rich-client task and
        /// None elsewhere.
        /// </summary>
        private ExecOn ConvertExecOnFromCharToEnum(char execOn)
        {
            ExecOn result = ExecOn.None;

            if (execOn == default(char))
                return result;

            if (Task.IsTaskRichClient)
            {		
                switch (execOn)
                {
                    case 'O':
                        result = ExecOn.Both;
                        break;
                    case 'S':
                        result = ExecOn.Server;
                        break;
                    case 'C':
                        result = ExecOn.Client;
                        break;
                    case ' ':
                        result = ExecOn.None;
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Reverse mapping that starts from a space. Codes are written for rich-client tasks and
        /// also for the main program; for any other task, and for None, a space is written.
        /// </summary>
        private char ConvertExecOnFromEnumToChar(ExecOn execOn)
        {
            char result = ' ';

            if (execOn == ExecOn.None)
                return result;

            if (Task.IsTaskRichClient || Task.IsMainProgram)
            {
                switch (execOn)
                {
                    case ExecOn.Server:
                        result = 'S';
                        break;
                    case ExecOn.Both:
                        result = 'O';
                        break;
                    case ExecOn.Client:
                        result = 'C';
                        break;
                }
            }

            return result;
        }

        #endregion
    }
}
