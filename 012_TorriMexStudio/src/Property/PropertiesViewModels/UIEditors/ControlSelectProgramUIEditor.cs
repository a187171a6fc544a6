/*
 * Program-selection editor for controls that adds nothing to ProgramUIEditor and only passes the
 * container and property type to its constructor.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    class ControlSelectProgramUIEditor : ProgramUIEditor
    {
        public ControlSelectProgramUIEditor(IPropertyListContainer container, PropType propType)
            : base(container, propType)
        {
        }
    }
}
