/*
 * Color strategy for the hot-track color. Its selected index comes from HotTrackColor, and it is
 * read-only exactly when TitleColor is zero, whatever default read-only state is passed in.
 */
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlHotTrackColorStrategy : ControlColorStrategyBase, IPropertyReadOnly
    {
        public ControlHotTrackColorStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(container, pvm, list, PropType.HotTrackColor) { }

        public override long SelectedColorIndex
        {
            get { return list.HotTrackColor; }
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return list.TitleColor == 0;
        }
    }
}
