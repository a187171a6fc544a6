/*
 * Builds the color picklist dialog. The shared picklist-with-description base is given a
 * ColorsPicklistPresenter over three fixed columns, the list is switched to simple edit mode, and
 * the dialog asks for a fixed 550 by 700 size.
 */
using System;
using TorriMex.Common.Controls;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using System.Windows;
using TorriMex.Studio.Program;
using TorriMex.Studio.Forms.Dialog.Filters;

namespace TorriMex.Studio.Forms.Dialog.Color
{
    class ColorsDialogPresenter : PickListWithDescription.PickListWithDescription
    {
        public ColorsDialogPresenter(IColumnBuilder builder, int selectedColorDisplayIndex)
            : base(builder, true,  null, HelpWindowId.None, null)
        {

            PickListPresenter.SetEditMode(DataGridEditMode.SimpleEditMode);
        }

        protected override MultipleElementsManagerPresenterBase CreatePicklistPresenter(IColumnBuilder columnBuilder, bool allowEditing, Predicate<object> initialSelectionMatch, HelpWindowId helpWindowId, Task task)
        {
            // The columns are fixed here: name, foreground color text and background color text.
            ColorColumnBuilder builder = new ColorColumnBuilder(new string[] { "Name", "ForegroundColorText", "BackgroundColorText" });
            TextSearchFilterFactory factory = new TextSearchFilterFactory();
            // The list starts with display index 0 selected and is built as a selection table.
            return new ColorsPicklistPresenter(builder, 0, true);
        }

        public override Size PreferredSize
        {
            get
            {
                return new Size(550, 700);
            }
        }


    }
}
