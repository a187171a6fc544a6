/*
 * Exposes the data-source settings of a data-view header line by resolving the header's source
 * reference to a row of the task's table collection and reading or writing open, share, access,
 * cache and XSD settings on that row. DbhSource is the entry point: GetRelevantDbh casts its
 * referenced element, and DbTabIndex searches the task's table collection for a row whose key
 * matches the source key, returning a one-based index where 0 means none. DbTab turns that index
 * back into a row, and most getters fall back to a default when it is null. In this base class
 * DbhSource returns null, so unless a derived class overrides it every getter yields its default.
 * The constructor subscribes to the flow line's change events, which UnregisterEventHandlers
 * detaches.
 */
using System;
using com.torrimex.util;
using System.ComponentModel;
using System.Windows;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.DataView;
using TorriMex.Studio.Utils;


namespace TorriMex.Studio.Program.DataView.Header
{
    /// <summary>
    /// Base for data-view header lines; derived classes supply DbhSource, and every table-row
    /// property resolves through it.
    /// </summary>
    public abstract class DataViewHeader : DataViewTaskHeader
    {
        //Db Xsd Var is only created for backward compatability.
        MgVar mgVarDefault;
        /// <summary>
        /// Returned by NameExp when no table row matches, so callers get an expression reference
        /// instead of null.
        /// </summary>
        DataElementReference expressionDefault;

        //Form Components references:
        protected ComponentElementReference dbhKey = new ComponentElementReference(MagicObjects.Key);

        public DataViewHeader(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn)
            : base(task, parentTaskLine, flw, headerIsn)
        {
            // The subscription to Flw stays in place until UnregisterEventHandlers runs.
            RegisterEventHandlers();
            // Fallbacks are created once per header, so XsdVar and NameExp return the same
            // instance on each read while no table row matches.
            mgVarDefault = Task.CreateVariableReference();
            expressionDefault = Task.CreateExpressionReference();

        }

        void RegisterEventHandlers()
        {
            Flw.PropertyChanged += Flw_PropertyChanged;
        }

        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            // Detaches the handler attached in RegisterEventHandlers, so a discarded header stops
            // reacting to flow-line changes.
            Flw.PropertyChanged -= Flw_PropertyChanged;
        }

        void Flw_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the condition expression is relayed, as a ConditionIsDefault
            // change, because that property is computed from Exec_ynexp.
            if (e.PropertyName.Equals("Exec_ynexp"))
                OnPropertyChanged("ConditionIsDefault");

        }
        /// <summary>
        /// Headers carry no data object of their own; both this and CreateDataObject return null.
        /// </summary>
        public override INotifyPropertyChanged DataObject
        {
            get { return null; }
        }


        public override INotifyPropertyChanged CreateDataObject()
        {
            return null;
        }

        /// <summary>
        /// Returns null when the header has no source reference; otherwise casts the referenced
        /// element to a data source definition.
        /// </summary>
        public DataSourceDefinition GetRelevantDbh()
        {
			if (DbhSource == null)
				return null;

            return (DataSourceDefinition)DbhSource.ReferencedElement;
        }

        /// <summary>
        /// True exactly when GetRelevantDbh finds a definition.
        /// </summary>
        public virtual bool NameIsParkable
        {
            get
            {
                if (GetRelevantDbh() != null)
                    return true;
                return false;
            }
        }

        [PropertyUsedInHashCode]
        public virtual bool IsNameFromSource
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Taken from the referenced data source definition, or an empty string when none is found;
        /// the setter ignores assigned values.
        /// </summary>
        public virtual string Name
        {
            get
            {
                string name = "";
                DataSourceDefinition dbh = GetRelevantDbh();
                if (dbh != null)
                    name = dbh.Name;
                return name;
            }

            set
            {
            }
        }

        /// <summary>
        /// Uses the matched row's name expression, or the shared default reference when DbTab is
        /// null.
        /// </summary>
        public DataElementReference NameExp
        {
            get
            {
                if (DbTab != null)
                    return DbTab.NameExpression;

                return expressionDefault;
            }
        }

        /// <summary>
        /// Linear scan comparing both the Isn and the ComponentGlobalIsn of each row's key against
        /// DbToCheck. The result is one-based so that 0 can mean not found: a match in row 0 gives
        /// 1, a match in row 3 gives 4, no match gives 0. With duplicates the first matching row
        /// wins because the loop breaks.
        /// </summary>
        virtual protected int GetDbTabIdxForTableByIsn(ComplexIsn DbToCheck)
        {
            DbTab tempDbTab;
            int index = 0;
            for (int rowNum = 0; rowNum < Task.dbtabCollection.Items.Count; rowNum++)
            {
                tempDbTab = (DbTab)Task.dbtabCollection.Items[rowNum];
                //Find local db (if not found, use default)
                if ((tempDbTab.Num.ReferencedElementKey.Isn == DbToCheck.Isn) &&
                    (tempDbTab.Num.ReferencedElementKey.ComponentGlobalIsn == DbToCheck.ComponentGlobalIsn))
                {
                    index = rowNum + 1;
                    break;
                }
            }
            return index;
        }

        //Form Components references:
        [PropertyUsedInHashCode]
        public virtual ComponentElementReference DbhSource { get { return null; } }
        /// <summary>
        /// Returns the key component reference created at construction; derived classes can
        /// override it.
        /// </summary>
        public virtual ComponentElementReference DbhKey { get { return dbhKey; } }

        [PropertyUsedInHashCode]
        public DbTab DbTab
        {
            get
            {
                // Converts the one-based DbTabIndex back to a zero-based position, so index 4
                // reads item 3 and 0 gives null; the table search runs again on every read.
                return (DbTabIndex == 0) ? null : (DbTab)Task.dbtabCollection[DbTabIndex - 1];
            }
        }

        [PropertyUsedInHashCode]
        public DbOpen DbOpen
        {
            get
            {
                // DEFAULT when no row matches; the setters here and below write straight to DbTab,
                // so they require a matched row.
                if (DbTab != null)
                    return DbTab.Open;
                return DbOpen.DEFAULT;
            }

            set
            {
                DbTab.Open = value;
            }
        }

        [PropertyUsedInHashCode]
        public DbDelUpdMode DelUpdMode
        {
            get
            {
                if (DbTab != null)
                    return DbTab.DelUpdMode;
                return DbDelUpdMode.DEFAULT;
            }

            set
            {
                DbTab.DelUpdMode = value;
            }
        }

        [PropertyUsedInHashCode]
        public virtual DataElementReference KeyExpression
        {
            get
            {
                // Builds a new expression reference on every read instead of returning a stored
                // one.
                return Task.CreateExpressionReference();
            }
        }

        public int DbTabIndex
        {
            get
            {
                // Without a source reference there is nothing to look up, so the index is 0 and
                // DbTab is null.
                if (DbhSource != null)
                    return GetDbTabIdxForTableByIsn(DbhSource.ReferencedElementKey);
                return 0;
            }
        }

        [PropertyUsedInHashCode]
        public DbShare DbShare
        {
            get
            {
                if (DbTab != null)
                    return DbTab.Share;
                return DbShare.DEFAULT;
            }

            set
            {
                DbTab.Share = value;
            }
        }

        [PropertyUsedInHashCode]
        public Access Access
        {
            get
            {

                Access access;
                // With no matched row the access comes from the environment: WRITE when
                // SpecialLinkWriteAccess is set, otherwise READ.
                if (DbTab == null)
                {
                    access = StudioEnvironment.EnvironmentItem.SpecialLinkWriteAccess ? Access.WRITE : Access.READ;
                }
                else
                {
                    access = DbTab.Access;
                }
                return access;
            }

            set
            {
                DbTab.Access = value;
            }
        }

        [PropertyUsedInHashCode]
        public bool Cache
        {
            get
            {
                // Reads as true when no row matches, otherwise the row's own flag.
                return DbTab == null || DbTab.Cache;
            }

            set
            {
                DbTab.Cache = value;
            }
        }

        [PropertyUsedInHashCode]
        public MgVar XsdVar
        {
            get
            {
                // Falls back to the variable reference created in the constructor.
                if (DbTab == null)
                    return mgVarDefault;
                return DbTab.xsdVar;
            }

            set
            {
                DbTab.xsdVar = value;
            }
        }

        [PropertyUsedInHashCode]
        public virtual LDir DirectionSelectedValue
        {
            // Base headers have no direction: the default enum is returned, assignments are
            // ignored, DirectionIsDefault is true and the direction is not shown in line.
            get { return LDir.DefaultEnum; }
            set { }
        }

        public virtual bool DirectionIsDefault
        {
            get { return true; }
        }

        public virtual bool DirectionIsShownInLine { get { return false; } }

        public bool IsDefinedDataSource
        {
            get
            {
                // False when there is no source reference or the reference points to no element.
                if (DbhSource == null) return false;
                return DbhSource.HasReferencedElement;
            }
        }

        public Visibility ExpanderIsVisible
        {
            // Hidden rather than Collapsed, so a non-container line keeps the expander's layout
            // space.
            get { return !IsContainer ? Visibility.Hidden : Visibility.Visible; }
        }

        public virtual Visibility NameIsVisible
        {
            get { return Visibility.Visible; }
        }

        public bool ConditionIsDefault
        {
            // Recomputed from the flow line on each read; Flw_PropertyChanged raises its change
            // notice.
            get { return Flw.Exec_ynexp.IsDefaultValue(); }
        }

        public virtual int XsdVarVee
        {
            get
            {
                int xsdVee = 0;
                // 0 when there is no matched row or no XSD variable; otherwise the Isn of the
                // variable's referenced key.
                if ((DbTab != null) && (DbTab.XsdVar != null))
                    xsdVee = DbTab.XsdVar.ReferencedElementKey.Isn;
                return xsdVee;
            }
        }

        public Resident DataSourceResidentMode
        {
            get
            {
                // Stays Resident.DEFAULT when no data source definition is found.
                Resident mode = Resident.DEFAULT; ;
                DataSourceDefinition dsDefinition = GetRelevantDbh();
                if (dsDefinition != null)
                    mode = dsDefinition.Resident;
                return mode;
            }
        }

        public bool IsXmlSource
        {
            get
            {
                return DbhSource.ReferencedElementKey.IsXmlSource();
            }
        }

        public bool IsIsamSource
        {
            get
            {
                return DbhSource.ReferencedElementKey.IsIsamSource();
            }
        }

        public override string PropertyListTitle
        {
            // The property list title is the data source name, or empty when none is found.
            get { return Name; }
        }

        public override DataViewHeaderType DataView_GetDataViewHeaderType
        {
            get { return DataViewHeaderType.DataViewHeaderTypeNone; }
        }


        protected override void dataObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.dataObject_PropertyChanged(sender, e);
        }

        /// <summary>
        /// Header lines get their own properties view model and validation rule set, both built
        /// around this header.
        /// </summary>
        public override PropertiesViewModel CreatePropertiesViewModel()
        {
            return new DataViewTaskLinePropertiesViewModel(this);
        }

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new DataViewHeaderValidationRulesSet(this);
        }
    }
}
