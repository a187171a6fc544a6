/*
 * Provides the common base for rows of a task's logic and data view grids. Each row pairs a break
 * (looked up by BreakIsn in the task's break collection), a flow record (Flw) and an optional data
 * object that the derived class builds for the flow's operation. All three are converted to and
 * from the native TASK_LINE_INFO structure. After loading from native data, the row subscribes to
 * property changes of the break, flow and data object, re-raises them as its own notifications and
 * marks the task dirty.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Collections.Generic;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Program.DataView.Header;
using StudioDllWrapper = TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Navigation;
using log4net;
using System.Reflection;
using TorriMex.Studio.Properties;


namespace TorriMex.Studio.Program.TaskItem
{
    public abstract class TaskLine : TaskTableDataElementBase<StudioDllWrapper.TASK_LINE_INFO>
    {
        /// <summary>
        /// Per-row payload whose concrete type depends on the flow operation; it is filled by
        /// CreateDataObject during ConvertFromDllElement and marshalled into the native data field
        /// on the way back.
        /// </summary>
        protected INotifyPropertyChanged dataObject;

        public abstract bool ComboBoxHeaderLineIsVisible { get; }
        public abstract bool ComboBoxOperationLineIsVisible { get; }
        
        /// <summary>
        /// Called while loading from native data after Flw is populated, so implementations can
        /// choose the type by the flow's operation; returning null means the row has no payload.
        /// </summary>
        public abstract INotifyPropertyChanged CreateDataObject();

        public TaskLine() 
            : base(null)
        {
            // The parameterless form leaves task, flow and parent null and the header ISN at 0.
            initData(null, null, 0, null);
        }

        public TaskLine(Task task, TaskLine parenrTaskLine, Flw flw, int headerIsn)
            : base(task)
        {
            initData(task, flw, headerIsn, parenrTaskLine);
        }

        private void initData(Task task, Flw flw, int headerIsn, TaskLine parenrTaskLine)
        {
            Task = task;
            Flw = flw;
            HeaderIsn = headerIsn;
            ParentTaskLine = parenrTaskLine;
            // DataObject is read only for the getter's side effect: the base getter just returns
            // the field, but an override can build the object here at construction time.
            var initializeData = this.DataObject;
        }

        [ColumnProperties(DisplayIndex = 1, ControlType = ControlTypes.Template, IsVisible = true)]
        public int MainColumn { get; set; }

        #region Line Type properties

        /// <summary>
        /// Line kind is decided by runtime type alone, not by any stored flag.
        /// </summary>
        public bool IsOnDataView { get { return this is DataViewTaskHeader || this is DataViewTaskOperation; } }
        public bool IsRowHeader { get { return this is TaskLineHeader; } }
        public bool IsRowOperation { get { return this is TaskLineOperation; } }
        public bool IsRemarkLine
        {
            get
            {
                return this is DataViewRemarkHeader || this is DataViewRemarkOperation ||
                    this is LogicRemarkHeader || this is LogicRemarkOperation;
            }
        }
        [PropertyUsedInHashCode]
        public Flw Flw { get; set; }
        /// <summary>
        /// Resolved on each read from the task's break collection; a BreakIsn of 0 means the row
        /// has no break and yields null.
        /// </summary>
        public Break Break { get { return BreakIsn != 0 ? (Break)Task.brkCollection.ByIsn(BreakIsn) : null; } }

        [PropertyUsedInHashCode]
        public int BreakIsn { get; set; }
        public TaskLine ParentTaskLine { get; set; }

        /// <summary>
        /// Null when there is no parent row or when the parent has no break.
        /// </summary>
        public Break GetParentBreak
        {
            get
            {
                if (this.ParentTaskLine == null)
                {
                    return null;
                }
                return this.ParentTaskLine.Break;
            }
        }
        #endregion

        public com.torrimex.util.RowType RowType { get; set; }
        public string Comment { get; set; }

        /// <summary>
        /// Combines the concrete type with the break and flow ISNs, matching what Equals compares
        /// apart from the task; a row without a flow contributes 0 for it.
        /// </summary>
        public override int GetHashCode()
        {
            return GetType().GetHashCode() + Break.Isn + (Flw == null ? 0 : Flw.Isn);
        }

        /// <summary>
        /// Two rows are equal only when they have the same concrete type, the same task, and the
        /// same break and flow ISNs; Comment, RowType and the data object are not compared.
        /// </summary>
        public override bool Equals(object o)
        {
            if (o == null)
            {
                return false;
            }

            if (GetType() != o.GetType())
            {
                return false;
            }

            TaskLine otherTaskLine = (TaskLine)o;

            return Task == otherTaskLine.Task
                && Break.Isn == otherTaskLine.Break.Isn
                && Flw.Isn == otherTaskLine.Flw.Isn;
        }

        public override int Isn { get; set; }

        public override int HeaderIsn { get; set; }

        [PropertyUsedInHashCode]
        public virtual INotifyPropertyChanged DataObject
        {
            get
            {
                return dataObject;
            }
        }

        public virtual bool ConditionIsDefaultValue { get; set; }

        [PropertyUsedInHashCode]
        public virtual bool IsParentOperation 
        {
            get
            {
                return false;
            }
        }

        public virtual List<object> LineComboBoxItems
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the ISN, the row type, the break data with its ISN and level, the flow, and the
        /// data object's marshalled buffer into the native structure.
        /// </summary>
        protected override void ConvertToDllElement(StudioDllWrapper.TASK_LINE_INFO dllElement)
        {
            dllElement.Isn = this.Isn;
            dllElement.Type = (int)this.RowType;

            // Break
            this.Break.ConvertToDllElement(dllElement.brk, null);
            dllElement.BreakIsn = this.BreakIsn;
            dllElement.BreakLevel = (int)this.Break.Level;

            // Flw
            if (this.Flw != null && Flw.Isn > 0)
            {
                // Reached only for a flow with a positive ISN; otherwise the native flw member is
                // left as it was.
                this.Flw.ConvertToDllElement(dllElement.flw, null);
            }

            // Logic line data
            if (this.dataObject != null)
            {
                dllElement.data = ((IDataElement)dataObject).MarshalData(dataObject);
            }

        }

        protected override void ConvertFromDllElement(StudioDllWrapper.TASK_LINE_INFO dllElement)
        {
            this.Isn = dllElement.Isn;
            this.RowType = (com.torrimex.util.RowType)dllElement.Type;
            // BreakIsn must be set before Break is read, because Break is looked up from it.
            this.BreakIsn = dllElement.BreakIsn;

            if (this.Break != null)
            {
                // Brk level value enforce by break data
                this.Break.Level = (com.torrimex.util.BrkLevel)dllElement.BreakLevel;
            }

            // Flw
            this.Flw = new Flw(this.Task);
            // The flow is replaced by a new one and must be loaded before CreateDataObject runs
            // below.
            this.Flw.ConvertFromDllElement(dllElement.flw, null);

            // Create the data element according to flow opeartion
            this.dataObject = this.CreateDataObject();
            if (this.dataObject != null)
            {
                ((IDataElement)dataObject).UnmarshalData(dllElement.data, dataObject);
            }

            if (dllElement.comment != IntPtr.Zero)
            {
                // The native comment string is copied into a managed string and its buffer freed,
                // so the pointer is not usable afterwards.
                this.Comment = MarshalObject.UnmarshalAndFreeUnicode(dllElement.comment);
            }

            this.RegisterEventHandlers();
        }

        private void RegisterEventHandlers()
        {
            if (this.Break != null)
            {
                this.Break.PropertyChanged += dataObject_PropertyChanged;
            }

            this.Flw.PropertyChanged += dataObject_PropertyChanged;

            // Subscribe verify invalidation to data-object change events
            if (this.DataObject != null && !(this.DataObject is Break))
            {
                // A data object that is itself a Break is left out; the row's Break was already
                // subscribed above.
                this.DataObject.PropertyChanged += dataObject_PropertyChanged;
            }
        }

        /// <summary>
        /// Unregister event handlers.
        /// This method is used as a hack to handle the situation when we
        /// replace a task line with a new one (for example - BEGIN GROUP => END GROUP).
        /// We want to make sure that the change we made to the new line will not
        /// affect the original line that was replaced (and will be destroyed).
        /// </summary>
        public virtual void UnregisterEventHandlers()
        {
            if (this.Break != null)
            {
                this.Break.PropertyChanged -= dataObject_PropertyChanged;
            }

            this.Flw.PropertyChanged -= dataObject_PropertyChanged;

            if (this.DataObject != null)
            {
                this.DataObject.PropertyChanged -= dataObject_PropertyChanged;
            }
        }

        /// <summary>
        /// Every change from the break, flow or data object is re-raised under the same name, some
        /// names also notify dependent properties, and any change marks the owning task dirty.
        /// </summary>
        protected virtual void dataObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);

            switch (e.PropertyName)
            {
                // Exec_ynexp backs the condition of operation rows and EnabledYNEXP backs that of
                // header rows; both appear as ConditionExpression.
                case "Exec_ynexp":
                case "EnabledYNEXP":
                    OnPropertyChanged("ConditionExpression");
                    break;
                case "TriggerType":
                case "Text":
                    OnPropertyChanged(e.PropertyName);
                    break;
                case "VeeClassWasChanged":
                    // We must notify all properties, so we pass empty string for property name
                    OnPropertyChanged(string.Empty);
                    break;
            }

            // The task is marked dirty for every property name, including names not listed above.
            this.Task.IsDirty = true;
        }

        /// <summary>
        /// get if task line is defined as "source"
        /// </summary>
        /// <returns></returns>
        public virtual bool IsMainSource()
        {
            //only Dataview line can be 'source line'
            bool result = false;
            // Only DATAVIEW_SRC rows carry a DataviewSrc payload, which the cast relies on; every
            // other operation answers false.
            if (this.Flw.Opr == com.torrimex.util.Opr.DATAVIEW_SRC)
            {
                result = ((DataviewSrc)DataObject).IsMainSource;
            }
            return result;
        }

        public bool IsDeclare()
        {
            bool result = false;
            // Same DATAVIEW_SRC check as IsMainSource, reading the declaration flag instead.
            if (this.Flw.Opr == com.torrimex.util.Opr.DATAVIEW_SRC)
            {
                result = ((DataviewSrc)DataObject).IsDeclaration;
            }
            return result;
        }

        public virtual bool IsDsql()
        {
            bool result = false;
            // Same DATAVIEW_SRC check again, reading the DSQL flag.
            if (Flw.Opr == com.torrimex.util.Opr.DATAVIEW_SRC)
            {
                result = ((DataviewSrc)DataObject).IsDsql;
            }
            return result;
        }

        /// <summary>
        /// Returns true, if line starts with                     
        /// beginning of a link toward another code line (GOTO).
        /// </summary>
        /// <returns> true, if line starts with                     
        /// beginning of a link toward another code line (GOTO)
        /// </returns>
        public virtual bool IsBeginLink()
        {
            return this.Flw.Opr == com.torrimex.util.Opr.BEGIN_LINK;
        }

        
        /// <summary>
        /// Block boundaries are decided by the flow record, so Flw must be set before this is read.
        /// </summary>
        public bool IsEndBlock
        {
            get { return Flw.IsOprEndBlock; }
        }

        public bool IsBeginBlock
        {
            get { return Flw.IsOprBeginBlock; }
        }

        /// <summary>
        /// Returns true, if line begins with end of link towards another code line (GOTO).
        /// </summary>
        /// <returns> true, if line begins with end of link towards another code line (GOTO)
        /// </returns>
        public virtual bool IsEndLink()
        {
            return this.Flw.Opr == com.torrimex.util.Opr.END_LINK;
        }

        public virtual String ObjectType
        {
            // Placeholder value for rows that do not override ObjectType.
            get { return "Not_Implemented";  }
        }
       
        public override PropertyWithBindingFactory PropertyFactory
        {
            get
            {
                // Created on first use for this row and reused on later reads.
                if (this.propertyFactory == null)
                {
                    this.propertyFactory = new TaskLinePropertyFactory(this);
                }

                return propertyFactory;
            }
        }

        public override PropertiesViewModel CreatePropertiesViewModel()
        {
            return new TaskLinePropertiesViewModel(this);
        }

        /// <summary>
        /// The default filters hide nothing; derived rows override them to drop properties by name
        /// or by PropType.
        /// </summary>
        public virtual bool Filter(object obj, string propertyName)
        {
            return true;
        }

        public virtual bool Filter(object obj, PropType propType)
        {
            return true;
        }

        /// <summary>
        /// A single static logger named after TaskLine, shared by all derived rows, such as the
        /// operation-change log in TaskLineOperation.
        /// </summary>
        protected static ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
