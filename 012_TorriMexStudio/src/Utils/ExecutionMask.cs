using System;

using TorriMex.Common.ViewModel;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Utils
{
    /// <summary>
    /// Information about the execution flags of a data element
    /// </summary>
    public class ExecutionMask : ObservableObject, IConvertible<StudioDllWrapper.EXECUTION_MASK>
    {
        /// <summary>
        /// The mask of the data element
        /// </summary>
        public ExecutionMaskFlags Mask { get; private set; }

        #region IConvertible<StudioDllWrapper.EXECUTION_MASK> Members

        public void ConvertFromDllElement(StudioDllWrapper.EXECUTION_MASK dllData)
        {
            // The flags are narrowed to char for the native record.
            Mask = (ExecutionMaskFlags)dllData.mask;
            // An empty property name tells listeners that every property changed.
            OnPropertyChanged("");
        }

        public void ConvertToDllElement(ref StudioDllWrapper.EXECUTION_MASK dllData)
        {
            dllData.mask = (char)Mask;
        }

        #endregion
    }
}
