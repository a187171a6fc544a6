/*
 * Represents one range row of a task: a variable, a mode and an expression, loaded from and saved
 * to a VARIABLE_RANGE_ITEM. The variable and expression references are created in the constructor.
 * Their change events become property changes unless events are held off by the counter behind
 * CanRaiseEvents. On load, the expression is not read from the item; it is copied from the
 * referenced Vee's minimum or maximum range, depending on the mode. The offered modes are narrowed
 * by looking at other rows of the same task that use the same variable.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

using TorriMex.Common.Utils;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Range;

namespace TorriMex.Studio.Program.Ranges
{
    /// <summary>
    /// This class represents a range item in the collection that can be filled in
    /// </summary>
    public class Range : TaskTableDataElementBase<VARIABLE_RANGE_ITEM>, IDisableEvents, INotifyPropertyChanged
    {
        /// <summary>
        /// ConvertFromDllElement writes this field directly, so loading the mode raises no change
        /// notification.
        /// </summary>
        private com.torrimex.util.RangeMode mode;

        public Range(Task taskCurrent) : base(taskCurrent)
        {
            Variable = taskCurrent.CreateVariableReference();
            Expression = taskCurrent.CreateExpressionReference();

            // The handlers are attached once. ConvertFromDllElement then sets Variable and
            // Expression inside EventsDisabler blocks, so loading raises none of these
            // notifications.
            Expression.ValueChangedEvent += Expression_ValueChangedEvent;
            Variable.ValueChangedEvent += Variable_ValueChangedEvent;
        }

        //Marshaled properties
        public int VeeIsn { get; set; }

        [ColumnProperties(DisplayIndex = 3, HeaderResourceKey = "RangeMode_s", ControlType = ControlTypes.ComboBox, ItemsSourceBindingPath = "Data.RangeModeOptions")]
        [PropertyUsedInHashCode]
        public com.torrimex.util.RangeMode Mode
        {
            get
            {
                return mode;
            }
            set
            {
                // A change is reported only when the value differs, and the old value is passed
                // along with the new one.
                if (mode != value)
                {
                    object originalValue = mode;
                    mode = value;
                    OnPropertyChanged("Mode", mode, originalValue);
                }
            }
        }

        [ColumnProperties(DisplayIndex = 1, HeaderResourceKey = "Var_s", MaxLength = 3, ColumnFactoryType = typeof(MgVarColumnFactory))]
        [ZoomableColumnWithDescriptionFactory(MaxDescriptionLength = 30)]
        [PropertyUsedInHashCode]
        public MgVar Variable { get; private set; }

        [ColumnProperties(DisplayIndex = 4, HeaderResourceKey = "Exp_s", zoomType = ZoomType.SelectExpression, ColumnFactoryType = typeof(ElementReferenceZoomableColumnFactory))]
        [PropertyUsedInHashCode]
        public DataElementReference Expression { get; private set; }

        public bool IsModeReadOnly
        {
            get
            {
                bool isModeReadOnly = false;
                // While no variable is chosen the mode is locked; RangePresenter binds the Mode
                // column's IsReadOnly to this property.
                if (Variable.IsKeyEmpty)
                {
                    isModeReadOnly = true;
                }
                return isModeReadOnly;
            }
        }

        public ObservableCollection<ChoiceOption> RangeModeOptions
        {
            get
            {
                com.torrimex.util.RangeMode[] notSelectables = null;
                
                // Another row of this task with the same variable literal limits the choices. If
                // that row is MIN, MAX is excluded; if it is MAX, MIN is excluded. The first such
                // row that is MIN or MAX decides. For example, with rows A (X, MIN) and B (X), B's
                // options leave out MAX.
                if (!Variable.IsKeyEmpty)
                {
                    foreach (Range range in Task.RangeCollection)
                    {
                        if (range != this && Variable.Literal == range.Variable.Literal)
                        {
                            if (range.Mode == com.torrimex.util.RangeMode.MIN)
                            {
                                notSelectables = new com.torrimex.util.RangeMode[] { com.torrimex.util.RangeMode.MAX };
                                break;                                
                            }
                            if (range.Mode == com.torrimex.util.RangeMode.MAX)
                            {
                                notSelectables = new com.torrimex.util.RangeMode[] { com.torrimex.util.RangeMode.MIN };
                                break;  
                            }
                        }
                    }
                }

                // A null exclusion array means every mode is offered, as when no other row shares
                // the variable.
                return ChoiceFactory.GetChoiceOptions(typeof(com.torrimex.util.RangeMode), notSelectables, false);
            }
        }

        //int counter to support bool property
        private int disableEventsCount { get; set; }

        //Indicates whether events can be raised, i.e. whether the count is zero.
        public bool CanRaiseEvents
        {
            get
            {
                // Each DisableEvents call raises the count and each EnableEvents call lowers it,
                // so events flow again only after every disable has been matched.
                return disableEventsCount == 0;
            }
        }

        public override int Isn { get; set; }
        public override int HeaderIsn { get; set; }

        #region Methods

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new RangeValidationRulesSet(this);
        }

        /// <summary>
        /// Input: A built DLL object containing the collection item data
        /// This method takes the collection data and stores into this object.
        /// </summary>
        /// <param name="dllElement">the marshaled object containing all the data</param>
        protected override void ConvertFromDllElement(VARIABLE_RANGE_ITEM dllElement)
        {
            Isn = dllElement.isn;
            VeeIsn = dllElement.veeIsn;
            using (IDisposable eventsDisabler = EventsDisabler())
            {
                // The key pairs the Vee Isn with parent level 0. Setting it with events off keeps
                // the Variable, RangeModeOptions and Mode notifications from firing during load.
                Variable.ReferencedElementKey = new ReferencedKey(VeeIsn, 0);
            }

            // The mode must be set before SetRangeExpData, because that method picks the
            // expression source by Mode.
            mode = (com.torrimex.util.RangeMode)dllElement.mode;

            // When no Vee has this Isn, ByIsn's result is null and the expression stays as it was
            // created.
            Vee vee = (Vee)Task.veeCollection.ByIsn(VeeIsn);
            // Handle case where vee doesn't exist
            if (vee != null)
            {
                using (IDisposable eventsDisabler = EventsDisabler())
                {
                    SetRangeExpData(vee);
                }
            }
        }

        protected override void ConvertToDllElement(VARIABLE_RANGE_ITEM dllElement)
        {
            dllElement.isn = Isn;
            // The Isn is taken from the current reference, not the loaded VeeIsn, so a newly
            // chosen variable is written back. The expression is not stored in the item.
            dllElement.veeIsn = Variable.ReferencedElementKey.Isn;
            // Mode is sent as a char, matching the Char marshal type that RangeCollection gives
            // "Mode".
            dllElement.mode = (char)Mode;
        }

        public void EnableEvents()
        {
            disableEventsCount--;
        }

        public void DisableEvents()
        {
            disableEventsCount++;
        }

        private void Variable_ValueChangedEvent(object sender, ValueChangedEventArgs e)
        {
            var newVariable = (ReferencedKey)e.NewValue;
            var oldVariable = (ReferencedKey)e.OldValue;
            if (CanRaiseEvents)
            {
                // Listeners receive the old and new variable Isn. RangeModeOptions and Mode are
                // raised as well, because the offered modes depend on the variable.
                OnPropertyChanged("Variable", newVariable.Isn, oldVariable.Isn);
                OnPropertyChanged("RangeModeOptions");
                OnPropertyChanged("Mode");
            }
        }

        private void Expression_ValueChangedEvent(object sender, ValueChangedEventArgs e)
        {
            if (CanRaiseEvents)
            {
                OnPropertyChanged("Expression", e.NewValue, e.OldValue);
            }
        }

        private void SetRangeExpData(Vee vee)
        {
            // MATCH reads from the same source as MAX; any other mode leaves the expression
            // unchanged.
            switch (Mode)
            {
                case com.torrimex.util.RangeMode.MIN:
                    Expression.ReferencedElementKey = vee.RangeMin.ReferencedElementKey;
                    break;
                case com.torrimex.util.RangeMode.MATCH:
                case com.torrimex.util.RangeMode.MAX:
                    Expression.ReferencedElementKey = vee.RangeMax.ReferencedElementKey;
                    break;
            }
        }

        //encapsulating the implementation of IDisableEvents.

        public IDisposable EventsDisabler()
        {
            // ConvertFromDllElement holds the returned object in using blocks around the steps
            // whose events it suppresses.
            return new EventsSuppresser(this);
        }

        #endregion Methods
    }
}
