/*
 * Controls the persistent form state version field. It can be edited only while persistent form
 * state is switched on, and its value is shown and parsed through a UInt16 converter.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    class FormPersistentFormStateVersionStrategy : FormStrategyBase, IPropertyReadOnly, IPropertyDisplay
    {
        public FormPersistentFormStateVersionStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;

            // When PersistentFormstate is false the field is locked; otherwise it is editable,
            // whatever default the grid passes.
            if (!list.PersistentFormstate)
            {
                isReadOnly = true;
            }

            return isReadOnly;
        }

        public TypeConverter GetConverter()
        {
            return new DisplayConverters.UInt16Converter();
        }
    }
}
