/*
 * Holds one link record of a task, which names a file through dbh and a key of that file through
 * LinkKey, and converts it to and from the native LNK struct. The constructor only creates the
 * return variable reference. LinkKey stays null until ConvertFromDllElement builds it, so a save
 * must follow a load. Each load creates a fresh LinkKey whose parent is rebuilt from the same
 * native dbh field that dbh itself is read from.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Program
{
    public class Link : TaskTableDataElementBase<StudioDllWrapper.LNK>
    {
        public MgVar returnVar;
        /// <summary>
        /// Null until the first load; ConvertToDllElement reads it without a check.
        /// </summary>
        public ComponentElementReference LinkKey;
        public ExecutionMask BCExec = new ExecutionMask();
        public ExecutionMask RCExec = new ExecutionMask();
        public ExecutionMask WebCExec = new ExecutionMask();
        /// <summary>
        /// dbh always names a File object. Saving writes only its ReferencedElementKey.
        /// </summary>
        public ComponentElementReference dbh = new ComponentElementReference(Studio.Property.MagicObjects.File);

        #region IDataElement Implementation
        public override int Isn { get; set; }

        [PropertyUsedInHashCode]
        public MgVar ReturnVar
        {
            get { return returnVar; }
            set
            {
                returnVar = value;
            }
        }
        public TrueFalseExpression Validation_ynexp { get; set; }
        public int Close { get; set; }
        
        public int Vees { get; set; }
        public int Vee { get; set; }
        public com.torrimex.util.LnkMode Mode { get; set; }
        public com.torrimex.util.LDir Dir { get; set; }
        public com.torrimex.util.LnkEval_Cond Eval_Cond { get; set; }
        public string AltDbhName { get; set; }
        public bool Expanded { get; set; }
        public int PropListIdx { get; set; }
        public override int HeaderIsn { get; set; }

        #endregion

        public Link(Task task)
            : base(task)
        {
            // The return variable reference comes from the owning task, because both conversions
            // call into it directly.
            this.returnVar = task.CreateVariableReference();

        }
        
        #region TableDataElementBase Implementation

        protected override void ConvertFromDllElement(StudioDllWrapper.LNK dllElement)
        {
            Isn = dllElement.isn;
            this.returnVar.ConvertFromDllElement(dllElement.returnVar);
            Validation_ynexp = TrueFalseExpression.ConvertFromDllElement(dllElement.validation_ynexp, this.Task );
            Close = dllElement.close;
            Vees = dllElement.vees;
            Vee = dllElement.vee;
            Mode = (com.torrimex.util.LnkMode)dllElement.mode;
            Dir = (com.torrimex.util.LDir)dllElement.dir;
            Eval_Cond = (com.torrimex.util.LnkEval_Cond)dllElement.eval_cond;
            BCExec.ConvertFromDllElement(dllElement.BCExec);
            RCExec.ConvertFromDllElement(dllElement.RCExec);
            WebCExec.ConvertFromDllElement(dllElement.WebCExec);
            AltDbhName = dllElement.AltDbhName;
            PropListIdx = dllElement.PropListIdx;
            this.dbh.ConvertFromDllElement(dllElement.dbh);
            // The key reference has two levels. It is a Key object whose parent is a File complex
            // ISN loaded from the native dbh field, and its own Isn comes from the native key
            // field.
            this.LinkKey = new ComponentElementReference(Studio.Property.MagicObjects.Key);
            this.LinkKey.ReferencedElementKey.Parent = new ComplexIsn(Studio.Property.MagicObjects.File);
            this.LinkKey.ReferencedElementKey.Parent.ConvertFromDllElement(dllElement.dbh);
            this.LinkKey.ReferencedElementKey.Isn = dllElement.key;
        }

        protected override void ConvertToDllElement(StudioDllWrapper.LNK dllElement)
        {
            dllElement.isn = Isn;
            returnVar.ConvertToDllElement(ref dllElement.returnVar);
            dllElement.validation_ynexp = TrueFalseExpression.ConvertToDllElement(Validation_ynexp);
            dllElement.close = Close;
            dllElement.vees = Vees;
            dllElement.vee = Vee;
            // Mode, Dir and Eval_Cond are narrowed to char, so their values must fit in a char.
            dllElement.mode = (char)Mode;
            dllElement.dir = (char)Dir;
            dllElement.eval_cond = (char)Eval_Cond;
            BCExec.ConvertToDllElement(ref dllElement.BCExec);
            RCExec.ConvertToDllElement(ref dllElement.RCExec);
            WebCExec.ConvertToDllElement(ref dllElement.WebCExec);
            dllElement.AltDbhName = AltDbhName;
            dllElement.PropListIdx = PropListIdx;
            // Only the key's Isn is written back. The native file field comes from dbh, so a
            // change made only to LinkKey's parent is not saved.
            this.dbh.ReferencedElementKey.ConvertToDllElement(ref dllElement.dbh);
            dllElement.key = this.LinkKey.ReferencedElementKey.Isn;
        }

        #endregion
    }
}
