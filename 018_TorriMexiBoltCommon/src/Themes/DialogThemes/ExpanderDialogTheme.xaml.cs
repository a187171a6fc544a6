/*
 * Code-behind for a XAML resource dictionary; the constructor only loads the resources defined in
 * its XAML.
 */
using System.Windows;

namespace Torrimex.iBolt.Common.Themes.DialogThemes
{
    /// <summary>
    /// Interaction logic for ExpanderDialogTheme.xaml
    /// </summary>
    public partial class ExpanderDialogTheme : ResourceDictionary
    {
        public ExpanderDialogTheme()
        {
            InitializeComponent();
        }
    }
}
