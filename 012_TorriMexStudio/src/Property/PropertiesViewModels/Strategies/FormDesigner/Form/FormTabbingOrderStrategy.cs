/*
 * Shows the tabbing order property only on real forms, not models, of GUI0, rich client, MDI frame
 * and frameset interface types. After a change, it asks the form to apply the new tabbing order.
 */
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    class FormTabbingOrderStrategy : FormStrategyBase, ISetPropertyData, IPropertyVisible
    {
        public FormTabbingOrderStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            viewModel.Form.ChangeTabbingOrder();
        }

        public bool IsVisible(bool defaultVisibility)
        {
            if (!viewModel.IsModel)
            {
                // Any other interface type, like any model, hides the property whatever the
                // default visibility.
                switch (viewModel.Form.InterfaceType)
                {
                    case ModelType.FormGui0:
                    case ModelType.FormRichClient:
                    case ModelType.FormRichClientMdiFrame:
                    case ModelType.FormGuiDisplayMdiFrame:
                    case ModelType.FormRcFrameset:
                    case ModelType.FormGui0Frameset:
                        return true;
                }
            }
            return false;
        }
    }
}
