/*
 * Chooses the template for content presenters in the font combo box. It merges the font column
 * templates dictionary into the presenter's resources so the template key can be found. It returns
 * null when the presenter's templated parent is a ComboBox, leaving the default display, and the
 * simple combo box editing cell template otherwise.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Studio.Forms.Dialog.Font
{
    /// <summary>
    /// Class FontTemplateSelector
    /// </summary>
    public class FontTemplateSelector : DataTemplateSelector
    {
        #region Methods

        #region Public Methods
        
        /// <summary>
        /// Selects the template.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="container">The container.</param>
        /// <returns>DataTemplate.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            ContentPresenter contentPresenter = container as ContentPresenter;
            contentPresenter.Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/TorriMex.Studio;component/Forms/Dialog/Font/FontColumnsTemplates.xaml")
            });
            object templatedParent = contentPresenter.TemplatedParent;
            // FindResource relies on the dictionary merged above, so the merge must come first.
            return (templatedParent is ComboBox ? null : contentPresenter.FindResource("FontSimpleComboBoxEditingCellTemplate") as DataTemplate);
        }                     
        #endregion

        #endregion
    }
}
