/*
 * Property-grid strategies for data view lines decide, for each property, whether it shows,
 * whether it can be edited, and which editor or display converter it uses. Some also set a storage
 * type or zoom. Each class keeps the task line given to its constructor, usually a DataViewHeader,
 * and reads it only when the grid asks. Most visibility checks show the property on main source,
 * declare or begin-link lines. Read-only checks combine whether the data source references an
 * element, whether the task is the main program, the source kind, and its resident or open mode.
 */
using System.ComponentModel;
using System.Drawing.Design;
using TorriMex.Studio.Program.DataView.Header;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.DataView
{
    /// <summary>
    /// Supplies the field-number editor and display for a variable operation line. The line is
    /// stored only when it is a DataViewVariableOperation, so the field stays null for other line
    /// kinds.
    /// </summary>
    internal class DataViewFldNumStrategy : IPropertyUIEditor, IPropertyDisplay
    {
        private DataViewVariableOperation line;

        public DataViewFldNumStrategy(Program.TaskItem.TaskLine line)
        {
            if (line is DataViewVariableOperation)
            {
                this.line = (DataViewVariableOperation)line;
            }
        }

        /// <summary>
        /// A selection editor is offered only for column variables. It is scoped by the value
        /// GetDbhComplexIsn returns for the variable's Vee. Non-column lines get null, so no
        /// editor.
        /// </summary>
        public virtual UITypeEditor GetEditor()
        {
            return this.line.IsColumn ? new FldNumSelectionUIEditor(this.line, PropType.Index, this.line.Task.GetDbhComplexIsn(this.line.Variable.Vee)) : null;
        }
        /// <summary>
        /// Shows the chosen field through the element-reference converter with the Field object
        /// kind, whether or not the line is a column.
        /// </summary>
        public virtual TypeConverter GetConverter()
        {
            return new ComponentElementReferenceDisplayConverter(MagicObjects.Field , this.line);
        }
    }

    /// <summary>
    /// Data source number property built on the repository strategy. Only SQL, memory ISAM and XML
    /// data source models can be selected.
    /// </summary>
    internal class DataViewDataSrcNumStrategy : RepositoryStrategy, IPropertyReadOnly, IPropertyDisplay
    {

        #region Fields

        private Program.TaskItem.TaskLine taskLine;

        #endregion

        #region Constructors

        public DataViewDataSrcNumStrategy(Program.TaskItem.TaskLine taskLine)
            : base(taskLine, PropType.DataSrcNum, MagicObjects.File)
        {
            this.taskLine = taskLine;
            // Runs after the base constructor, so these three model types are added to
            // AllowedModelTypes as the base leaves it.
            AllowedModelTypes.AddRange(new[]
            {
                ModelType.DatasourceSql, 
                ModelType.DatasourceMemoryisam, ModelType.DatasourceXml
            });
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shown on main source, declare and begin-link lines. Every other data view line hides it,
        /// whatever the default.
        /// </summary>
        public override bool IsVisible(bool defaultVisibility)
        {
            return taskLine.IsMainSource() || taskLine.IsDeclare() || taskLine.Flw.IsOprBeginLink;
        }

        /// <summary>
        /// Both conditions must hold for read-only: the source references no element and the task
        /// is the main program. A referenced source, or any non-main task, stays editable. The cast
        /// requires the line to be a DataViewHeader.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            return !((DataViewHeader) taskLine).DbhSource.HasReferencedElement && taskLine.Task.IsMainProgram;
        }

        #endregion
    }

    internal class DataViewAccessStrategy : IPropertyVisible, IPropertyReadOnly
    {

        #region Fields

        private DataViewHeader dataViewHeaderLine;

        #endregion

        #region Constructors

        public DataViewAccessStrategy(DataViewHeader line)
        {
            dataViewHeaderLine = line;
        }

        #endregion

        #region Methods

        public bool IsVisible(bool defaultVisibility)
        {
            return dataViewHeaderLine.IsMainSource() || dataViewHeaderLine.IsDeclare() || dataViewHeaderLine.Flw.IsOprBeginLink;
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this reads: no referenced element, or main
        /// program, or a non-XML source whose resident mode is not NO. Example: a referenced
        /// non-XML source in a sub-task with resident mode NO is editable. Change the resident mode
        /// away from NO and it turns read-only. XML sources skip the resident check.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            com.torrimex.util.Resident residentMode = dataViewHeaderLine.DataSourceResidentMode;
            return !dataViewHeaderLine.DbhSource.HasReferencedElement || dataViewHeaderLine.Task.IsMainProgram || !dataViewHeaderLine.IsXmlSource && residentMode != com.torrimex.util.Resident.NO;
        }

        #endregion
    }

    /// <summary>
    /// Caching rules. Unlike most sibling rules, main source lines do not show this property; only
    /// declare and begin-link lines do.
    /// </summary>
    internal class DataViewCachingStrategy : IPropertyVisible, IPropertyReadOnly
    {

        #region Fields

        private DataViewHeader dataViewHeaderLine;

        #endregion

        #region Constructors

        public DataViewCachingStrategy(DataViewHeader line)
        {
            dataViewHeaderLine = line;
        }

        #endregion

        #region Methods

        public bool IsVisible(bool defaultVisibility)
        {
            return dataViewHeaderLine.IsDeclare() || dataViewHeaderLine.Flw.IsOprBeginLink;
        }

        /// <summary>
        /// Editable only for a non-XML source that references an element, in a task other than the
        /// main program.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            return !dataViewHeaderLine.DbhSource.HasReferencedElement || dataViewHeaderLine.IsXmlSource || dataViewHeaderLine.Task.IsMainProgram;
        }

        #endregion
    }

    internal class DataViewDataSourceNameStrategy : IPropertyVisible, IPropertyReadOnly, IPropertyStorageType
    {

        #region Fields

        private DataViewHeader dataViewHeaderLine;

        #endregion

        #region Constructors

        public DataViewDataSourceNameStrategy(DataViewHeader line)
        {
            dataViewHeaderLine = line;
        }

        #endregion

        #region Methods

        public bool IsVisible(bool defaultVisibility)
        {
            return dataViewHeaderLine.IsMainSource() || dataViewHeaderLine.IsDeclare() || dataViewHeaderLine.Flw.IsOprBeginLink;
        }

        /// <summary>
        /// Read-only when nothing is referenced, or for an XML source whose XsdVarVee is above 0. A
        /// referenced XML source with XsdVarVee of 0 or less stays editable, and so does any
        /// referenced non-XML source.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            int varVee = dataViewHeaderLine.XsdVarVee;
            return !dataViewHeaderLine.DbhSource.HasReferencedElement || (dataViewHeaderLine.IsXmlSource && varVee > 0);
        }

        /// <summary>
        /// Returns 'A' for every line and ignores the default passed in.
        /// </summary>
        public char GetStorageType(char defaultStorageType)
        {
            return 'A';
        }

        #endregion
    }

    /// <summary>
    /// Data source description rules. Visibility uses IsDsql where other rules use the declare
    /// check, and DataViewDsql lines also get zoom.
    /// </summary>
    internal class DataViewDataSrcDescStrategy : IPropertyVisible, IPropertyReadOnly, IPropertyEnableZoom
    {

        #region Fields

        private DataViewHeader dataViewHeaderLine;

        #endregion

        #region Constructors

        public DataViewDataSrcDescStrategy(DataViewHeader line)
        {
            dataViewHeaderLine = line;
        }

        #endregion

        #region Methods

        public bool IsVisible(bool defaultVisibility)
        {
            return dataViewHeaderLine.IsMainSource() || dataViewHeaderLine.IsDsql() || dataViewHeaderLine.Flw.IsOprBeginLink;
        }

        /// <summary>
        /// Two steps. A non-null source with no referenced element is read-only. Otherwise,
        /// including a null DbhSource, the result falls back to whether the line is a DataViewDsql,
        /// so a Dsql line can never be edited here.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool readOnly = dataViewHeaderLine.DbhSource != null && !dataViewHeaderLine.DbhSource.HasReferencedElement;
            if (!readOnly) readOnly = dataViewHeaderLine is DataViewDsql;
            return readOnly;
        }

        /// <summary>
        /// Explicit interface member, reachable only through IPropertyEnableZoom. Zoom is offered
        /// only for DataViewDsql lines, the same lines the read-only check always locks.
        /// </summary>
        bool IPropertyEnableZoom.EnableZoom()
        {
            return dataViewHeaderLine is DataViewDsql;
        }

        #endregion
    }

    /// <summary>
    /// Link direction rules, shown only on begin-link lines.
    /// </summary>
    internal class DataViewDirectionStrategy : IPropertyVisible, IPropertyReadOnly
    {

        #region Fields

        private Program.TaskItem.TaskLine taskLine;

        #endregion

        #region Constructors

        public DataViewDirectionStrategy(Program.TaskItem.TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }

        #endregion

        #region Methods

        public bool IsVisible(bool defaultVisibility)
        {
            return taskLine.Flw.IsOprBeginLink;
        }

        /// <summary>
        /// Only a DataViewBeginLink can be read-only, and only when its link mode is OUTER_JOIN or
        /// INNER_JOIN. Any other line, or any other mode, is editable.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool readOnly = false;
            var line = taskLine as DataViewBeginLink;
            if (line != null) readOnly = line.Link.Mode == com.torrimex.util.LnkMode.OUTER_JOIN || line.Link.Mode == com.torrimex.util.LnkMode.INNER_JOIN;
            return readOnly;
        }

        #endregion
    }

    /// <summary>
    /// Evaluate-link property, visible only on begin-link lines. It has no read-only rule of its
    /// own.
    /// </summary>
    internal class DataViewEvaluateLinkStrategy : IPropertyVisible
    {

        #region Fields

        private Program.TaskItem.TaskLine taskLine;

        #endregion

        #region Constructors

        public DataViewEvaluateLinkStrategy(Program.TaskItem.TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }

        #endregion

        #region Methods

        public bool IsVisible(bool defaultVisibility)
        {
            return taskLine.Flw.IsOprBeginLink;
        }

        #endregion
    }

    internal class DataViewIdentifyModifiedRowStrategy : IPropertyVisible, IPropertyReadOnly
    {

        #region Fields

        private DataViewHeader dataViewHeaderLine;

        #endregion

        #region Constructors

        public DataViewIdentifyModifiedRowStrategy(DataViewHeader line)
        {
            dataViewHeaderLine = line;
        }

        #endregion

        #region Methods

        public bool IsVisible(bool defaultVisibility)
        {
            return dataViewHeaderLine.IsMainSource() || dataViewHeaderLine.IsDeclare() || dataViewHeaderLine.Flw.IsOprBeginLink;
        }

        /// <summary>
        /// Read-only when nothing is referenced, in the main program, for any XML source, or when
        /// the transaction mode is PHYSICAL. The last clause adds only non-XML sources, since XML
        /// ones are already caught. Editing therefore needs a referenced non-XML source in a
        /// non-main task whose transaction mode is not PHYSICAL.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isPhysicalTransMode = dataViewHeaderLine.Task.TskrData.TransMode == com.torrimex.util.TransMode.PHYSICAL;
            return !dataViewHeaderLine.DbhSource.HasReferencedElement || dataViewHeaderLine.Task.IsMainProgram ||
                   dataViewHeaderLine.IsXmlSource ||
                   (!dataViewHeaderLine.IsXmlSource && isPhysicalTransMode);
        }

        #endregion
    }

    /// <summary>
    /// Key property of a data source, combining editor, display, visibility, read-only and
    /// expression rules in one class.
    /// </summary>
    internal class DataViewKeyStrategy : IPropertyUIEditor, IPropertyVisible, IPropertyReadOnly, IPropertyDisplay, IPropertyHasExpression
    {

        #region Fields

        private DataViewHeader dataViewHeaderLine;

        public DataViewKeyStrategy(DataViewHeader line)
        {
            dataViewHeaderLine = line;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Opens the data source key editor on this header for the Index property type.
        /// </summary>
        public virtual UITypeEditor GetEditor()
        {
            return new DataSourceKeyUIEditor(dataViewHeaderLine, PropType.Index);
        }

        public TypeConverter GetConverter()
        {
            return new ComponentElementReferenceDisplayConverter(MagicObjects.Key, dataViewHeaderLine);
        }

        /// <summary>
        /// Unlike the other header rules, declare lines do not show the key.
        /// </summary>
        public bool IsVisible(bool defaultVisibility)
        {
            return dataViewHeaderLine.IsMainSource() || dataViewHeaderLine.Flw.IsOprBeginLink;
        }

        /// <summary>
        /// The only lock is a source with no referenced element; the task kind plays no part.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            return !dataViewHeaderLine.DbhSource.HasReferencedElement;
        }

        /// <summary>
        /// Only main source keys report an expression; begin-link keys do not.
        /// </summary>
        public bool PropertyHasExpression(bool defaultHasExpression)
        {
            return dataViewHeaderLine.IsMainSource();
        }

        #endregion
    }

    internal class DataViewOpenModeStrategy : IPropertyVisible, IPropertyReadOnly

    {
        #region Fields

        private DataViewHeader dataViewHeaderLine;

        #endregion

        #region Constructors

        public DataViewOpenModeStrategy(DataViewHeader line)
        {
            dataViewHeaderLine = line;
        }

        #endregion

        #region Methods

        public bool IsVisible(bool defaultVisibility)
        {
            return dataViewHeaderLine.IsMainSource() || dataViewHeaderLine.IsDeclare() || dataViewHeaderLine.Flw.IsOprBeginLink;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            com.torrimex.util.Resident residentMode = dataViewHeaderLine.DataSourceResidentMode;
            // The open mode stays NO when the header has no DbTab, so the open-mode tests below
            // then fail.
            com.torrimex.util.DbOpen open = com.torrimex.util.DbOpen.NO;
            if (dataViewHeaderLine.DbTab != null)
            {
                open = dataViewHeaderLine.DbTab.Open;
            }

            // All three nested ifs must pass to reach the inner return; failing any of them
            // returns true. To pass, the source must be referenced in a non-main task, be ISAM or
            // have an open mode other than NO, and be non-XML unless it has an open mode. The
            // inner return is then false for XML sources or resident mode NO. Example: a
            // referenced non-XML ISAM source in a sub-task with resident mode NO is editable.
            if (dataViewHeaderLine.DbhSource.HasReferencedElement && !dataViewHeaderLine.Task.IsMainProgram)
                if (dataViewHeaderLine.IsIsamSource || open != com.torrimex.util.DbOpen.NO)
                    if (!dataViewHeaderLine.IsXmlSource || open != com.torrimex.util.DbOpen.NO)
                        return (!dataViewHeaderLine.IsXmlSource && residentMode != com.torrimex.util.Resident.NO);
            return true;
        }

        #endregion
    }

    internal class DataViewShareModeStrategy : IPropertyVisible, IPropertyReadOnly
    {
        #region Fields

        private DataViewHeader dataViewHeaderLine;

        #endregion

        #region Constructors

        public DataViewShareModeStrategy(DataViewHeader line)
        {
            dataViewHeaderLine = line;
        }

        #endregion

        #region Methods

        public bool IsVisible(bool defaultVisibility)
        {
            return dataViewHeaderLine.IsMainSource() || dataViewHeaderLine.IsDeclare() || dataViewHeaderLine.Flw.IsOprBeginLink;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            int varVee = dataViewHeaderLine.XsdVarVee;
            com.torrimex.util.Resident residentMode = dataViewHeaderLine.DataSourceResidentMode;
            // Same nested pattern as open mode, with XsdVarVee in place of the open mode. A
            // referenced source in a non-main task reaches the inner return if it is non-XML, or
            // XML with XsdVarVee of 0 or less. That return is false, so editable, for XML sources
            // and for resident mode NO. Every other path is read-only.
            if (dataViewHeaderLine.DbhSource.HasReferencedElement && !dataViewHeaderLine.Task.IsMainProgram)
                if (!dataViewHeaderLine.IsXmlSource || varVee <= 0)
                    return (!dataViewHeaderLine.IsXmlSource && residentMode != com.torrimex.util.Resident.NO);
            return true;
        }

        #endregion
    }

    /// <summary>
    /// Return value variable for begin-link lines, reusing the task rules variable strategy with
    /// PropType.ReturnValue.
    /// </summary>
    internal class DataViewReturnValueStrategy : TaskRules.TaskRulesMgVarStrategy
    {
        public DataViewReturnValueStrategy(Program.TaskItem.TaskLine taskLine)
            : base(taskLine, PropType.ReturnValue)
        {
        }
        /// <summary>
        /// Uses the taskLine field inherited from the base strategy.
        /// </summary>
        public override bool IsVisible(bool defaultVisibility)
        {
            return taskLine.Flw.IsOprBeginLink;
        }
    }

    internal class DataViewXmlSrcVariableStrategy : TaskRules.TaskRulesMgVarStrategy, IPropertyReadOnly
    {
        private DataViewHeader dataViewHeaderLine;

        public DataViewXmlSrcVariableStrategy(DataViewHeader line) : base(line, PropType.XmlSrcVariable) { dataViewHeaderLine = line; }
        public override bool IsVisible(bool defaultVisibility) { return dataViewHeaderLine.IsDeclare() || dataViewHeaderLine.IsMainSource() || dataViewHeaderLine.Flw.IsOprBeginLink; }
        /// <summary>
        /// Editable only for a referenced XML source whose name expression key is not above 0.
        /// Every non-XML source is read-only. With no DbTab, the reference from
        /// Task.CreateExpressionReference is tested instead of the table's NameExpression.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            var nameExp = Task.CreateExpressionReference();
            if (dataViewHeaderLine.DbTab != null)
                nameExp = dataViewHeaderLine.DbTab.NameExpression; 
            return !dataViewHeaderLine.DbhSource.HasReferencedElement || (dataViewHeaderLine.IsXmlSource && nameExp.ReferencedElementKey > 0) || !dataViewHeaderLine.IsXmlSource;
        }
    }
}
