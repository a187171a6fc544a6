/*
 * An editable picklist for colors that passes all its arguments to the base and changes one
 * behaviour only: zooming is turned off while the list is read-only.
 */
using TorriMex.Studio.Builders;

namespace TorriMex.Studio.Forms.Dialog.Color
{
    class ColorsPicklistPresenter : EditablePicklistPresenter
    {
        protected override bool EnableZoomInReadOnly
        {
            get
            {
                return false;
            }
        }

        public ColorsPicklistPresenter(IColumnBuilder builder, long selectedItemDisplayIndex, bool selectionTable)
            : base(builder, selectedItemDisplayIndex, selectionTable)
        {
        }
    }
}
