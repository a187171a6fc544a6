#region Imports

using System.Runtime.CompilerServices;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Arguments;
using TorriMex.Studio.Utils;
using log4net;
using TorriMex.Studio.Validation;

#endregion

namespace TorriMex.Studio.Program
{
	/// <summary>
	///   DataElement which represent Raise Event Operation.
	/// </summary>
	public class RaiseEvent : TaskTableDataElementBase<StudioDllWrapper.RAISE_EVENT_ITEM>
	{
		#region Member Variables
			/// <summary> Holds the Destination CTX DataElementReference </summary>
		private DataElementReference destinationCTXExpression;
			/// <summary> Holds the Immediate YN DataElementReference </summary>
		private TrueFalseExpression immediateYNExpression;
			/// <summary> Holds the RaiseEvent Arg's list </summary>
		private ArgumentList argumentList;
			/// <summary> Holds the Trigger type </summary>
		private TriggerClass trigger;
		#endregion

		#region Constructor
		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="task"> Task that contains this DataElement </param>
		public RaiseEvent(Task task) : base(task)
		{
			// All sub-objects are created up front, so the properties below are never null after
			// construction.
			immediateYNExpression = new TrueFalseExpression(Task);
			destinationCTXExpression = Task.CreateExpressionReference();
			argumentList = new ArgumentList(Task);
			trigger = new TriggerClass(task);
		}
		#endregion

		#region Properties

			/// <summary> Holds the trigger type </summary>
		[PropertyUsedInHashCode]
		public TriggerClass Trigger
		{
			get { return trigger; }
			set
			{
				if (trigger != value)
				{
					trigger = value;
					OnPropertyChanged("Trigger");
					// ImmediateYNExpression is also raised because its display depends on the
					// trigger.
					OnPropertyChanged("ImmediateYNExpression");
				}
			}
		}

			/// <summary> Holds the Destination CTX expression </summary>
		[PropertyUsedInHashCode]
		public DataElementReference DestinationCTXExpression
		{
			get { return destinationCTXExpression; }
		}

			/// <summary> Holds the immediate YN expression </summary>
		[PropertyUsedInHashCode]
		public TrueFalseExpression ImmediateYNExpression
		{
			get { return immediateYNExpression; }
		}

			/// <summary> Holds the raise event arg's list </summary>
		[PropertyUsedInHashCode]
		public ArgumentList ArgumentList
		{
			get { return argumentList; }
			set
			{
				if (argumentList != value)
				{
					argumentList = value;
					OnPropertyChanged("ArgumentList");
				}
			}
		}

		/// <summary> Isn of this dataElement </summary>
		public override int Isn { get; set; }
		/// <summary> Isn of HeaderLine this dataElement is related to, Relevant for SubTask and Program items, otherwise, is irrelevant (= 0)</summary>
		public override int HeaderIsn { get; set; }
		#endregion

		#region IConvertible Methods

		/// <summary> Convert dll data to RaiseEvent properties </summary>
		/// <param name="dllElement"> Dll input object </param>
		protected override void ConvertFromDllElement(StudioDllWrapper.RAISE_EVENT_ITEM dllElement)
		{
			destinationCTXExpression.ReferencedElementKey = dllElement.destinationCTXExpression;
			// This replaces the TrueFalseExpression instance with a new one, and no change
			// notification is raised for it.
			immediateYNExpression = TrueFalseExpression.ConvertFromDllElement(dllElement.immediateYNExpression, Task);
			// The immediate flag defaults to true when no expression is given.
			immediateYNExpression.DefaultTrueFalse = true;

			argumentList.ConvertFromDllElement(dllElement.arguments, dllElement.argumentCount);
			trigger.ConvertFromDllElement(dllElement.Trigger);
		}

		/// <summary> Convert saved data into dll object for compiling </summary>
		/// <param name="dllElement"> Dll output object </param>
		protected override void ConvertToDllElement(StudioDllWrapper.RAISE_EVENT_ITEM dllElement)
		{
			dllElement.destinationCTXExpression = destinationCTXExpression.ReferencedElementKey;
			// The count is written before the arguments, and both come from the same list, so they
			// match.
			dllElement.argumentCount = argumentList.Count;
			dllElement.immediateYNExpression = TrueFalseExpression.ConvertToDllElement(immediateYNExpression);
			dllElement.arguments = argumentList.ConvertToDllElement();
			trigger.ConvertToDllElement(ref dllElement.Trigger);

		}
		#endregion
	}
}
