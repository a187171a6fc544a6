/*
 * Base editor that opens ZoomOldDialogWindowBase over a property list for a given property type.
 * It has two constructors, one with an integration dialog id and one without. The id stays 0 when
 * the shorter constructor is used. This class's own dialog is built without the id, while
 * ZoomOldParameterUIEditor passes it along.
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
    class ZoomOldDialogWindowBaseUIEditor : UIEditorDialog
    {
        /// <summary>
        /// Protected so derived editors can hand the same list to their own dialog.
        /// </summary>
        protected PropListBase list;  
        protected int integrationDialogId;
        public ZoomOldDialogWindowBaseUIEditor(PropListBase list, IPropertyListContainer container, PropType propType)
            : base(container, propType)
        {
            this.list = list;
        }

        /// <summary>
        /// Also keeps an integration dialog id for derived editors to pass to their dialog.
        /// </summary>
        public ZoomOldDialogWindowBaseUIEditor(PropListBase list, IPropertyListContainer container, PropType propType,int integrationDialogId)
          : base(container, propType)
        {
            this.list = list;
            this.integrationDialogId = integrationDialogId;
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context,
                                                          IServiceProvider provider,
                                                          object value)
        {

            // Uses only container, list and property type.
            return new ZoomOldDialogWindowBase(container, list, (PropType)propType);
        }
    }
}
