/*
 * Split dialog with a pick list above a description pane. The constructor builds both through
 * virtual factory methods, so subclasses can replace either one. When the data context changes, it
 * binds the pick list to the context's MultipleElementManagerViewModel and the description pane to
 * its DescriptionViewModel, so the context is expected to be a PickListViewModel. Item picks are
 * forwarded from the pick list presenter.
 */
using TorriMex.Studio.Builders;
using TorriMex.Studio.Forms.SplitPanel;
using TorriMex.Studio.Program;
using System;
using System.Windows;
using System.Windows.Data;

namespace TorriMex.Studio.Forms.Dialog.PickListWithDescription
{
    /// <summary>
    /// Interaction logic for PickListWithDescription.xaml
    /// </summary>
    public partial class PickListWithDescription : SplitPresenter, INotifyItemPicked
    {
        /// <summary>
        /// Created by CreateDescriptionPresenter in the constructor; PreferredSize reads its
        /// height.
        /// </summary>
        protected PresenterBase descriptionPresenter;

        #region Properties
        public MultipleElementsManagerPresenterBase PickListPresenter { get; private set; }

        public override HelpWindowId HelpWindowId
        {
            get { return PickListPresenter.HelpWindowId; }
        }
        #endregion

        #region Ctor
        public PickListWithDescription(IColumnBuilder columnBuilder, bool allowEditing, Predicate<object> initialSelectionMatch, HelpWindowId helpWindowId = HelpWindowId.None, Task task = null)
        {
            InitializeComponent();
            // Factory overrides run here, before any subclass constructor body, so they can rely
            // only on state they set themselves.
            PickListPresenter = CreatePicklistPresenter(columnBuilder, allowEditing, initialSelectionMatch, helpWindowId, task);
            // Subclasses that need another edit mode set it again after this constructor returns.
            PickListPresenter.SetEditMode(Common.Controls.DataGridEditMode.CellEditing);
            descriptionPresenter = CreateDescriptionPresenter();

            // The pick list keeps a minimum height of 120 and the description pane a minimum of
            // 60.
            AddPresenter(string.Empty, PickListPresenter,
                (p) => { p.MinHeight = 120; }, -1, 4
                );


            AddPresenter(string.Empty, descriptionPresenter,
                (p) => { p.MinHeight = 60; }, -1, 1
            );

            MoveToPresenter(PickListPresenter);
            DataContextChanged += PickListWithDescription_DataContextChanged;
        }

        protected virtual PresenterBase CreateDescriptionPresenter()
        {
            return new DescriptionPresenter();
        }

        /// <summary>
        /// A pick list with no column builder, no editing and no initial selection, for a task.
        /// </summary>
        public PickListWithDescription(Task task) :
            this(null, false, null, HelpWindowId.None, task)
        {
        }

        protected virtual MultipleElementsManagerPresenterBase CreatePicklistPresenter(IColumnBuilder columnBuilder, bool allowEditing, Predicate<object> initialSelectionMatch, HelpWindowId helpWindowId, Task task)
        {
            return new PickListPresenter(columnBuilder, allowEditing, initialSelectionMatch, helpWindowId);
        }

        #endregion
        private void PickListWithDescription_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Binding paths are resolved against the new data context, so these property names
            // must match the view model's.
            BindingOperations.SetBinding(PickListPresenter, DataContextProperty, new Binding("MultipleElementManagerViewModel"));            
            BindingOperations.SetBinding(descriptionPresenter, DataContextProperty, new Binding("DescriptionViewModel"));
        }
        #region Methods
        #region Implementation of INotifyItemPicked
        /// <summary>
        /// Also detaches the PickListViewModel's listener; the cast throws if the data context is
        /// of any other type.
        /// </summary>
        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            ((PickListViewModel)DataContext).UnregisterEventHandlers();
        }

        /// <summary>
        /// Handlers are stored on the pick list presenter, so adding or removing them here is the
        /// same as doing so on that presenter.
        /// </summary>
        public event EventHandler<ItemPickedEventArgs> ItemPicked
        {
            add
            {
                PickListPresenter.ItemPicked += value;
            }

            remove
            {
                PickListPresenter.ItemPicked -= value;
            }
        }
        #endregion        

        public virtual Size PreferredSize
        {
            get
            {
                // For a PickListPresenter, widens its preferred size by 16 and adds the
                // description pane's height; for example, 400 by 300 with a pane 100 high gives
                // 416 by 400.
                if (PickListPresenter is PickListPresenter)
                {
                    Size preferredSize = ((PickListPresenter)PickListPresenter).PreferredSize;
                    preferredSize.Width += 16;
                    preferredSize.Height += descriptionPresenter.Height;
                    return preferredSize;
                }
                else if (PickListPresenter is PickListUserEventsPresenter)
                {
                    return ((PickListUserEventsPresenter)PickListPresenter).PreferredSize;
                }
                else
                {
                    // Other presenters report their current Width and Height.
                    return new Size(PickListPresenter.Width, PickListPresenter.Height);
                }
            }
        }
        #endregion
    }
}
