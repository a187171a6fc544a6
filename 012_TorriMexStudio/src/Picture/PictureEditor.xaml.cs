/*
 * Base editor for every picture kind: it keeps the shared PictureData and makes it the
 * DataContext, so XAML controls bind directly to its properties.
 */
using System.Windows.Controls;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Properties;
using System.Windows;

namespace TorriMex.Studio.Picture
{
    public partial class PictureEditor : PresenterBase
    {
        #region Members
        public PictureData PictData;
        public string Title;
        #endregion

        public PictureEditor(PictureData pictureData)
        {
            DataContext = PictData = pictureData;
        }

        public PictureEditor() { }
    }
}
