/*
 * Builds the secondary property grid dialog for IPropertiesDialogFactory, creating a new
 * PropertiesDialog on each call from the descriptor context and the properties container.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;

namespace Studio.VSIntegration.Dialogs.SecondaryPropertyGrid
{
  class PropertiesDialogFactory : IPropertiesDialogFactory
  {
    public Form CreatePropertiesDialog(ITypeDescriptorContext context, SecondaryPropertiesContainer secondaryPropListContainer)
    {
      return new PropertiesDialog(context, secondaryPropListContainer);
    }
  }
}
