/*
 * Editor window for numeric pictures: the PictureData goes to the base editor as its binding
 * source, and the editor sets the numeric title and always reports the numeric help topic.
 */
using TorriMex.Studio.Forms;
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Studio.Picture
{
    public partial class NumericPictureEditor : PictureEditor
    {
        public override HelpWindowId HelpWindowId
        {
            get { return HelpWindowId.NumericPicture; }
        }

        public NumericPictureEditor(PictureData pictureData) : base(pictureData)
        {
            Title = Studio.Properties.Resources.Numeric_Picture_s;
            InitializeComponent();
        }
    }
}
