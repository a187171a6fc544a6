using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Program.Arguments
{

    public class ArgumentList : ICloneable, IConvertible<StudioDllWrapper.ARGUMENT_LIST>
    {
        /// <summary>
        /// The struct size is the stride used to walk the unmanaged array.
        /// </summary>
        private static readonly int ARGUMENT_ITEM_SIZE =
            Marshal.SizeOf(new StudioDllWrapper.ARG_ITEM());
        private List<Argument> arguments;
        private CallOperationMode operationMode;

        /// <summary>
        /// used in ArgumentsPresenter.UpdateArguments to propagate csrView.ActiveView.EditedView to the ArgumentList
        /// </summary>
        public Task Task { get; set; }

        /// <summary>
        /// Initialises a new instance of Arguments
        /// </summary>
        public ArgumentList(Task Task)
        {
            this.Task = Task;
            arguments = new List<Argument>();
        }

        /// <summary>
        /// Initializes a new instance of Arguments.
        /// </summary>
        /// <param name="Task">Called task.</param>
        /// <param name="mode">Call operation mode. The operation mode affects formatting of number of arguments.</param>
        public ArgumentList(Task Task, CallOperationMode mode)
        {
            this.Task = Task;
            operationMode = mode;
            arguments = new List<Argument>();
        }

        /// <summary>
        /// Count of arguments in collection.
        /// </summary>
        public int Count
        {
            get { return arguments.Count; }
        }

        /// <summary>
        /// Initialises the Arguments class from the internal non managed representation which is produced by the DLL
        /// </summary>
        /// <param name="argPtr"></param>
        /// <param name="argumentCount"></param>
        public void ConvertFromDllElement(IntPtr argPtr, int argumentCount)
        {
            for (int i = 0; i < argumentCount; ++i)
            {
                Argument argument = new Argument(this.Task);
                argument.ConvertFromDllElement(ref argPtr);
                arguments.Add(argument);
                // The pointer moves one item per argument; argumentCount must not exceed the
                // length of the buffer.
                argPtr += ARGUMENT_ITEM_SIZE;
            }
        }

        /// <summary>
        /// Produces an internal non managed representation which is sent to the DLL 
        /// </summary>
        /// <returns></returns>
        public IntPtr ConvertToDllElement()
        {
            StudioDllWrapper.ARG_ITEM[] argItems = new StudioDllWrapper.ARG_ITEM[Count];
            for (int i = 0; i < Count; i++)
            {
                argItems[i] = new StudioDllWrapper.ARG_ITEM();
                arguments[i].ConvertToDllElement(argItems[i]);
            }

            return MarshalObject.ArrayToIntPtr(argItems);
        }

        public void Add(Argument argument)
        {
            arguments.Add(argument);
        }

        /// <summary>
        /// Get list of Argument elements.
        /// </summary>
        /// <returns></returns>
        public List<Argument> GetArgumentList()
        {
            return arguments;
        }

        /// <summary>
        /// Provide string containing count of elements in collection.
        /// Format of returned string depends on rules for different operation modes.
        /// </summary>
        /// <returns></returns>
        public string CountToString()
        {
            if (IsInvokeWithArgumentsOperation())
            {
                // Invoke modes do not count one of the entries. For example, 3 arguments show as
                // "2", and 0 shows as "0".
                return arguments.Count == 0 ? arguments.Count.ToString() : (arguments.Count - 1).ToString();
            }
            return arguments.Count.ToString();
        }

        public override string ToString()
        {
            string argumentsText = Properties.Resources.CrfStrArguments_s;

            if (IsInvokeWithArgumentsOperation())
            {
                return string.Format("[{0} {1}]", arguments.Count > 0 ? arguments.Count - 1 : 0, argumentsText);
            }
            return string.Format("[{0} {1}]", arguments.Count, argumentsText);
        }

        private bool IsInvokeWithArgumentsOperation()
        {
            return operationMode == CallOperationMode.CALL_TASK_NEW ||
            operationMode == CallOperationMode.CALL_PROGRAM_NEW ||
            operationMode == CallOperationMode.CALL_MENU_NEW ||
            operationMode == CallOperationMode.CALL_TASK_ACTIVE;
        }

        #region Clone

        /// <summary>
        /// Clone an argument collection
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The copy is deep: every Argument is cloned, so edits to the copy do not change the
            // original.
            ArgumentList other = (ArgumentList)MemberwiseClone();
            other.arguments = new List<Argument>();

            foreach (Argument argument in arguments)
            {
                other.arguments.Add((Argument)argument.Clone());
            }

            return other;
        }

        #endregion

        #region IConvertible<ARGUMENT_LIST> Members

        public void ConvertToDllElement(ref StudioDllWrapper.ARGUMENT_LIST dllElement)
        {
            dllElement.count = Count;
            dllElement.arguments = ConvertToDllElement();
        }

        public void ConvertFromDllElement(StudioDllWrapper.ARGUMENT_LIST dllElement)
        {
            ConvertFromDllElement(dllElement.arguments, dllElement.count);
        }

        #endregion

        public override int GetHashCode()
        {
            // The hash is reference-based while Equals compares contents, so equal lists can hash
            // differently.
            return base.GetHashCode();
        }

        /// <summary>
        /// Checks whether an object is equal to this one. Does not respect different ordering of two ArgumentLists with same set of elements.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as ArgumentList;

            if (other == null)
            {
                // A null or other-type object equals an empty list.
                if (arguments.Count == 0)
                    return true;
                return false;
            }

            if (arguments.Count != other.arguments.Count)
                return false;

            // The comparison is positional, so the same arguments in a different order are not
            // equal.
            for (int i = 0; i < arguments.Count; ++i)
            {
                Argument argA = arguments[i];
                Argument argB = other.arguments[i];

                if (!argA.Equals(argB))
                    return false;
            }

            return true;
        }
        }
    }
