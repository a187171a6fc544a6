/*
 * Supplies the form's main Color value as the selected index for the color editor that
 * FormColorStrategyBase picks. The editor is tagged with PropType.Color so that it edits that
 * property.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormColorStrategy : FormColorStrategyBase
    {
        public override long SelectedColorIndex
        {
            // The value is read on each access, so the editor opens on the color currently stored
            // in the list.
            get { return list.Color; }
        }

        public FormColorStrategy(IPropertyListContainer container, FormPropertiesViewModel pvm, MagicPropListBase list) : base(container, pvm, list, PropType.Color) { }
    }
}
