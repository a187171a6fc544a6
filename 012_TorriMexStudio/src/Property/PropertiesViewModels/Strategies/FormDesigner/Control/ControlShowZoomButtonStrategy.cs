/*
 * The show-zoom-button property is read-only exactly when the control is multiline, whatever
 * default read-only state is passed in.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlShowZoomButtonStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        public ControlShowZoomButtonStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm,list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return list.Multiline;
        }
    }
}
