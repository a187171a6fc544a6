/*
 * Factory contract that builds a Windows Forms dialog from a type-descriptor context and a
 * secondary properties container.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    public interface IPropertiesDialogFactory
    {
        Form CreatePropertiesDialog(ITypeDescriptorContext context, SecondaryPropertiesContainer secondaryPropListContainer);
    }
}
