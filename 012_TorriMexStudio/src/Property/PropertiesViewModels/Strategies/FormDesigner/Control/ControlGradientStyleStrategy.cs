/*
 * Decides when the gradient style property can be edited or seen. It uses the same static
 * round-rectangle and ellipse lock and the same rich-text hiding as the gradient color strategy,
 * but it has no GradientStyle None check.
 */
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlGradientStyleStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyVisible
    {
        public ControlGradientStyleStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {

        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;

            //On static ellipse and round rectangle gradient color remains disabled until gradient living will be supported 
            if (EnumsExtention.IsStatic(list.ModelType) && EnumsExtention.IsGui0Ctrl(list.ModelType))
            {
                // Both the static check and the Gui0Ctrl check must pass before the shape decides.
                // Any other control stays editable, and defaultReadOnly is ignored.
                if (list.IsStaticRoundRect() || list.IsStaticEllipse())
                {
                    isReadOnly = true;
                }
            }
            return isReadOnly;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            // Rich text hides the property; otherwise the caller's default visibility is returned
            // unchanged.
            if (list.IsRichText())
            {
                return false;
            }
            return defaultVisibility;
        }
    }
}
