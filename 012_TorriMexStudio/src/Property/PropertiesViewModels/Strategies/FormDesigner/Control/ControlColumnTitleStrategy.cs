/*
 * Handles the column title property. It is edited in a multi-line editor, and after a change it
 * forces top vertical alignment when the new title spans several lines.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlColumnTitleStrategy : ControlStrategyBase, IPropertyUIEditor, ISetPropertyData
    {
        public ControlColumnTitleStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
        }

        public System.Drawing.Design.UITypeEditor GetEditor()
        {
            return new ComplexValues.MultiLineEditor();
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // Acts only when the model has VerticalAlignment, the new value is a string containing
            // CRLF, and the alignment is not already Top. A two-line title switches the alignment
            // to Top, while a single-line title leaves it alone.
            if (list.IsPropertyExistsInModel(PropType.VerticalAlignment) &&
                newValue is string && ((string)newValue).IndexOf("\r\n") != -1 &&
                list.VerticalAlignment != AlignmentTypeVert.Top)
            {
                list.VerticalAlignment = AlignmentTypeVert.Top;
            }
        }
    }
}
