/*
 * Holds one expression of a task and fills itself from a native EXP_ITEM record only when first
 * needed. Most getters call EnsureFullLoad, which asks the task's ExpressionsCollection to load
 * the row for Isn into this instance until ConvertFromDllElement(EXP_ITEM) marks it fully loaded.
 * ConvertToDllElement writes the values back to a native record. ExpressionCollectionChanged drops
 * the loaded state of expressions whose text refers to other expressions and raises a change for
 * every property, so the next read loads them again. Changes inside any of the three ExecutionMask
 * objects are reported as "ExecutionMode".
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.Converters;
using System.ComponentModel;

namespace TorriMex.Studio.Program.Expressions
{
    public class Expression : TableDataElementBase<StudioDllWrapper.EXP_ITEM>, ILazyTableElement
    {
        /// <summary>
        /// Text read from the native CollapsedRTF pointer during loading, with no setter of its
        /// own.
        /// </summary>
        string collapsedRTF;
        ExecutionMask executionFlagsBC;
        ExecutionMask executionFlagsRC;
        ExecutionMask executionFlagsWebC;
        string expandedTextFormat;
        char returnAttributeDesc;
        /// <summary>
        /// False until ConvertFromDllElement(EXP_ITEM) runs; ExpressionCollectionChanged sets it
        /// back to false so the next getter call loads again.
        /// </summary>
        bool fullyLoaded;
        string shortFormat;
        /// <summary>
        /// Set during loading when the short format contains "ExpCalc" or "'EXP"; only such
        /// expressions are reloaded by ExpressionCollectionChanged.
        /// </summary>
        bool refersOtherExpression;
        /// <summary>
        /// Null means the expression parsed without error; DisplayErrorIndicator depends on this.
        /// </summary>
        string errorDescription;


        /// <summary>
        /// The three masks are created once and subscribed here; loading fills these same instances
        /// in place, so the subscriptions stay attached across reloads.
        /// </summary>
        public Expression(Task task)
        {
            Task = task;
            executionFlagsRC = new ExecutionMask();
            executionFlagsBC = new ExecutionMask();
            executionFlagsWebC = new ExecutionMask();
            executionFlagsRC.PropertyChanged += ExecutionFlags_PropertyChanged;
            executionFlagsBC.PropertyChanged += ExecutionFlags_PropertyChanged;
            executionFlagsWebC.PropertyChanged += ExecutionFlags_PropertyChanged;
        }

        public string CollapsedRTF
        {
            get
            {
                EnsureFullLoad();

                return collapsedRTF;
            }
        }

        /// <summary>
        /// Mirrors ExpandedTextFormat, whose setter raises "Description"; the converter strips
        /// newline characters for the grid column.
        /// </summary>
        [ColumnProperties(ValueConverterType = typeof(RemoveNewLineCharactersConverter))]
        public string Description
        {
            get { return ExpandedTextFormat; }
        }

        /// <summary>
        /// Mirrors ReturnAttributeDesc, whose setter raises the change notice for this name.
        /// </summary>
        public char ReturnAttributeDescription
        {
            get { return ReturnAttributeDesc; }
        }



        /// <summary>
        /// Goes through ErrorMessage, so reading it can trigger a full load.
        /// </summary>
        public bool DisplayErrorIndicator
        {
            get
            {
                return ErrorMessage != null;
            }
        }

        public string ErrorMessage
        {
            get
            {
                EnsureFullLoad();

                return errorDescription;
            }
            // Both names are raised so a bound error indicator updates along with the message
            // text.
            private set
            {
                errorDescription = value;
                OnPropertyChanged("DisplayErrorIndicator");
                OnPropertyChanged("ErrorMessage");
            }
        }

        public ExecutionMask ExecutionFlagsBC
        {
            get
            {
                EnsureFullLoad();

                return executionFlagsBC;
            }
            private set
            {
                executionFlagsBC = value;
            }
        }

        public ExecutionMask ExecutionFlagsRC
        {
            get
            {
                EnsureFullLoad();

                return executionFlagsRC;
            }
            private set
            {
                executionFlagsRC = value;
            }
        }

        public ExecutionMask ExecutionFlagsWebC
        {
            get
            {
                EnsureFullLoad();

                return executionFlagsWebC;
            }
            private set
            {
                executionFlagsWebC = value;
            }
        }

        public string ExpandedTextFormat
        {
            get
            {
                EnsureFullLoad();

                return expandedTextFormat;
            }
            // Raises "Description" only, since Description is the bound view of this value.
            set
            {
                expandedTextFormat = value;
                OnPropertyChanged("Description");
            }
        }

        public char ReturnAttributeDesc
        {
            get
            {
                EnsureFullLoad();

                return returnAttributeDesc;
            }
            set
            {
                returnAttributeDesc = value;
                OnPropertyChanged("ReturnAttributeDescription");
            }
        }

        /// <summary>
        /// Plain stored value; neither conversion method here reads or writes it.
        /// </summary>
        public override int HeaderIsn
        {
            get;
            set;
        }

        public override int Isn
        {
            get;
            set;
        }

        /// <summary>
        /// Marked for hash-code use; the setter raises no change notification.
        /// </summary>
        [ColumnProperties(HeaderResourceKey = "Expression_s", IsVisible = true)]
        [TorriMex.Studio.Utils.PropertyUsedInHashCode]
        public string ShortFormat
        {
            get
            {
                EnsureFullLoad();

                return this.shortFormat;
            }
            set
            {
                this.shortFormat = value;
            }
        }

        public Task Task
        {
            get;
            set;
        }

        public void ClearErrorMessage()
        {
            ErrorMessage = null;
        }

        /// <summary>
        /// Clears the key only; loaded values and the loaded flag are kept.
        /// </summary>
        public void Reset()
        {
            Isn = 0;
        }


        /// <summary>
        /// Key-only conversion: the int crossing the boundary is the Isn, nothing else is loaded.
        /// </summary>
        public void ConvertFromDllElement(int dllData)
        {
            Isn = dllData;
        }

        public int ConvertToDllElement()
        {
            return Isn;
        }


        /// <summary>
        /// Marks the instance loaded first, because the ShortFormat read at the end goes through
        /// its getter; without this the getter would call GetDataLine again from inside loading.
        /// </summary>
        protected override void ConvertFromDllElement(StudioDllWrapper.EXP_ITEM dllElement)
        {
            fullyLoaded = true;
            Isn = dllElement.Isn;
            this.shortFormat = dllElement.ShortFormat;
            // Assigned through the property so "Description" is raised.
            ExpandedTextFormat = dllElement.ExpandedFormat;
            // The pointer is turned into a string by UnmarshalAndFreeUnicode.
            collapsedRTF = Utils.MarshalObject.UnmarshalAndFreeUnicode(dllElement.CollapsedRTF);
            executionFlagsRC.ConvertFromDllElement(dllElement.ExecutionFlagsRC);
            executionFlagsBC.ConvertFromDllElement(dllElement.ExecutionFlagsBC);
            executionFlagsWebC.ConvertFromDllElement(dllElement.ExecutionFlagsWebC);
            StudioDllWrapper.MESSAGE_CODE errorCode = dllElement.ParseError;
            // Written to the field, not the setter, so no ErrorMessage or DisplayErrorIndicator
            // notification is raised here; any code other than MSG_SUCCESS becomes localized text.
            errorDescription = errorCode != StudioDllWrapper.MESSAGE_CODE.MSG_SUCCESS ? TorriMex.Studio.Utils.Localization.GetLocalizedDescription(errorCode) : null;
            // Example: a short format of "ExpCalc(3)" contains "ExpCalc", so this expression is
            // marked for reload when the collection changes.
            refersOtherExpression = ShortFormat.Contains("ExpCalc") || ShortFormat.Contains(@"'EXP");
            returnAttributeDesc = (char)dllElement.ReturnAttributeDesc;
        }



        /// <summary>
        /// Values are read through the getters, so an expression that was never loaded is loaded
        /// before it is written back.
        /// </summary>
        protected override void ConvertToDllElement(StudioDllWrapper.EXP_ITEM dllElement)
        {
            dllElement.Isn = Isn;
            // A null short format leaves the native field as it was; a 3000-character text is cut
            // to its first 2049 characters.
            if (ShortFormat != null)            
                dllElement.ShortFormat = (ShortFormat.Length > 2049) ? ShortFormat.Substring(0, 2049) : ShortFormat;            
            dllElement.ExpandedFormat = ExpandedTextFormat;
            ExecutionFlagsRC.ConvertToDllElement(ref dllElement.ExecutionFlagsRC);
            ExecutionFlagsBC.ConvertToDllElement(ref dllElement.ExecutionFlagsBC);
            ExecutionFlagsWebC.ConvertToDllElement(ref dllElement.ExecutionFlagsWebC);
           
            dllElement.ReturnAttributeDesc = ReturnAttributeDesc;

        }

        /// <summary>
        /// The key must be a boxed int; any other type throws InvalidCastException on the unboxing
        /// cast.
        /// </summary>
        public void SetKey(object key)
        {
            Isn = (int)key;
        }

        /// <summary>
        /// Both branches go through the ErrorMessage setter, so bound error indicators are
        /// notified.
        /// </summary>
        public void UpdateErrorMessage(StudioDllWrapper.MESSAGE_CODE messageCode)
        {
            if (messageCode != StudioDllWrapper.MESSAGE_CODE.MSG_SUCCESS)
            {
                ErrorMessage = TorriMex.Studio.Utils.Localization.GetLocalizedDescription(messageCode);
            }
            else
            {
                ClearErrorMessage();
            }
        }

        /// <summary>
        /// Relies on Task being set; the collection is expected to fill this same instance for the
        /// current Isn.
        /// </summary>
        private void EnsureFullLoad()
        {
            if (!fullyLoaded)
            {
                Task.ExpressionsCollection.GetDataLine(Isn, this);
            }
        }

        /// <summary>
        /// An empty property name tells WPF bindings that every property changed, so bound views
        /// read again and trigger the reload.
        /// </summary>
        public void ExpressionCollectionChanged()
        {
            if (refersOtherExpression)
            {
                fullyLoaded = false;
                OnPropertyChanged("");
            }
        }

        /// <summary>
        /// Any change inside any of the three masks is reported under the single name
        /// "ExecutionMode".
        /// </summary>
        void ExecutionFlags_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("ExecutionMode");
        }

    }
}
