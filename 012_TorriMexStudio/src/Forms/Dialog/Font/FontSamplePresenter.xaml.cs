/*
 * A WPF presenter that hosts the WinForms font sample control and forwards the selected font to
 * it. The WindowsFormsHost that holds the control is created only once the presenter is loaded,
 * and Dispose releases it.
 */
using System.Windows.Forms.Integration;

namespace TorriMex.Studio.Forms.Dialog.Font
{

    public partial class FontSamplePresenter:PresenterBase, System.IDisposable
    {
        WindowsFormsHost host;
        public FontSampleControlHost TextBoxControl { get; set; }
        public FontSamplePresenter()
        {
            InitializeComponent();
            TextBoxControl = new FontSampleControlHost();
            // Until Loaded fires, the control exists but is not placed in the visual tree.
            Loaded += OnLoaded;
        }

        public void Dispose()
        {
            if (host != null) host.Dispose();
        }

        public void SetSelectedFont(Environment.FontItem selectedFontItem)
        {
            TextBoxControl.SetSelectedFont(selectedFontItem);
        }

        void OnLoaded(object sender, System.EventArgs e)
        {
            host = new WindowsFormsHost();
            host.Child = TextBoxControl;
            FontSampleTextBlock.Child = host;
        }
    }

}
