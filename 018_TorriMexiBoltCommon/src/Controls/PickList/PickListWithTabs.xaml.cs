/*
 * Shows a modal pick list with one tab per data provider, each tab holding a read-only grid whose
 * rows are numbered from 1 in a fixed # column, followed by the provider's own columns. Callers
 * run SetData to build the tabs, then ShowPickList, which hosts this control in a
 * StepWindowContainer, blocks until the window closes and returns CloseResult. Select, Reset or a
 * double-click on a cell set that result and raise onClose; Cancel raises onCancel and leaves it
 * unchanged. Every tab's grid binds its selection to the shared SelectedItem.
 */
using TorriMex.Studio.Forms;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Torrimex.iBolt.Common.Controls.Windows;
using Torrimex.iBolt.Common.StudioError;
using Torrimex.iBolt.Common;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Common.Controls.DataGrid;
using Torrimex.iBolt.Common.Controls;
using System.Windows.Controls.Primitives;
using Torrimex.iBolt.Common.Help;
using DataGrid = TorriMex.Common.Controls.DataGrid.DataGrid;


namespace Torrimex.iBolt.Common.Controls.PickList
{
    /// <summary>
    /// Interaction logic for PickListWithTabs.xaml
    /// </summary>
    public partial class PickListWithTabs : UserControl, IiBGeneric, IVsCommandHandler
    {
        #region Private properties

        /// <summary>
        /// Store help key for this object
        /// </summary>
        private string helpKey;

        /// <summary>
        /// Assigned only in ShowPickList, and the tab selection handler sets the window title
        /// through it, so it has to exist before the selected tab changes.
        /// </summary>
        StepWindowContainer window;
        #endregion

        #region Public Properties

        /// <summary>
        /// The property store help key for this object
        /// </summary>
        public string HelpKey
        {
            get
            {
                return helpKey;
            }

            set
            {
                helpKey = value;
            }
        }

        /// <summary>
        /// Written only by the Select and Reset handlers; when the dialog closes any other way,
        /// ShowPickList returns whatever value this already held.
        /// </summary>
        public DialogCloseResult CloseResult { get; private set; }

        #endregion


        #region Ctor
        public PickListWithTabs()
        {
            InitializeComponent();
            // Bindings that have no explicit source resolve against this control's own properties.
            DataContext = this;

        }
        #endregion

        public ComboItem SelectedItem { get; set; }

        /// <summary>
        /// Appends one tab per provider, in list order, and keeps the provider as the tab's
        /// DataContext so the selected tab can lead back to it; calling this again adds another set
        /// of tabs.
        /// </summary>
        public void SetData(List<ITabbedPickListProvider> tabs)
        {
            foreach (ITabbedPickListProvider provider in tabs)
            {
                TabItem tabItem = new TabItem();
                tabItem.Header = provider.PickListTabHeader;
                tabItem.DataContext = provider;
                tabItem.Content = GetDataGrid(provider);
                tabControl.Items.Add(tabItem);
            }
        }

        public DialogCloseResult ShowPickList()
        {
            window = new StepWindowContainer(this);
            window.ShowDialog();
            return CloseResult;
        }

        private DataGrid GetDataGrid(ITabbedPickListProvider provider)
        {
            DataGrid datagrid = new DataGrid();
            datagrid.CanUserAddRows = false;
            datagrid.CanUserDeleteRows = false;

            datagrid.CanUserReorderColumns = false;
            datagrid.CanUserResizeRows = false;
            datagrid.VerticalAlignment = VerticalAlignment.Stretch;
            datagrid.RowHeaderWidth = 0;

            // Numbers the provider's own items in place, so three items get Index 1, 2 and 3 for
            // the # column, and building a grid again restarts the count at 1.
            int i = 1;
            provider.Items.ForEach(item => { item.Index = i++; });

            datagrid.ItemsSource = provider.Items;
            // Binds the grid's selection to SelectedItem on the nearest enclosing UserControl,
            // which is this control once the grid sits inside a tab, so all tabs share that one
            // property.
            Binding b = new Binding();
            RelativeSource rs = new RelativeSource();
            rs.AncestorType = typeof(UserControl);
            rs.Mode = RelativeSourceMode.FindAncestor;
            b.RelativeSource = rs;
            b.Path = new PropertyPath("SelectedItem");
            datagrid.SetBinding(DataGrid.SelectedItemProperty, b);


            InitDataGridColumns(datagrid, provider.PickListColumns);

            return datagrid;
        }

        private void InitDataGridColumns(DataGrid dg, List<PickListColumnDefinition> columnDefinition)
        {
            IdColumn col1 = new IdColumn();
            col1.Header = "#";
            col1.Binding = new Binding("Index");
            col1.IsReadOnly = true;
            col1.Width = new DataGridLength(40);
            col1.CanUserResize = false;
            col1.CanUserSort = false;

            dg.Columns.Add(col1);


            // Each definition becomes a read-only text column bound to its BindingPath; the width
            // derived from the header is both the star weight, so longer headers get a larger
            // share, and the floor below which the column cannot shrink.
            foreach (PickListColumnDefinition collDef in columnDefinition)
            {
                TextColumn col2 = new TextColumn();
                col2.Binding = new Binding(collDef.BindingPath);
                col2.Header = collDef.Header;
                col2.IsReadOnly = true;
                col2.Width =
                    new DataGridLength(SetMinimumWidth(collDef.Header), DataGridLengthUnitType.Star);
                 col2.MinWidth = SetMinimumWidth(collDef.Header);
                dg.Columns.Add(col2);
            }            
        }

        /// <summary>
        /// Ten units per header character plus 5, so a "Name" header gives 45; a null header throws
        /// when Length is read.
        /// </summary>
        private double SetMinimumWidth(string header)
        {
            return (header.Length * 10) + 5;
        }


        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a newly selected TabItem whose DataContext is a provider changes the window
            // title; selection changes that bubble up from the grids carry data items and are
            // ignored.
            if (e.AddedItems.Count > 0 && e.AddedItems[0] is TabItem)
            {
                ITabbedPickListProvider provider = (e.AddedItems[0] as TabItem).DataContext as ITabbedPickListProvider;
                if (provider != null)
                    window.Title = provider.PickListWindowTitle;
            }

        }



        #region IiBGeneric Members

        public event SaveData onSave;

        public event CancelData onCancel;

        public event CloseWindow onClose;


        public string GetTitle()
        {
            return string.Empty;
        }

        public bool IsSaveValid(out string CtrlName, out string ErrorMessage)
        {
            CtrlName = string.Empty;
            ErrorMessage = string.Empty;
            return true;
        }

        public bool IsDirty()
        {
            return false;
        }

        public void SaveData()
        {

        }

        public NavigateArgs ErrorToNavigate
        {
            get;
            set;
        }

        public List<NavigateArgs> NavigateArgsErrorsCollection
        {
            get;
            set;
        }

        public void NavigateToError()
        {

        }

        public string GetHelpKey()
        {
            return this.HelpKey;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Expects a selected tab, and returns null when that tab's DataContext is not a provider.
        /// </summary>
        public ITabbedPickListProvider GetCurrentTabProvider()
        {
            return (tabControl.SelectedItem as TabItem).DataContext as ITabbedPickListProvider;
        }

        protected override void OnPreviewMouseDoubleClick(MouseButtonEventArgs e)
        {
            // A double-click counts as Select when the clicked element was built by a template
            // whose owner sits directly in a DataGridCell; the event is not marked handled and the
            // base method is not called.
            FrameworkElement clickedElement = (FrameworkElement)e.OriginalSource;
            FrameworkElement templatedParent = (FrameworkElement)clickedElement.TemplatedParent;
            if (templatedParent != null)
            {
                if (templatedParent.Parent is DataGridCell)
                {
                    this.btnSelect_Click(null, null);
                }
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (onCancel != null)
            {
                onCancel();
            }
        }

        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            // Unlike Reset, the Selected result is recorded only when a handler is attached to
            // onClose.
            if (onClose != null)
            {
                CloseResult = DialogCloseResult.Selected;
                onClose();
            }
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            CloseResult = DialogCloseResult.Reset;
            if (onClose != null)
            {
                onClose();
            }
        }

        #endregion

        #region IVsCommandHandler Members

        public void HandleCommand(CommandType command)
        {
            // Only the Help command is acted on, opening help for HelpKey, and CanExec reports
            // true for Help alone to match.
            switch (command.ID)
            {
                case StudioCommand.Help:
                    HelpPage.ShowHelp(GetHelpKey());
                    break;
            }
        }

        public bool CanExec(CommandType command)
        {
            switch (command.ID)
            {
                case StudioCommand.Help:
                    return true;
            }
            return false;
        }

        #endregion

       
    }
}
