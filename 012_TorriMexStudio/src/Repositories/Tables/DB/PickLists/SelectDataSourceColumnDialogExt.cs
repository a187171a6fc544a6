/*
 * Column picker that keeps the chosen field as a ComponentElementReference under the parent passed
 * in extraData. The value it hands back is that reference's DisplayIndex, not an index looked up
 * in the column collection.
 */
using System;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Repositories.Tables.DB.PickLists
{
    internal class SelectDataSourceColumnDialogExt : SelectDataSourceColumnsDialog
    {
        private ComponentElementReference localSelectedColumn;

        public SelectDataSourceColumnDialogExt(object selectedColumn, object extraData, Predicate<object> filter)
        {
            if (selectedColumn == null)
            {
                // With no current selection, a new field key is made so that the reference still
                // knows its parent data source.
                ComplexIsn localColumnIsn = new ComplexIsn(MagicObjects.Field) { Parent = (ComplexIsn)extraData };

                localSelectedColumn = new ComponentElementReference(localColumnIsn);
            }
            else
            {
                ComplexIsn sColumnIsn = (ComplexIsn)selectedColumn;
                sColumnIsn.Parent = (ComplexIsn)extraData;

                localSelectedColumn = new ComponentElementReference(sColumnIsn);
            }

            DataSourceDBH dbh = null;
            // Without a parent reference, dbh stays null and is passed on as null.
            if (localSelectedColumn.ParentReference != null)
            {
                dbh = (DataSourceDBH)((DataSourceDefinition)localSelectedColumn.ParentReference.ReferencedElement).Dbh;
            }

            InitDialogWindow(localSelectedColumn.DisplayIndex, dbh, filter);
        }

        public override object SelectedItem
        {
            get
            {
                if (contentProvider.Data == null)
                {
                    return null;
                }

                var selectedFld = (Fld)contentProvider.Data;
                // Reading this property writes the picked field's Isn into the kept reference, so
                // each read updates localSelectedColumn before its DisplayIndex is returned.
                localSelectedColumn.ReferencedElementKey.Isn = selectedFld.Isn;

                return localSelectedColumn.DisplayIndex;
            }
        }
    }
}
