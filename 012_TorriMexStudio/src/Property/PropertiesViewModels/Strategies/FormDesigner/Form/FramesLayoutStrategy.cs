/*
 * Edits a frameset's frames layout through a dedicated UI editor bound to the container and
 * PropType.FramesLayout, and shows it with FramesLayoutConverter. The layout can never be
 * inherited, whatever default the caller passes.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.FrameSets;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;
using System.ComponentModel;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FramesLayoutStrategy : FormStrategyBase, IPropertyUIEditor, IPropertyDisplay, IAllowInherit
    {
        private IPropertyListContainer container;

        public FramesLayoutStrategy(IPropertyListContainer container, FormPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
            this.container = container;
        }

        public UITypeEditor GetEditor()
        {
            return new FramesLayoutUiEditor(container, PropType.FramesLayout);
        }

        public TypeConverter GetConverter()
        {
            return new FramesLayoutConverter();
        }

        public bool AllowInherit(bool defaultValue)
        {
            return false;
        }
    }
}
