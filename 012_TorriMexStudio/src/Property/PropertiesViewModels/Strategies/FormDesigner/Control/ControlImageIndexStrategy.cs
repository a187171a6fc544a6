/*
 * Supplies the image selection editor for a control's image index property. The property type is
 * passed in and stored with the container, so one class can serve any image property; each
 * GetEditor call builds a new editor from these two values.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control {
    public class ControlImageIndexStrategy: ControlStrategyBase, IPropertyUIEditor
    {
        protected readonly IPropertyListContainer container;
        protected readonly PropType propType;

        public ControlImageIndexStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list, PropType propType)
            : base(pvm, list)
        {
            this.container = container;
            this.propType = propType;
        }

        public UITypeEditor GetEditor()
        {
            return new SelectImageUIEditor(container, propType);
        }
    }
}
