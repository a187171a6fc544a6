#region Imports

using System.ComponentModel;
using System.Runtime.CompilerServices;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using log4net;
using TorriMex.Studio.Validation;

#endregion


namespace TorriMex.Studio.Program
{
	/// <summary>
	///   DataElement which represents all the Evaluate operation's information.
	/// </summary>
	public class Evaluate : TaskTableDataElementBase<StudioDllWrapper.EVAL_ITEM>
	{
		#region Member Variables

		/// <summary> Holds Data Refernece </summary>
		private DataElementReference expression;

		/// <summary> Holds Result variable </summary>
		/// <remarks> Holds the Result </remarks>
		public MgVar resultVee;

		#endregion

		#region Constructor
		/// <summary>
		///  Ctor
		/// </summary>
		/// <param name="task"> Task that contains this DataElement </param>
		public Evaluate(Task task) :base(task)
		{
			// The expression and result variable are created at construction, so neither property
			// is ever null.
			expression = task.CreateExpressionReference();
			resultVee = task.CreateVariableReference();
		}
		#endregion

		#region Properties

		/// <summary> Isn of this dataElement </summary>
		public override int Isn { get; set; }
		/// <summary> Isn of HeaderLine this dataElement is related to, Relevant for SubTask and Program items, otherwise, is irrelevant (= 0)</summary>
		public override int HeaderIsn { get; set; }
        
		/// <summary> Shows the expression that will be evaluated </summary>
		[PropertyUsedInHashCode]
		public DataElementReference Expression
		{
			get { return expression; }
		}

		/// <summary> Where the expression result will be saved </summary>
		[PropertyUsedInHashCode]
		public MgVar ResultVee
		{
			get { return resultVee; }
		}

		#endregion

		#region IConvertible Methods

		/// <summary> Convert to Evaluate Operation members to data received from Dll </summary>
		/// <param name="dllElement"> Dll output object </param>
		protected override void ConvertFromDllElement(StudioDllWrapper.EVAL_ITEM dllElement) 
		{
            ResultVee.ConvertFromDllElement(dllElement.resVar);
            // The result variable is read before the expression key; each comes from a separate
            // native field.
            expression.ReferencedElementKey = dllElement.exp;
		}

		/// <summary> Fill the Dll object with all the evaluate data elements </summary>
		/// <param name="dllElement"> Dll object </param>
		protected override void ConvertToDllElement(StudioDllWrapper.EVAL_ITEM dllElement)  
		{
			ResultVee.ConvertToDllElement(ref dllElement.resVar);
		    dllElement.exp = Expression.ReferencedElementKey;
        }
		#endregion

		/// <summary>
		/// Raises a change notification for Expression only.
		/// </summary>
		private void ExpressionPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged("Expression");
		}
	}
}
