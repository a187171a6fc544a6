/*
 * Editor window for alpha, Unicode and logical pictures. The constructor picks the window title
 * from the attribute argument. The help topic is chosen from the attribute stored in the shared
 * PictureData: boolean data gets the logical help page and every other attribute gets the alpha
 * one.
 */
using com.torrimex.util;
using TorriMex.Studio.Forms;
using System.Windows;
namespace TorriMex.Studio.Picture
{
    public partial class AlphaPictureEditor : PictureEditor
    {
        public override HelpWindowId HelpWindowId
        {
            get { return PictData.attribute != StorageAttributeType.BOOLEAN ? HelpWindowId.AlphaPicture : HelpWindowId.LogicPicture; }
        }

        public AlphaPictureEditor(PictureData pictureData, StorageAttributeType attribute) : base(pictureData)
        {
            // Any attribute outside these three cases matches nothing and leaves Title as it was.
            switch (attribute)
            {
                case StorageAttributeType.ALPHA:
                    Title = Studio.Properties.Resources.Alpha_Picture_s;
                    break;
                case StorageAttributeType.UNICODE:
                    Title = Studio.Properties.Resources.Unicode_Picture_s;
                    break;
                case StorageAttributeType.BOOLEAN:
                    Title = Studio.Properties.Resources.Logical_Picture_s;
                    break;
            }
            InitializeComponent();
        }
    }
}
