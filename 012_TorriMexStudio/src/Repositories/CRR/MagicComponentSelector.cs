/*
 * Lets the user choose a component file for a header through a file dialog that starts at the
 * header's current path and uses the component filter. On OK, the header's Name becomes the file
 * name without its extension and its FilePath becomes the full selection, and the method returns
 * true. For example, choosing C:\comp\Sales.ecf gives the name Sales. Cancelling or closing the
 * dialog returns false and leaves the header unchanged.
 */
using System.IO;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Repositories.CRR
{
    public class MagicComponentSelector : IComponentSelector
    {
        public bool SelectComponent(ComponentHeader componentHeader)
        {
            FileDialogData fileDialogData = new FileDialogData(Resources.ComponentFileFilter_s, Resources.LoadComponent_s, true, true);
        
            SystemFileDialog fileDlistCloncLocation = new SystemFileDialog(componentHeader.FilePath, fileDialogData, ZoomType.SelectOpenFile, true);
            bool? OKorCancel = fileDlistCloncLocation.ShowDialog();
            // ShowDialog returns a nullable result. Only an explicit true counts as OK, so both
            // false and null return false.
            if (OKorCancel.HasValue && OKorCancel.Value)
            {
                componentHeader.Name = Path.GetFileNameWithoutExtension(fileDlistCloncLocation.SelectedItem.ToString());
                componentHeader.FilePath = fileDlistCloncLocation.SelectedItem.ToString();
               return true;
            }
            return false;
        }
    }
}
