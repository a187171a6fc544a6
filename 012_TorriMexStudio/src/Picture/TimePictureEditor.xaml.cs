/*
 * Editor window for time pictures: it passes the PictureData to the base editor, sets the time
 * title and always reports the time help topic.
 */
using TorriMex.Studio.Forms;
namespace TorriMex.Studio.Picture
{
    public partial class TimePictureEditor : PictureEditor
    {
        public override HelpWindowId HelpWindowId
        {
            get { return HelpWindowId.TimePicture; }
        }

        public TimePictureEditor(PictureData pictureData) : base(pictureData)
        {
            Title = Studio.Properties.Resources.Time_Picture_s;
            InitializeComponent();
        }
    }
}
