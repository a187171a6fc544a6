/*
 * Edits a data source key property through a pick-list dialog, converting between the stored
 * ComplexIsn key and the display index the dialog works with. CreateSelectionDialog gets the
 * parent from the property's display converter and turns the current key into a display index.
 * GetSelectedValue turns the picked index back into a key under that same parent, so it relies on
 * CreateSelectionDialog having run first.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Repositories.Tables.DB.PickLists;
using TorriMex.Studio.Utils;
using System;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    internal class DataSourceKeyUIEditor : UIEditorDialog
    {
        /// <summary>
        /// Parent ISN taken from the display converter in CreateSelectionDialog and reused by
        /// GetSelectedValue; it stays unset until a dialog has been created.
        /// </summary>
        private ComplexIsn parent;

        public DataSourceKeyUIEditor(IPropertyListContainer container, PropType propType)
            : base(container, propType)
        {
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            ComponentElementReferenceDisplayConverter converter = (ComponentElementReferenceDisplayConverter)container.PropertiesViewModel.GetValueTypeConverter(propType);
            parent = converter.GetParent();
            ComponentElementReference keyRef = new ComponentElementReference(MagicObjects.Key);
            if (value != null)
            {
                keyRef.ReferencedElementKey = (ComplexIsn)value;
            }
            // Set after the optional assignment, so the supplied key and the default key both
            // carry the parent before DisplayIndex is read.
            keyRef.ReferencedElementKey.Parent = parent;

            return new SelectDataSourceKeysDialog(
                selectedValue: keyRef.DisplayIndex,
                extradata: parent,
                filter: IsElementSelectable,
                filterFactory: new TextSearchFilterFactory());
        }

        public override object GetSelectedValue(ISelectionDialog selectionDialog)
        {
            var selectedKeyIndex = (int)base.GetSelectedValue(selectionDialog);

            ComponentElementReference reference = new ComponentElementReference(MagicObjects.Key);
            reference.ReferencedElementKey.Parent = parent;

            reference.DisplayIndex = selectedKeyIndex;

            return reference.ReferencedElementKey;
        }
    }
}
