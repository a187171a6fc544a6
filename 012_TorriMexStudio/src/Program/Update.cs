/*
 * Update item of a task's logic, kept in step with the DLL's UPDATE_ITEM record. The target
 * variable and the expression key are held as references created from the task, and the mode and
 * abort flag are converted to and from characters. Expression is marked for use in hash codes.
 */
using System.ComponentModel;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program
{
    /// <summary>
    /// Describes an update in program logic.
    /// </summary>
    public class Update : TaskTableDataElementBase<StudioDllWrapper.UPDATE_ITEM>
    {
        #region fields

        public MgVar Var;
        public DataElementReference expression;

        #endregion

        #region Properties

        public override int Isn { get; set; }

        public override int HeaderIsn { get; set; }
        
        [PropertyUsedInHashCode]
        public DataElementReference Expression
        {
            get { return expression; }
        }

        public UpdateMode Mode { get; set; }

        public bool ForceUpate { get; set; }

        #endregion

        #region Methods

        public Update(Task task) : base(task)
        {
            expression = task.CreateExpressionReference();
            Var = task.CreateVariableReference();
        }

        protected override void ConvertFromDllElement(StudioDllWrapper.UPDATE_ITEM dllElement)
        {
            Var.ConvertFromDllElement(dllElement.Var);
            expression.ReferencedElementKey = dllElement.exp;
            // Mode holds the numeric code of the mode character and is cast back to char on write.
            Mode = (UpdateMode)dllElement.mode;
            // Any abort character other than 'Y' reads as forced, so on write-back it becomes 'N';
            // for example 'X' reads as true and is written as 'N'.
            ForceUpate = dllElement.abort != 'Y';
        }

        protected override void ConvertToDllElement(StudioDllWrapper.UPDATE_ITEM dllElement)
        {
            Var.ConvertToDllElement(ref dllElement.Var);
            dllElement.exp = Expression.ReferencedElementKey;
            dllElement.mode = (char)Mode;
            dllElement.abort = ForceUpate ? 'N' : 'Y';
        }

        void ExpressionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Expression");
        }

        #endregion
    }
}
