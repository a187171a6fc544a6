/*
 * Editor window for date pictures: it hands the PictureData to the base editor, sets the date
 * title and always reports the DataPicture help topic.
 */
using TorriMex.Studio.Forms;
using System.Windows;
namespace TorriMex.Studio.Picture
{
    public partial class DatePictureEditor : PictureEditor
    {
        public override HelpWindowId HelpWindowId
        {
            get { return HelpWindowId.DataPicture; }
        }

        public DatePictureEditor(PictureData pictureData) : base(pictureData)
        {
            Title = Studio.Properties.Resources.Date_Picture_s;
            InitializeComponent();
        }
    }
}
