/*
 * Font picker dialog: an editable grid of fonts above a sample pane that previews the current
 * font. The base constructor calls the two factory overrides, which create and keep the grid
 * presenter and the sample presenter and subscribe to dialog events. On load the sample shows the
 * current font, and from then on current-item changes update it. Each font item's property changes
 * refresh the sample, with handlers attached to items as they are added and detached as they are
 * removed. Dispose detaches all of these before the base disposal.
 */
using System;
using System.Windows;
using System.Collections.Specialized;
using System.ComponentModel;

using TorriMex.Studio.Builders;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Forms;
using TorriMex.Common.ViewModel;
using TorriMex.Common.Controls;
using TorriMex.Studio.Validation;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Forms.Dialog.Font
{
    class FontsDialogPresenter : PickListWithDescription.PickListWithDescription
    {
        #region Members
        /// <summary>
        /// Set by CreatePicklistPresenter during the base constructor, so it is already assigned in
        /// this class's constructor body and handlers.
        /// </summary>
        private EditablePicklistPresenter fontPickListPresenter;
        /// <summary>
        /// Set by CreateDescriptionPresenter during the base constructor; handlers still check it
        /// for null before use.
        /// </summary>
        private FontSamplePresenter fontSamplePresenter;
        #endregion Members

        #region Ctor
        public FontsDialogPresenter(IColumnBuilder builder, int selectedFontDisplayIndex)
            : base(builder, false, null, HelpWindowId.Font, null)
        {
            // Runs after the base constructor set CellEditing, so this single-click mode is the
            // one that takes effect.
            PickListPresenter.SetEditMode(DataGridEditMode.CellEditingWithSingleClick);
        }
        #endregion    

        #region Methods

        #region Protected Methods

        protected override MultipleElementsManagerPresenterBase CreatePicklistPresenter(IColumnBuilder columnBuilder, 
            bool allowEditing, Predicate<object> initialSelectionMatch, HelpWindowId helpWindowId, Studio.Program.Task task)
        {
            // The grid's columns come from a FontItemColumnsBuilder with these five names, in this
            // order.
            IColumnBuilder fontColumnsBuilder = new FontItemColumnsBuilder(new string[] { "Name", "Font", "Style", "Size", "Orientation" });
            new TextSearchFilterFactory();
            fontPickListPresenter = new EditablePicklistPresenter(fontColumnsBuilder, 0, true);
            // Needs fontPickListPresenter, which is assigned on the line above.
            RegisterDialogEvents();
            return fontPickListPresenter;
        }
        #endregion

        #region Private Methods

        private void RegisterDialogEvents()
        {
            Loaded += FontsDialogPresenter_Loaded;
            fontPickListPresenter.DataContextChanged += FontPickListPresenter_DataContextChanged;           
        }

        private void FontsDialogPresenter_Loaded(object sender, RoutedEventArgs e)
        {
            // The current item must be a FontItem. Tracking of current-item changes is attached
            // only from load on.
            fontSamplePresenter.SetSelectedFont((FontItem)fontPickListPresenter.MultipleElementManagerViewModel.CurrentDataItem);
            ((System.ComponentModel.INotifyPropertyChanged)fontPickListPresenter.MultipleElementManagerViewModel).PropertyChanged += MultipleElementManagerViewModel_PropertyChanged;
        }

        private void FontPickListPresenter_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Items already present when the data context arrives are subscribed here; later
            // additions are caught by the collection handler attached in the same step.
            if (fontPickListPresenter != null && fontPickListPresenter.MultipleElementManagerViewModel != null)
            {
                fontPickListPresenter.MultipleElementManagerViewModel.CollectionChanged += MultipleElementManagerViewModel_CollectionChanged;
                foreach (FontItem item in fontPickListPresenter.MultipleElementManagerViewModel.DataElementCollection.Items)
                {
                    RegisterFontItemEvents(item);
                }
            }
        }

        private void RegisterFontItemEvents(FontItem font)
        {
            font.PropertyChanged += FontItem_PropertyChanged;
        }

        /// <summary>
        /// Assumes an added font is the last one in the list; a removal detaches the fonts named
        /// in the event arguments.
        /// </summary>
        private void MultipleElementManagerViewModel_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Remove)
            {
                KeyedTableElementCollection list = fontPickListPresenter.MultipleElementManagerViewModel.DataElementCollection.Items;
                if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    // Removed rows may arrive as ValidatableItemView wrappers or as FontItem
                    // objects; both are unwrapped before detaching.
                    if (e.OldItems != null)
                        foreach (object oldItem in e.OldItems)
                        {
                            ValidatableItemView view = oldItem as ValidatableItemView;
                            FontItem removed = view != null ? view.Data as FontItem : oldItem as FontItem;
                            if (removed != null)
                                UnregisterFontItemEvents(removed);
                        }
                    return;
                }
                FontItem item = list[list.Count - 1] as FontItem;
                if (item != null)
                {
                    if (e.Action == NotifyCollectionChangedAction.Add)
                    {
                        RegisterFontItemEvents(item);
                    }
                    else
                        UnregisterFontItemEvents(item);
                }
            }
        }

        private void MultipleElementManagerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            FontItem font;
            // The current item is a ValidatableItemView wrapping a FontItem; the sample is updated
            // and redrawn only when its text box exists.
            if (e.PropertyName == "CurrentItem" && (sender as MultipleElementManagerViewModel).CurrentItem != null)
            {
                font = (FontItem)((ValidatableItemView)(sender as MultipleElementManagerViewModel).CurrentItem).Data;                   
                if (font != null && fontSamplePresenter != null && fontSamplePresenter.TextBoxControl != null)
                {
                    fontSamplePresenter.SetSelectedFont(font);
                    fontSamplePresenter.TextBoxControl.Refresh();
                }
            }
        }

        private void FontItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on a subscribed font redraws the sample text box.
            if (fontSamplePresenter != null && fontSamplePresenter.TextBoxControl != null)
            {
                fontSamplePresenter.TextBoxControl.Refresh();
            }
        }

        public override void Dispose()
        {
            UnregisterEventHandlers();
            UnregisterDialogEvents();
            base.Dispose();
        }

        public void UnregisterDialogEvents()
        {
            Loaded -= FontsDialogPresenter_Loaded;
            fontPickListPresenter.DataContextChanged -= FontPickListPresenter_DataContextChanged;            
        }

        /// <summary>
        /// Detaches the current-item and collection handlers, then the property handler of every
        /// font still in the list.
        /// </summary>
        public override void UnregisterEventHandlers()
        {
            ((System.ComponentModel.INotifyPropertyChanged)fontPickListPresenter.MultipleElementManagerViewModel).PropertyChanged -= MultipleElementManagerViewModel_PropertyChanged;
            fontPickListPresenter.MultipleElementManagerViewModel.CollectionChanged -= MultipleElementManagerViewModel_CollectionChanged;
            foreach (FontItem item in fontPickListPresenter.MultipleElementManagerViewModel.DataElementCollection.Items)
            {
                UnregisterFontItemEvents(item);
            }
        }

        private void UnregisterFontItemEvents(FontItem font)
        {
            font.PropertyChanged -= FontItem_PropertyChanged;
        }

        protected override PresenterBase CreateDescriptionPresenter()
        {
            // Called by the base constructor; the instance is kept so that handlers can update and
            // refresh the sample.
            fontSamplePresenter = new FontSamplePresenter();
            return fontSamplePresenter;
        }

        #endregion

        #endregion

        public override System.Windows.Size PreferredSize
        {
            get
            {
                // A fixed 550 by 700, replacing the base calculation from the grid and description
                // sizes.
                return new System.Windows.Size(550, 700);
            }
        }
    }
}
