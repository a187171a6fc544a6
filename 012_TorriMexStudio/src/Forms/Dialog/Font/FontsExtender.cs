/*
 * When the extender is set up, attaches the font template selector to the combo box named cbo
 * inside the target content presenter; cleanup does nothing.
 */
using System.Windows.Controls;
using TorriMex.Common.Controls.Extensibility;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;

namespace TorriMex.Studio.Forms.Dialog.Font
{
    internal class FontsExtender : ElementExtenderBase<ContentPresenter>
    {
        private ComboBox comboBox;

        protected override void Setup()
        {
            comboBox = GetComboBox();
            comboBox.ItemTemplateSelector = new FontTemplateSelector();

        }

        protected override void Cleanup()
        {
        }

        private ComboBox GetComboBox()
        {
            // Finds the child by name, not by type, so the element in the template must keep the
            // name cbo.
            comboBox = VisualTreeUtils.FindChildByName(TargetElement, "cbo") as ComboBox;
            return comboBox;
        }
    }
}
