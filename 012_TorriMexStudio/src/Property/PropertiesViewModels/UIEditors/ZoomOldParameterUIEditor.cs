/*
 * Parameter editor that opens ZoomOldDialogWindowBase with a collection handle as well as the list
 * and property type. It also passes the integration dialog id inherited from its base, which is 0
 * when the constructor without that id was used.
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

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    class ZoomOldParameterUIEditor : ZoomOldDialogWindowBaseUIEditor
    {
        /// <summary>
        /// The handle is given to the dialog together with the list; it is public, so callers can
        /// change it before the dialog is created.
        /// </summary>
        public int collectionHandle;

        public ZoomOldParameterUIEditor(PropListBase list, IPropertyListContainer container, PropType propType, int collectionHendle)
            : base(list, container, propType)
        {
            this.collectionHandle = collectionHendle;
        }

        public ZoomOldParameterUIEditor(PropListBase list, IPropertyListContainer container, PropType propType,int integrationDialogId, int collectionHendle)
            : base(list, container, propType, integrationDialogId)
        {
            this.collectionHandle = collectionHendle;
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context,
                                                          IServiceProvider provider,
                                                          object value)
        {
            // Unlike the base editor, this call passes both the collection handle and the
            // integration dialog id to the dialog.
            return new ZoomOldDialogWindowBase(container, collectionHandle, list, (PropType)propType, integrationDialogId);
        }
    }
}
