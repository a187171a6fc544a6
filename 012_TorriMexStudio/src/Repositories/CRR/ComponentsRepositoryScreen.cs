/*
 * Shows the component repository in a grid and lets the user pick, load, delete and inspect
 * components. It keeps a selector per component type, and LoadComponent uses that selector to fill
 * the current header inside a grid edit before asking ComponentsRepository.InitComponent to load
 * it. The pick button either loads an empty row or, for a loaded MAGIC component, opens a dialog
 * of its exposed items. Selecting a row calls the repository's GetItemDetails, so components load
 * as the user moves through the grid. Selector mappings must exist before LoadComponent runs for a
 * type.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using TorriMex.Studio.Forms;
using TorriMex.Studio.DataElement;
using com.torrimex.util;
using TorriMex.Studio.Utils;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Common;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;

namespace TorriMex.Studio.Repositories.CRR
{
    public class ComponentsRepositoryScreen : RepositoryPresenter
    {
        /// <summary>
        /// LoadComponent indexes this dictionary directly. A component type with no mapping throws
        /// KeyNotFoundException, while a type mapped to null is silently skipped.
        /// </summary>
        private Dictionary<CompTypes, IComponentSelector> selectors = new Dictionary<CompTypes, IComponentSelector>();

        public ComponentsRepositoryScreen(ComponentBase componentBase)
        {
            ColumnBuilder = new ComponentsRepositoryColumnBuilder();
            // Binds the shared pick-item command to this screen's handlers. PickItemCanExecute
            // decides which rows enable the button.
            var pickItemCommandBinding = new CommandBinding(CommonCommands.PickItemCommand,
                                                                    PickItemExecute, PickItemCanExecute);
            CommandBindings.Add(pickItemCommandBinding);
            base.DisplayPickItemButton = true;
            DisplayErrorIcon = true;
            // The view model is built over the component base's ComponentsRepository, which is the
            // same object LoadComponent later casts MultipleElementManager to.
            DataContext = new RepositoryViewModelFactory(componentBase.ComponentsRepository).CreateViewModel();
            RegisterEventHandlers();
        }

        public void MapComponentSelector(CompTypes compType, IComponentSelector selector)
        {
            // Adds a mapping or replaces an existing one, so the last selector mapped for a type
            // wins.
            if (selectors.ContainsKey(compType))
            {
                selectors[compType] = selector;
            } 
            else
            {
                selectors.Add(compType, selector);
            }
        }

        private void RegisterEventHandlers()
        {
            BaseDataGrid.SelectionChanged += new SelectionChangedEventHandler(BaseDataGrid_SelectionChanged);

        }

        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            // Removing with a new delegate instance works because delegate equality compares
            // target and method.
            BaseDataGrid.SelectionChanged -= new SelectionChangedEventHandler(BaseDataGrid_SelectionChanged);
        }

        private class ComponentsRepositoryColumnBuilder : AttributeAwareColumnBuilder
        {
            protected override void CustomizeColumn(DataGridColumn column, ColumnInfo columnInfo)
            {
                base.CustomizeColumn(column, columnInfo);
                // Only the Type column is customized. Its read-only state is bound to the row's
                // Data.IsEmpty through the inverting converter.
                if (columnInfo.RelatedPropertyInfo.Name == "Type")
                {
                    var editableBinding = new Binding("Data.IsEmpty")
                    {
                        Converter = new ComponentsRepositoryReadonlyConverter()
                    };

                    BindingOperations.SetBinding(column, DataGridColumn.IsReadOnlyProperty, editableBinding);
                }
            }
        }

        private class ComponentsRepositoryReadonlyConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // The converter inverts the flag. IsEmpty true gives read-only false, so the type
                // can be chosen only on an empty row and is locked once the row holds a component.
                return !(bool)value;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // The binding is one-way, so converting back is never supported.
                throw new System.NotSupportedException();
            }
        }

        public void PickItemCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            ComponentHeader componentHeader = e.Parameter as ComponentHeader;

            // The button is enabled for an empty header, where it loads a component, or for a
            // loaded MAGIC header, where it shows exposed items. It is disabled for anything else,
            // including null or a non-header parameter.
            if (componentHeader != null && (componentHeader.IsEmpty || (componentHeader.IsLoaded && componentHeader.Type == CompTypes.MAGIC)))
            {
                e.CanExecute = true;
            } 
            else
            {
                e.CanExecute = false;
            }
        }

        public void PickItemExecute(object sender, ExecutedRoutedEventArgs e)
        {
            BeforePickItem(e.Parameter);

            // The direct cast throws for a parameter that is not a ComponentHeader.
            // PickItemCanExecute keeps the command disabled in that case.
            ComponentHeader componentHeader = (ComponentHeader)(e.Parameter as ITableElement);

            if(componentHeader.IsEmpty)
            {
                LoadComponent(componentHeader);
            } 
            else if (componentHeader.IsLoaded && componentHeader.Type == CompTypes.MAGIC)
            {
                // The modal dialog lists the exposed items of the component with this Isn, is
                // titled with the component name and opens centered over the main window.
                var dialog = new DialogWindow(new ComponentExposedItemsDialog(componentHeader.Isn) {Title = componentHeader.Name},
                                             ProjectManager.VsMainWindow, true)
                {
                    WindowStartupLocation = WindowStartupLocation.CenterScreen
                };

                dialog.ShowDialog();
            }

        }

        public override bool IsCommandVisible(CommandType command)
        {
            switch (command.ID)
            {
                // Both commands are always visible and enabled on this screen. Other commands
                // defer to the base presenter.
                case StudioCommand.LoadComponent:
                case StudioCommand.DotNetAliases:
                    return true;
                default:
                    return base.IsCommandVisible(command);
            }
        }

        public override bool CanExec(CommandType command, IUIContext context)
        {
            switch (command.ID)
            {
                case StudioCommand.LoadComponent:
                case StudioCommand.DotNetAliases:
                    return true;
                default:
                    return base.CanExec(command, context);
            }
        }

        public override void HandleCommand(CommandType command)
        {
            switch (command.ID)
            {
                case StudioCommand.DeleteLine:
                    DeleteLine();
                    break;
                case StudioCommand.LoadComponent:
                    // Works on the view model's current item, which may be wrapped in a tree item.
                    // Nothing happens when it does not resolve to a header.
                    var currentHeader = GetCompHeaderItem(MultipleElementManagerViewModel.CurrentDataItem);
                    if (currentHeader != null)
                    {
                        LoadComponent(currentHeader);
                    }
                    break;
                default:
                    base.HandleCommand(command);
                    break;
            }
        }

        private void DeleteLine()
        {
            // Deletes only after the user confirms. The collection is refreshed before the view
            // model so the grid rebinds to updated data; answering No changes nothing.
            if (MgMessageBox.ConfirmationBox(Properties.Resources.ConfirmDeleteOperation_s) == MessageBoxResult.Yes) {
                MultipleElementManagerViewModel.DeleteLine(null);
                MultipleElementManager.DataElementCollection.RefreshDataCollection();
                MultipleElementManagerViewModel.Refresh();
            }
        }

        private void LoadComponent(ComponentHeader componentHeader)
        {
            // Captured before the selector runs because the selector writes into the header. An
            // empty header is a first load, and anything else is a reload.
            var reloadComponent = !componentHeader.IsEmpty;

            IComponentSelector selector = selectors[componentHeader.Type];
            if (selector != null)
            {
                if (!IsEditing)
                {
                    // The selector's changes to the row happen inside a grid edit. They can then
                    // be committed on success or rolled back by CancelEdit on cancel.
                    BaseDataGrid.BeginEdit();
                }
               if (selector.SelectComponent(componentHeader))
               {
                   // The edit is committed before InitComponent so the load sees the selected
                   // values. InitComponent runs with error messages shown and partial set to
                   // false.
                   CommitCurrentEdit();
                   ((ComponentsRepository) MultipleElementManager).InitComponent(componentHeader, reloadComponent, true,
                                                                                 false);
               }
                else
               {
                   CancelEdit();
               }
            }
            // Focus returns to the screen whether the selection succeeded, was cancelled or no
            // selector was mapped.
            this.Focus();
        }


        private void BaseDataGrid_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a bubbling routed event, so this check ignores selection changes
            // raised by controls inside the grid's cells.
            if (e.OriginalSource == BaseDataGrid)
            {
                Object data = null;
                var compHeaderItem = GetCompHeaderItem(BaseDataGrid.SelectedItem);
                if (compHeaderItem != null)
                {
                    (MultipleElementManager).GetItemDetails(compHeaderItem.Isn, out data);
                }
            }

        }

        /// <summary>
        /// Accepts a tree wrapper, whose Data is unwrapped, or a header itself. Anything else,
        /// including null or a wrapper around a non-header, returns null.
        /// </summary>
        private ComponentHeader GetCompHeaderItem(Object dataItem)
        {
            ComponentHeader compHeader = null;

            if (dataItem != null)
            {
                var dataItemInTree = dataItem as HierarchyItemView;
                if (dataItemInTree != null)
                {
                    if (dataItemInTree.Data is ComponentHeader)
                    {
                        compHeader = (ComponentHeader)dataItemInTree.Data;
                    }
                }
                else
                {
                    compHeader = dataItem as ComponentHeader;
                }
            }

            return compHeader;
        }
    }
}
