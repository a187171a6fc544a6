/*
 * Shared base for form color properties. Each subclass names its PropType and the current color
 * index, and this class turns them into a property-grid editor and a display converter. Text-based
 * forms get a print attribute picker and all others get a color picker. Both editors receive the
 * container, the property type and the current index.
 */
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using System.Drawing.Design;
using System.ComponentModel;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.IOForms.PickList;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public abstract class FormColorStrategyBase : FormStrategyBase, IPropertyUIEditor, IPropertyDisplay
    {
        protected IPropertyListContainer container;
        private PropType propType;
        public abstract long SelectedColorIndex { get; }

        public FormColorStrategyBase(IPropertyListContainer container, FormPropertiesViewModel pvm, MagicPropListBase list, PropType propType)
            : base(pvm, list)
        {
            this.container = container;
            this.propType = propType;
        }

        public UITypeEditor GetEditor()
        {
            // ModelType alone decides the editor: text-based forms are checked first, and any
            // other model type falls through to the color selection editor.
            if (list.ModelType.IsFormTextBased())
            {
                return new PrintAttributeSelectionUIEditor(container, propType, SelectedColorIndex);
            }

            return new ColorSelectionUIEditor(container, propType, SelectedColorIndex);
        }

        public TypeConverter GetConverter()
        {
            return new DisplayConverters.Int64Converter();
        }
    }
}
