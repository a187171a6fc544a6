/*
 * Hosts the tabbed I/O forms editor inside a toolbar presenter. The constructor builds the tabbed
 * presenter through an overridable factory method, docks it as content, binds the pick-item
 * command on its form table and adds its toolbar. Dispose removes the bindings and surface events,
 * then disposes the tabbed presenter.
 */
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Utils;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace TorriMex.Studio.Program.IOForms
{
    public class IOFormsPresenter : ToolbarPresenter, IDisposable
    {
        private IOFormsTabbedPresenter tabbedPresenter;
        private ushort initialReportNumber;

        public IOFormsPresenter(TorriMex.Studio.Program.Task task, TorriMex.Studio.Program.Task zoomedTask,
            IPresenterFactory IOFormDesignerPresenterFactory, ushort initialReportNumber)
        {
            this.initialReportNumber = initialReportNumber;
            tabbedPresenter = GetTabbedPresenter(task, zoomedTask, IOFormDesignerPresenterFactory, initialReportNumber);
            dockPanel.Children.Add(tabbedPresenter);
            content = tabbedPresenter;
            var pickItemCommandBinding = new CommandBinding(TorriMex.Common.Utils.CommonCommands.PickItemCommand, tabbedPresenter.PickItemExecute, tabbedPresenter.PickItemCanExecute);
            tabbedPresenter.IOFormTable.CommandBindings.Add(pickItemCommandBinding);
            tabbedPresenter.IOFormTable.DisplayPickItemButton = true;

            content = tabbedPresenter;
            toolBarTray.ToolBars.Add(GetToolBar());
        }

        public void Dispose()
        {
            // Clears every command binding on the form table, which includes the pick-item binding
            // added in the constructor.
            tabbedPresenter.IOFormTable.CommandBindings.Clear();
            tabbedPresenter.CleanHostSurfaceEvents();
            tabbedPresenter.Dispose();
        }

        /// <summary>
        /// Virtual so a derived presenter can supply its own tabbed presenter; the constructor
        /// calls it.
        /// </summary>
        protected virtual IOFormsTabbedPresenter GetTabbedPresenter(Task task,
            Task zoomedTask, IPresenterFactory IOFormDesignerPresenterFactory, ushort initialReportNumber)
        {
            return new IOFormsTabbedPresenter(task, zoomedTask, IOFormDesignerPresenterFactory, initialReportNumber);
        }

        public ToolBar GetToolBar()
        {
            return tabbedPresenter.ToolBar;
        }
    }
}
