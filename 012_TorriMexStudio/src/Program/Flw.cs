/*
 * Models one flow line of a task and copies it to and from the native FLW struct. The execution
 * condition is a TrueFalseExpression whose own change events are relayed as a change of
 * Exec_ynexp, so listeners on the flow line see edits made inside the expression. Dir and Mode
 * raise change notifications, while the other plain properties do not. Opr says what kind of
 * object the line carries, and the IsOpr properties each test it against one kind.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using System.ComponentModel;
using TorriMex.Studio.Bridge;


namespace TorriMex.Studio.Program
{
    public class Flw : TaskTableDataElementBase<StudioDllWrapper.FLW>
    {
        TrueFalseExpression exec_ynexp;
        FlowDirection dir;
        FlwMode mode;
        /// <summary>
        /// These are three separate masks, each loaded from and saved to the native mask field of
        /// the same name.
        /// </summary>
        public ExecutionMask BCExec = new ExecutionMask();
        public ExecutionMask RCExec = new ExecutionMask();
        public ExecutionMask WebCExec = new ExecutionMask();

        /// <summary>
        /// The task handed to the base class is the one ConvertFromDllElement passes on when it
        /// rebuilds the execution expression.
        /// </summary>
        public Flw(Task task)
            : base(task)
        {
            
        }
        
        #region IDataElement Implementation

        public override int Isn { get; set; }
        public int ObjectIsn { get; set; }/* this is the isn of the object connected with the flow line*/
        [PropertyUsedInHashCode]
        public TrueFalseExpression Exec_ynexp
        {
            get { return exec_ynexp; }
            set
            {
                // On a new value, the handler is first taken off the old expression, so a replaced
                // expression no longer raises changes for this line. The new value must not be
                // null, because the handler is attached to it without a check.
                if (exec_ynexp != value)
                {
                    if (Exec_ynexp != null)
                    {
                        Exec_ynexp.PropertyChanged -= Exec_ynexp_PropertyChanged;
                    }
                    exec_ynexp = value;
                    Exec_ynexp.PropertyChanged += Exec_ynexp_PropertyChanged; ;
                    OnPropertyChanged("Exec_ynexp"); 
                }
            }
        }
        public int Blk { get; set; }
        public com.torrimex.util.Opr Opr { get; set; }
        [PropertyUsedInHashCode]
        public FlowDirection Dir
        {
            get { return dir; }
            // Dir and Mode notify on every assignment, even when the value does not change.
            set { dir = value; OnPropertyChanged("Dir"); }
        }
        [PropertyUsedInHashCode]
        public FlwMode Mode
        {
            get { return mode; }
            set { mode = value; OnPropertyChanged("Mode"); }
        }
        public bool Disabled { get; set; }
        public override int HeaderIsn { get; set; }

        #endregion

        #region TableDataElementBase Implementation

        protected override void ConvertFromDllElement(StudioDllWrapper.FLW dllElement)
        {
            Isn = dllElement.Isn;
            // Only records with a positive Isn are read further. With an Isn of 0 or below, every
            // other property keeps whatever value it had before.
            if (Isn > 0)
            {

                ObjectIsn = dllElement.ObjectIsn;
                Exec_ynexp = TrueFalseExpression.ConvertFromDllElement(dllElement.exec_ynexp, this.Task);
                // DefaultTrueFalse is set after the expression is loaded, so its value never comes
                // from the native record.
                Exec_ynexp.DefaultTrueFalse = true;
                Blk = dllElement.blk;
                // Opr, Dir and Mode are cast directly from the native fields with no range check.
                Opr = (com.torrimex.util.Opr)dllElement.opr;
                Dir = (FlowDirection)dllElement.dir;
                Mode = (FlwMode)dllElement.mode;
                BCExec.ConvertFromDllElement(dllElement.BCExec);
                RCExec.ConvertFromDllElement(dllElement.RCExec);
                WebCExec.ConvertFromDllElement(dllElement.WebCExec);
                Disabled = dllElement.Disabled;
            }

        }

        /// <summary>
        /// Relays any change inside the expression under the single name Exec_ynexp.
        /// </summary>
        void Exec_ynexp_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Exec_ynexp");
        }

        protected override void ConvertToDllElement(StudioDllWrapper.FLW dllElement)
        {
            
            // Unlike loading, saving writes every field whatever Isn holds.
            dllElement.Isn = Isn;
            dllElement.ObjectIsn = ObjectIsn;
            dllElement.exec_ynexp = TrueFalseExpression.ConvertToDllElement(Exec_ynexp);
            dllElement.blk = Blk;
            // Opr goes out as an int, while Dir and Mode are narrowed to char.
            dllElement.opr = (int)Opr;
            dllElement.dir = (char)Dir;
            dllElement.mode = (char)Mode;
            BCExec.ConvertToDllElement(ref dllElement.BCExec);
            RCExec.ConvertToDllElement(ref dllElement.RCExec);
            WebCExec.ConvertToDllElement(ref dllElement.WebCExec);
            dllElement.Disabled = Disabled;
        }

        #endregion
        #region properties

        public bool IsOprEndLink
        {
            get
            {
                return this.Opr == com.torrimex.util.Opr.END_LNK;
            }
        }

        public bool IsOprBeginLink
        {
            get
            {
                return this.Opr == com.torrimex.util.Opr.BEGIN_LNK;
            }
        }

 
        public bool IsOprDataViewSrc
        {
            get
            {
                return this.Opr == com.torrimex.util.Opr.DATAVIEWSRC;
            }
        }

        public bool IsOprSelectFld
        {
            get
            {
                return this.Opr == com.torrimex.util.Opr.SELECT;
            }
        }
        /// <summary>Check if the object of the flow is a remark object of not</summary>
        public bool IsOprRemark
        {
            get
            {
                return this.Opr == com.torrimex.util.Opr.REMARK;
            }
        }

        public bool IsOprVerify
        {
            get
            {
                return this.Opr == com.torrimex.util.Opr.VERIFY;
            }
        }
        public bool IsOprEvaluate
        {
            get
            {
                return this.Opr == com.torrimex.util.Opr.EVALUATE;
            }
        }
        public bool IsOprUpdate
        {
            get
            {
                return this.Opr == com.torrimex.util.Opr.UPDATE;
            }
        }

        /// <summary>
        /// Returns true for both the begin and the end of a block, unlike IsOprBeginBlock and
        /// IsOprEndBlock, which each match only one side.
        /// </summary>
        public bool IsOprBlock
        {
            get
            {
                return this.Opr == com.torrimex.util.Opr.BEGIN_BLOCK || this.Opr == com.torrimex.util.Opr.END_BLOCK;
            }
        }

        public bool IsOprBeginBlock
        {
            get
            {
                return this.Opr == com.torrimex.util.Opr.BEGIN_BLOCK;
            }
        }
        public bool IsOprEndBlock
        {
            get
            {
                return this.Opr == com.torrimex.util.Opr.END_BLOCK;
            }
        }
        public bool IsOprFormOutput
        {
            get
            {
                return this.Opr == com.torrimex.util.Opr.FORM_OUTPUT;
            }
        }

        public bool IsOprFormInput
        {
            get
            {
                return this.Opr == com.torrimex.util.Opr.FORM_INPUT;
            }
        }

        public bool IsOprCall
        {
            get
            {
                return this.Opr == com.torrimex.util.Opr.CALL;
            }
        }

        public bool IsOprRaiseEvent
        {
            get
            {
                return this.Opr == com.torrimex.util.Opr.RAISE_EVENT;
            }
        }

        public bool IsOprUserExit
        {
            get
            {
                return this.Opr == com.torrimex.util.Opr.USER_EXIT;
            }
        }

        #endregion
    }
}
