/*
 * Base for header rows of a task grid, which are containers and cannot be children. These rows
 * show the header combo box rather than the operation one. Their condition column edits the
 * break's EnabledYNEXP expression instead of the flow's.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Program.DataView.Header;
using StudioDllWrapper = TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Program.TaskItem
{
    public abstract class TaskLineHeader: TaskLine
    {
        public TaskLineHeader(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn)
            : base(task, parentTaskLine, flw, headerIsn)
        {

        }

        public virtual EnumDisplayer HeaderLineComboBoxItems
        {
            get
            {
                return TaskUtils.CreateEnumDisplayer(typeof(System.String), null);
            }
        }

        public String HeaderLineSelectedValueDesc
        {
            get
            {
                // Looks up the localized text for the current selection on each read; the setter
                // discards anything assigned.
                return Localization.GetLocalizedDescription(HeaderLineSelectedValue);
            }

            set { }
        }

        public virtual bool IsContainer
        {
            get { return true;  }
        }

        public virtual bool CanBeChild
        {
            get { return false; }
        }

        public virtual object HeaderLineSelectedValue
        {
            get { return null; }

            set
            {
                // The base stores nothing; it only raises the change with the new value and a null
                // old value, leaving the real update to overrides.
                OnPropertyChanged("HeaderLineSelectedValue", value, null);
            }
        }

        public override bool ComboBoxHeaderLineIsVisible
        {
            get
            {
                return true;
            }
        }

        public override bool ComboBoxOperationLineIsVisible
        {
            get
            {
                return false;
            }
        }        

        public override bool ConditionIsDefaultValue
        {
            get
            {
                // A row without a break counts as having the default condition; only a non-default
                // EnabledYNEXP on an existing break returns false.
                if (Break != null && !Break.EnabledYNEXP.IsDefaultValue())
                {
                    return false;
                }
                return true;
            }
        }

        [PropertyUsedInHashCode]
        public virtual TrueFalseExpression ConditionExpression
        {
            get
            {
                return Break.EnabledYNEXP;
            }
            set
            {
                // Assigns only when the value differs, so re-setting an equal expression never
                // reaches the break's setter.
                if (!Break.EnabledYNEXP.Equals(value))
                    Break.EnabledYNEXP = value;
            }
        }

        protected override void dataObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // ConditionExpression is raised here before the base handler runs its own
            // notifications and marks the task dirty.
            if(e.PropertyName == "EnabledYNEXP")
            {
                OnPropertyChanged("ConditionExpression");
            }

            base.dataObject_PropertyChanged(sender, e);
        }

    }
}
