/*
 * Decides when a control's gradient color can be edited or seen, and reads the selected color from
 * the list's GradientColor.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;


namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlGradientColorStrategy : ControlColorStrategyBase, IPropertyReadOnly, IPropertyVisible
    {
        public override long SelectedColorIndex { get { return list.GradientColor; } }

        public ControlGradientColorStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(container, pvm, list, PropType.GradientColor)
        {

        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;

            // A GradientStyle of None locks the property. The defaultReadOnly argument is never
            // consulted.
            if (list.GradientStyle == com.torrimex.util.GradientStyle.None)
            {
                isReadOnly = true;
            }
            //On static ellipse and round rectangle gradient color remains disabled until gradient living will be supported 
            if (EnumsExtention.IsStatic(list.ModelType) && EnumsExtention.IsGui0Ctrl(list.ModelType))
            {
                // This check runs regardless of the gradient style, so a static Gui0Ctrl round
                // rectangle or ellipse stays locked even when a gradient style is set.
                if (list.IsStaticRoundRect() || list.IsStaticEllipse())
                {
                    isReadOnly = true;
                }
            }
            return isReadOnly;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            // Rich text controls hide the property, and every other control keeps the visibility
            // the caller passed in.
            if (list.IsRichText())
            {
                return false;
            }
            return defaultVisibility;
        }
    }
}
