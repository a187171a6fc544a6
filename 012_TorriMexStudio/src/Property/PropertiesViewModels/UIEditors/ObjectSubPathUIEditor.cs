/*
 * Opens the generic ZoomOldDialogWindowBase for an object sub-path property, giving it the
 * container, the property list and the property type.
 */
using TorriMex.Studio.Forms.Dialog.ZoomOldDialogWindow;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.DataElement;
using TorriMex.Common.Forms;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Form;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    class ObjectSubPathUIEditor : UIEditorDialog
    {
        /// <summary>
        /// The property list the dialog works on, supplied by the creator of the editor.
        /// </summary>
        private PropListBase list;
        public ObjectSubPathUIEditor(PropListBase list, IPropertyListContainer container, PropType propType)
            : base(container, propType)
        {
            this.list = list;
        }
        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context,
                                                          IServiceProvider provider,
                                                          object value)
        {

            // The base editor keeps the property type as an object, so it is cast back to PropType
            // here; a key of another type would throw.
            return new ZoomOldDialogWindowBase(container, list, (PropType)propType);
        }
    }
}
