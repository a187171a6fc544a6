/*
 * Presents the models repository as a grid screen and raises presenter data-change notifications
 * when a model is edited. The constructor installs a column builder and a view model built from
 * the component's models repository. It also subscribes to the element manager's property changes,
 * while the after-change handler is added only when context handlers are registered.
 * UnregisterEventHandlers removes both subscriptions. Collection replacements and edits to Name or
 * Picture are each reported through OnPresenterDataChanged, using the manager's current change
 * arguments.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using CollectionChangeEventArgs = TorriMex.Studio.DataElement.CollectionChangeEventArgs;

namespace TorriMex.Studio.Repositories.Models
{
    public class ModelsRepositoryScreen : RepositoryPresenter
    {
        public ModelsRepositoryScreen(ComponentBase componentBase)
        {
            ColumnBuilder = new ModelRepositoryColumnBuilder();

            DataContext = new RepositoryViewModelFactory(componentBase.ModelsRepository).CreateViewModel();
            
            MultipleElementManagerViewModel.MultipleElementManager.PropertyChanged += ModelsRepository_PropertyChanged;
        }

        protected override void RegisterContextEventHandlers(object context)
        {
            base.RegisterContextEventHandlers(context);

            MultipleElementManagerViewModel.AfterChange += MultipleElementManagerViewModel_AfterChange;
        }

        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            MultipleElementManagerViewModel.AfterChange -= MultipleElementManagerViewModel_AfterChange;
            MultipleElementManagerViewModel.MultipleElementManager.PropertyChanged-= ModelsRepository_PropertyChanged;
        }

        private void MultipleElementManagerViewModel_AfterChange(object sender, CollectionChangeEventArgs e)
        {
            // Only in-place replacements are reported; adds, removes and moves pass without a
            // presenter notification.
            if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                OnPresenterDataChanged(MultipleElementManager.GetDataChangeEventArgs());
            }
        }

        private void ModelsRepository_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Other property names fall through the switch without any notification.
                case "Name":
                case "Picture":
                    OnPresenterDataChanged(MultipleElementManager.GetDataChangeEventArgs());
                    break;
            }
        }

        private class ModelRepositoryColumnBuilder : AttributeAwareColumnBuilder
        {
            /// <summary>
            /// Makes the read-only state of the Class and Attribute columns follow per-row flags
            /// rather than a fixed value, by binding DataGridColumn.IsReadOnly to the matching Data
            /// property. Every other column keeps what the base builder set.
            /// </summary>
            protected override void CustomizeColumn(DataGridColumn column, ColumnInfo columnInfo)
            {
                base.CustomizeColumn(column, columnInfo);

                Binding binding = null;

                switch (columnInfo.RelatedPropertyInfo.Name)
                {
                    case "Class":
                        binding = new Binding("Data.IsClassReadOnly");
                        break;
                    case "Attribute":
                        binding = new Binding("Data.IsAttributeReadOnly");
                        break;
                }

                if (binding != null)
                {
                    BindingOperations.SetBinding(column, DataGridColumn.IsReadOnlyProperty, binding);
                }
            }
        }
    }
}
