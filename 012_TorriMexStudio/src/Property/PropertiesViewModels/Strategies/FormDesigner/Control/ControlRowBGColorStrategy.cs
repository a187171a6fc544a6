/*
 * Color strategy for a table's row background. Its selected index comes from RowBgColor, and it
 * can be edited only while table colors are set by row. Any other TableColorBy value makes it
 * read-only, whatever default is passed in.
 */
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using com.torrimex.util;
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
		class ControlRowBGColorStrategy : ControlColorStrategyBase, IPropertyReadOnly
    {
        public ControlRowBGColorStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list) : base(container, pvm, list, PropType.RowBgColor) { }

        public override long SelectedColorIndex
        {
            get
            {
                return list.RowBgColor;
            }
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return (list.SetColorBy != TableColorBy.BY_ROW);
        }
    }
}
