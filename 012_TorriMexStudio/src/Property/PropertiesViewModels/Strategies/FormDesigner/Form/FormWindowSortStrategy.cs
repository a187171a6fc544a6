/*
 * Shows the window sort property for GUI0, rich client, text-based and GUI1 models. After a
 * change, it asks a real form, not a model, to recompute its z-order.
 */
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    class FormWindowSortStrategy : FormStrategyBase, ISetPropertyData, IPropertyVisible
    {
        public FormWindowSortStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {

            // For a model only the value is stored; Form.ChangeZOrder is not called.
            if (!viewModel.IsModel)
            {
                viewModel.Form.ChangeZOrder();
            }
        }

        public bool IsVisible(bool defaultVisibility)
        {
            bool isVisible = false;

            if (list.ModelType.IsGui0() || list.ModelType.IsRichClient() || list.ModelType.IsFormTextBased() || list.ModelType.IsFormGui1())
            {
                isVisible = true;
            }

            return isVisible;
        }
    }
}
