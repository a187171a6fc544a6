/*
 * Edits a field-number property by letting the user pick a column of the data source given by
 * dbhIsn, then stores the choice as a Field reference key under that source.
 */
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Repositories.Tables.DB.PickLists;
using TorriMex.Studio.Utils;
using System;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    internal class FldNumSelectionUIEditor : UIEditorDialog
    {
        private ComplexIsn dbhIsn;

        public FldNumSelectionUIEditor(IPropertyListContainer container, PropType propType, ComplexIsn dbhIsn)
            : base(container, propType)
        {
            this.dbhIsn = dbhIsn;
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            // DisplayField and LinkField use the extended column dialog, which takes the raw
            // value. Every other property type uses the plain dialog, so for those types the value
            // must be null or a boxed int.
            if ((PropType)propType != PropType.DisplayField && (PropType)propType != PropType.LinkField)
            { 
                return new SelectDataSourceColumnsDialog((int?)value, dbhIsn, IsElementSelectable); 
            }

            return new SelectDataSourceColumnDialogExt(value, dbhIsn, IsElementSelectable);
        }

        public override object GetSelectedValue(ISelectionDialog selectionDialog)
        {
            var selectedIndex = (int)base.GetSelectedValue(selectionDialog);
            ComponentElementReference fieldRef = new ComponentElementReference(MagicObjects.Field);
            // The returned key is placed under dbhIsn, the same source the dialog listed columns
            // from.
            fieldRef.ReferencedElementKey.Parent = dbhIsn;
            fieldRef.DisplayIndex = selectedIndex;
            return fieldRef.ReferencedElementKey;
        }
    }
}
