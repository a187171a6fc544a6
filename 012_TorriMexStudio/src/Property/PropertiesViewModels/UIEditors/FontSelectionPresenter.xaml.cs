/*
 * Dialog content for choosing an application font: a pick list of font items with name, font,
 * style, size and orientation columns, filtered by a filter from the caller's factory. The
 * constructor wires up the view model, the XAML, the buttons and the pick list in turn. Picking an
 * item triggers the default Select button, and Data hands back the chosen font's Isn.
 */
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Forms.Dialog.Filters;
using System;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    public partial class FontSelectionPresenter : DialogContentProviderBase
    {
        private PickListPresenter pickListControl;

        public override HelpWindowId HelpWindowId
        {
            get { return HelpWindowId.Font; }
        }

        public FontSelectionPresenter(long selectedFontDisplayIndex, IFilterFactory filterFactory)
            : base(null, Properties.Resources.ApplicationFontsPickListTitle_s)
        {
            FontItemColumnsBuilder commonColumnBuilder = new FontItemColumnsBuilder(new[]
            {
                "Name",
                "Font",
                "Style",
                "Size",
                "Orientation"
            });
            pickListControl = new PickListPresenter(commonColumnBuilder, false, (int)selectedFontDisplayIndex, HelpWindowId.Font);
            // The view model wraps the application's shared font table, so the list shows the
            // fonts defined there, narrowed by the filter.
            MultipleElementManagerViewModel presentationViewModel = new MultipleElementManagerViewModel(ApplicationFontTable.Instance.FontSelectionManager);
            presentationViewModel.SetFilter(filterFactory.CreateFilter());

            // DataContext is assigned before InitializeComponent so that bindings in the XAML find
            // the view model when they are created.
            DataContext = presentationViewModel;
            InitializeComponent();

            ButtonsData = new System.Collections.Generic.List<DialogButtonData>();
            ButtonsData.Add(new DialogButtonData((int)DialogButtons.Cancel, DockSide.Right, Properties.Resources.Cancel_s, CommonCommands.CancelCommand, isCancel: true));
            ButtonsData.Add(new DialogButtonData((int)DialogButtons.Select, DockSide.Right, Properties.Resources.Select_s, CommonCommands.PickItemCommand, isDefault: true));
            // ItemPicked is routed to the default button, which is Select, so picking an item acts
            // like pressing Select.
            pickListControl.ItemPicked += PickListControl_ItemPicked;
            PickListArea.Children.Add(pickListControl);

            PreferredSize = new System.Windows.Size(560, 370);
        }

        public override Object Data
        {
            // Assumes an item is current; the chain of casts yields that FontItem and returns its
            // Isn as a long.
            get { return ((long)((FontItem)((IHierarchyView)((IMultipleElementManagerViewModel)pickListControl.DataContext).CurrentDataItem)).Isn); }
        }

        public override System.Windows.Controls.Control ContentPresenter
        {
            get { return this; }
        }

        private void PickListControl_ItemPicked(object sender, ItemPickedEventArgs e)
        {
            CallDefaultButtonCommand();
        }
    }
}
