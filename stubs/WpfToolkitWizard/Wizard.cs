// Stand-in for Microsoft.Windows.Controls.Wizard and WizardPage of the old WPF toolkit, which no
// registry serves. Only what 018's Wizard uses: an ItemsControl of pages, and a page with a Title.
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Windows.Controls
{
    public class Wizard : ItemsControl
    {
    }

    public class WizardPage : ContentControl
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(WizardPage), new UIPropertyMetadata(null));

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
    }
}
