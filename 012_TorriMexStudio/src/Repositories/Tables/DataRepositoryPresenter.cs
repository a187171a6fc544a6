/*
 * Hosts a two-pane split editor: a header presenter that lists items and a details presenter that
 * shows the item selected in the header. The constructor sets up the native wrapper's DBH state,
 * binds a pick-item command on the header, registers both panes and starts in the header. Each
 * header selection change then refreshes the details pane, enables or disables it, and decides
 * whether pane navigation may leave the header. Closing deactivates the current pane and cleans up
 * the DBH state. The small classes at the end are property strategies that force some data-source
 * properties read-only or supply a key editor.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.SplitPanel;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Validation.CheckerResults;
using log4net;

namespace TorriMex.Studio.Repositories.Tables
{
    /// <summary>
    /// Interaction logic for DataRepositoryPresenter.xaml
    /// </summary>
    public partial class DataRepositoryPresenter : SplitPresenter, IPersistDocData, IWindowPaneEvents
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private DataHeaderPresenter dataHeaderPresenter;
        private DbDetailsPresenter detailsPresenter;

        public bool CanFocusDetailsSection { get; set; }

        /// <summary>
        /// True only while the details pane is active; CanMoveToPane uses this to always allow
        /// leaving the details pane.
        /// </summary>
        public bool InDetailsSection { get { return CurrentPresenter == detailsPresenter; } }

        public DataHeaderPresenter DataHeaderPresenter
        {
            get { return dataHeaderPresenter; }
        }

        public DataRepositoryPresenter(ComponentBase componentBase)
        {
            InitializeComponent();
            ActivePaneVisualizer = new DimInactivePanes(this);

            // The DBH state is set up before either presenter is created and is released by
            // DbhCleanUp in OnClose.
            StudioDllWrapper.Instance.DbhInit();

            dataHeaderPresenter = new DataHeaderPresenter(componentBase);
            // The binding is added to the header presenter's own CommandBindings, so the command
            // is handled only when routed from within the header pane.
            CommandBinding pickItemCommand = new CommandBinding(CommonCommands.PickItemCommand, PickItemExecute, PickItemCanExecute);
            dataHeaderPresenter.CommandBindings.Add(pickItemCommand);
            dataHeaderPresenter.DisplayPickItemButton = true;
            AddPresenter("DataSourceHeader", dataHeaderPresenter);

            detailsPresenter = new DbDetailsPresenter();
            AddPresenter("DataSourceDetails", detailsPresenter);

            RegisterEventHandlers();

            // Starts in the header, because the details pane has nothing to show until the header
            // reports a current item.
            MoveToPresenter(dataHeaderPresenter);

            PaneNavigationMode = KeyboardNavigationMode.Cycle;
        }

        private void RegisterEventHandlers()
        {
            dataHeaderPresenter.CurrentItemChanged += dataHeaderPresenter_CurrentItemChanged;
        }

        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            dataHeaderPresenter.CurrentItemChanged -= dataHeaderPresenter_CurrentItemChanged;
            dataHeaderPresenter.UnregisterEventHandlers();

            // Clearing the field comes after the handler removal and the header's own
            // unregistration, since both of those dereference it.
            dataHeaderPresenter = null;
        }

        private void dataHeaderPresenter_CurrentItemChanged(DataSourceDBH dbh, bool canFocusDetailsSection)
        {
            log.LogSeparator();
            log.DebugFormat("Item changed in header section to DBH {0}", dbh == null ? "(null)" : dbh.Isn.ToString());
            CanFocusDetailsSection = canFocusDetailsSection;
            // The same flag both disables the details pane and, through CanMoveToPane, blocks
            // navigation into it from the header.
            detailsPresenter.IsEnabled = canFocusDetailsSection;
            // Clears the logical focus inside the details scope before the update, so no element
            // belonging to the previous item keeps focus.
            ResetFocusScope();
            detailsPresenter.Update(dbh);
        }

        #region Pick item

        public void PickItemCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only a DataSourceDefinition parameter enables the command; any other value,
            // including null, disables it.
            e.CanExecute = e.Parameter is DataSourceDefinition;
        }

        public void PickItemExecute(object sender, ExecutedRoutedEventArgs e)
        {
            dataHeaderPresenter.BeforePickItem(e.Parameter);
            // After the header handles the pick, focus moves to the next pane, which is the
            // details pane; CanMoveToPane can still refuse this move.
            MoveToPaneCommand.Execute(FocusNavigationDirection.Next, this);
        }

        #endregion

        public void OnSplitNextPane()
        {
            log.LogSeparator();
            log.Info("Moving to next pane.");
            MoveToNextPane();
        }

        public void OnSplitPrevPane()
        {
            log.LogSeparator();
            log.Info("Moving to previous pane.");
            MoveToPreviousPane();
        }

        /// <summary>
        /// Helper method to overcome the separation between the focus of the visual tree and the logic tree.
        /// </summary>
        public void ResetFocusScope()
        {
            FocusManager.SetFocusedElement(detailsPresenter, null);
        }

        void IWindowPaneEvents.OnClose()
        {
            OnClosing();
            // OnClosing runs first, and DbhCleanUp runs last, once the active pane has been
            // deactivated.
            CurrentPresenter.Deactivate();
            StudioDllWrapper.Instance.DbhCleanUp();
        }

        /// <summary>
        /// For example, in the header with CanFocusDetailsSection false, any move is refused; from
        /// the details pane a move is always allowed, so the user can return to the header.
        /// </summary>
        protected override bool CanMoveToPane(FocusNavigationDirection focusNavigationDirection)
        {
            if (InDetailsSection)
            {
                return true;
            }
            return CanFocusDetailsSection;
        }

        #region Checker

        /// <summary>
        /// Runs the checker on the header section.
        /// </summary>
        public override void ExecuteChecker(ICheckerResultNode currentResultsNode, List<NavigationHintBase> navigationHints, bool checkToEnd)
        {
            // Only the header section is checked; the details pane is not passed to the checker.
            dataHeaderPresenter.ExecuteChecker(currentResultsNode, navigationHints, checkToEnd);
        }

        #endregion
    }

    class DataSourceRootElementNameStrategy : IPropertyReadOnly
    {
        /// <summary>
        /// Returns true whatever defaultReadOnly is, so this property is never editable.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            return true;
        }
    }

    class DatasourceViewMainElementStrategy : IPropertyReadOnly
    {
        public bool IsReadOnly(bool defaultReadOnly)
        {
            return true;
        }
    }

    class DataSourceXMLParentLocateKeyStrategy : IPropertyUIEditor
    {
        private IPropertyListContainer container;
        public DataSourceXMLParentLocateKeyStrategy(IPropertyListContainer container)
        {
            this.container = container;
        }

        public System.Drawing.Design.UITypeEditor GetEditor()
        {
            // A new editor is created on each call, tied to the container and the parent-locate
            // index property type.
            return new Property.PropertiesViewModels.UIEditors.DataSourceKeyUIEditor(this.container, PropType.DatasourceParentLocateIndex);
        }
    }

    class DataSourceXsdSchemaFileStrategy : IPropertyReadOnly
    {
        public bool IsReadOnly(bool defaultReadOnly)
        {
            return true;
        }
    }
}
