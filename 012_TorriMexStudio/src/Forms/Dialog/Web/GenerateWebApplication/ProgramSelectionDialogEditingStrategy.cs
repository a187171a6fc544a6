namespace TorriMex.Studio.Forms.Dialog.Web.GenerateWebApplication
{
    using System;
    using Studio.DataElement;

    /// <summary>
    /// Editing strategy for the program selection dialog
    /// </summary>
    internal class ProgramSelectionDialogEditingStrategy : ReadOnlyCompositeEditingStrategy
    {
        /// <summary>
        /// Asks the strategy whether an element can be edited
        /// </summary>
        public override bool CanEditItem(Object item)
        {
            // Overrides the read-only base so every item, of any type, is editable in this dialog.
            return true;
        }
    }
}
