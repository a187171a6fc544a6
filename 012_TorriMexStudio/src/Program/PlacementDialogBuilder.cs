/*
 * Wraps a new PlacementEditor for the given property list, table-child flag and value in a
 * PlacementSelectionDialog, returned as an ISelectionDialog.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;
using TorriMex.Common;

namespace TorriMex.Studio.Program
{
    public class PlacementDialogBuilder
    {
        public ISelectionDialog Build(MagicPropList propList, bool isTableChild, object value)
        {
            return new PlacementSelectionDialog(new PlacementEditor(propList, isTableChild, value));
        }
    }
}
