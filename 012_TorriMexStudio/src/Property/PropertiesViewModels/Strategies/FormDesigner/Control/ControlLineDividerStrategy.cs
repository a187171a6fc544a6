/*
 * Makes the line divider read-only when the model has a web style other than STANDARD. Controls
 * with no web style, or with STANDARD, always get false, whatever default read-only state is
 * passed in.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlLineDividerStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        public ControlLineDividerStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            if (list.IsPropertyExistsInModel(PropType.WebStyle) && list.WebStyle != com.torrimex.util.TableWebStyle.STANDARD)
            {
                isReadOnly = true;
            }
            return isReadOnly;

        }
    }
}
