/*
 * Base for operation rows of a task grid. The condition column edits the flow's Exec_ynexp
 * expression, and the operation combo box is shown instead of the header one. The selected
 * operation value comes from the derived class through GetOperationLineSelectedValue, and changes
 * to it go through PropertyChangeDelegate.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Program.DataView.Operation;
using StudioDllWrapper = TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Property;
using System.Linq;
using TorriMex.Studio.Program.Logic.Header;

namespace TorriMex.Studio.Program.TaskItem
{
    public abstract class TaskLineOperation : TaskLine
    {
        public TaskLineOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn) : base(task, parentTaskLine, flw, headerIsn)
        {
            
        }

        public abstract object GetOperationLineSelectedValue();

        [PropertyUsedInHashCode]
        public virtual object OperationLineSelectedValue
        {
            get { return GetOperationLineSelectedValue(); }
            // Both the current and the new value are unboxed as int, so only boxed ints can be
            // assigned. Example: with current 3, assigning 3 does nothing; assigning 5 logs the
            // change from 3 to 5, passes 5 to PropertyChangeDelegate and then raises
            // OperationLineSelectedValue.
            set
            {
                object selectedValue = GetOperationLineSelectedValue();
                int oldCtlIdx = (int)selectedValue;
                int newCtlIdx = (int)value;
                if (oldCtlIdx != newCtlIdx)
                {
                    int tmpCtlIdx = (int)value;
                    Log.DebugFormat("Operation type changes from {0} to {1}", selectedValue, tmpCtlIdx);
                    PropertyChangeDelegate(this, "OperationLineSelectedValue", value);
                    OnPropertyChanged("OperationLineSelectedValue");
                }
            }
        }

        [PropertyUsedInHashCode]
        public virtual TrueFalseExpression ConditionExpression
        {
            get
            {
                return Flw.Exec_ynexp;
            }
            set
            {
                // Assigns only when the value differs, so an equal expression never reaches the
                // flow's setter.
                if (!Flw.Exec_ynexp.Equals(value))
                    Flw.Exec_ynexp = value;
            }
        }

        public override bool ConditionIsDefaultValue
        {
            get
            {
                // True when there is no flow, or when its Exec_ynexp is still the default.
                if (Flw != null && !Flw.Exec_ynexp.IsDefaultValue())
                {
                    return false;
                }
                return true;
            }
        }

        public object OperationLineSelectedValueDesc
        {
            get
            {
                // Reads the localized text for the current operation value on each access; the
                // setter ignores input.
                return Localization.GetLocalizedDescription(OperationLineSelectedValue);
            }

            set { }
        }

        public virtual EnumDisplayer OperationLineComboBoxItems
        {
            get
            {
                // Null unless a derived row supplies an item list.
                return null;
            }
        }

        public override bool ComboBoxHeaderLineIsVisible
        {
            get
            {
                return false;
            }
        }

        public override bool ComboBoxOperationLineIsVisible
        {
            get { return true; }
        }

    }
}
