using System;
using System.ComponentModel;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Repositories.Tables.DB.PickLists;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    class FldTimeFieldSelectionUIEditor : UIEditorDialog
    {
        private Fld fld;
        private Utils.ComplexIsn dbhComplexIsn;

        /// <summary>
        /// The container must be a Fld, otherwise the cast throws.
        /// </summary>
        public FldTimeFieldSelectionUIEditor(IPropertyListContainer container)
            : base(container, PropType.PartOfDatetime)
        {
            this.fld = (Fld)container;
            this.dbhComplexIsn = new Utils.ComplexIsn(MagicObjects.File);
            this.dbhComplexIsn.Isn = this.fld.Dbh.Isn;
        }

        /// <summary>
        /// .Net uses this method to create the ISelectionDialog object. This Dialog can later be call in GetValue or in GetSelectedValue
        /// The Value parameter represents the current value of the TimeFld property as an displayList index 1-based.
        /// </summary>
        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            DataSourceDBH ds = (DataSourceDBH)this.fld.Dbh;
            // The current selection is read from the field's PartOfDatetime, not from value, and
            // is converted from an isn to a display index.
            return new SelectDataSourceColumnsDialog(ds.FldCollection.Isn2DisplayIdx((int)fld.PropList.PartOfDatetime), ds, IsElementSelectable);
        }

        public override Object GetSelectedValue(ISelectionDialog selectionDialog)
        {            
            // The selected item is a display index. It is mapped back to an isn and returned as a
            // long.
            return (long)this.fld.Dbh.FldCollection.DisplayIdx2Isn((int)selectionDialog.SelectedItem);
        }
    }
}
