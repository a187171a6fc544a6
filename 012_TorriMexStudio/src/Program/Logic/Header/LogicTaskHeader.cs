/*
 * Supplies what all logic header lines share: the header-type combo box, the property view model
 * and list model, validation, and the break record exposed as the line's data object. Subclasses
 * identify themselves by overriding Logic_GetLogicHeaderType, and the combo box reads that value
 * as its current selection. Choosing another type is passed on through PropertyChangeDelegate, not
 * stored here. Which cycle types the list offers depends on the owning task and the break level.
 */
using System;
using System.Collections.Generic;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.TaskRules;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.Converters;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using System.ComponentModel;
using TorriMex.Studio.Properties;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic;
using TorriMex.Studio.Program.DisplayForms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Repositories.Programs;
using com.torrimex.util;

namespace TorriMex.Studio.Program.Logic.Header
{
    public abstract class LogicTaskHeader : TaskLineHeader
    {
        public LogicTaskHeader(Task task) : base(task,null,null,0) { }

        public override EnumDisplayer HeaderLineComboBoxItems
        {
            get
            {
                return Logic_calcHeaderLineComboBoxItems();
            }
        }

        EnumDisplayer Logic_calcHeaderLineComboBoxItems()
        {
            // These five types are offered for every header, and the cycle types are appended
            // after them in a fixed order (record, control, group) when their conditions hold. For
            // example, a main program never gets RecordCycle or GroupCycle, while a batch task
            // that isn't the main program gets both.
            List<Object> objs = new List<Object>();
            objs.AddRange(new Object[] { LogicHeaderType.Remark, 
                                         LogicHeaderType.RangeChange,
                                         LogicHeaderType.RefreshInLoop,  
                                         LogicHeaderType.Event, 
                                         LogicHeaderType.Subroutine});

            if (this.shouldDisplayLogicRecord())
            {
                objs.Add(LogicHeaderType.RecordCycle);
            }

            if (this.shouldDisplayLogicControl())
            {
                objs.Add(LogicHeaderType.ControlCycle);
            }

            if (this.shouldDisplayLogicGroup())
            {
                objs.Add(LogicHeaderType.GroupCycle);
            }

            return TaskUtils.CreateEnumDisplayer(typeof(LogicHeaderType), objs);
        }

        [PropertyUsedInHashCode]
        public override object HeaderLineSelectedValue
        {
            get
            {
                return Logic_GetLogicHeaderType;
            }
            set
            {
                // The setter keeps no value: it reports the requested type only when it differs
                // from the current one, and the getter keeps returning the subclass's type. A
                // value that isn't a LogicHeaderType makes the cast throw.
                if ((LogicHeaderType)value != Logic_GetLogicHeaderType)
                {
                    PropertyChangeDelegate(this, "HeaderLineSelectedValue", value);
                }
            }
        }

        public virtual LogicHeaderType Logic_GetLogicHeaderType
        {
            get
            {
                // None is the result for any subclass that doesn't override this.
                return LogicHeaderType.None;
            }
        }

        public override string PropertyListTitle
        {
            get
            {
                return "";
            }
        }

        public override PropertiesViewModel CreatePropertiesViewModel()
        {
            return new LogicTaskLinePropertiesViewModel(this);
        }

        public override INotifyPropertyChanged CreateDataObject()
        {
            // No separate data object is built, because DataObject exposes the break record
            // itself.
            return null;
        }

        [PropertyUsedInHashCode]
        public override INotifyPropertyChanged DataObject
        {
            get
            {
                return Break;
            }
        }

        public override ModelType PropertyListModel
        {
            get
            {
                return ModelType.TaskruleLogicUnit;
            }
        }

        bool shouldDisplayLogicControl()
        {
            // Control cycles are offered for online, browser and interactive rich-client tasks, or
            // whenever the break is already at control level.
            return Task.IsTaskOnLine ||
                        Task.IsTaskBrowser ||
                        Task.TskRichClientInteractive ||
                        Break.Level == BrkLevel.eBrkLevelControl;
        }

        bool shouldDisplayLogicGroup()
        {
            return !Task.IsMainProgram && (Task.IsTaskBatch ||
                Break.Level == BrkLevel.eBrkLevelGroup);
        }

        bool shouldDisplayLogicRecord()
        {
            return !Task.IsMainProgram;
        }

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new LogicTaskHeaderPropertiesValidationRulesSet(this);
        }

        public bool IsSubFormControlNameExistInControlHeader(String controlName)
        {
            bool res = false;
            // Only controls flagged as sub-forms count, and names are compared with ordinal
            // equality. The loop stops at the first match, and an empty control list yields false.
            foreach (ControlData control in ((DisplayForm)Task.MainFormData).ControlsDataMEM.Items)
            {
                if (control.IsSubForm && (control.Name == controlName))
                {
                    res = true;
                    break;
                }
            }
            return res;
        }
    }
}
