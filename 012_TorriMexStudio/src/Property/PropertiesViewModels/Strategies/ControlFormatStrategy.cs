/*
 * Provides the picture editor and read-only rule for a control's Format property. GetEditor
 * withholds the editor for a button that has no data. IsReadOnly can only tighten the grid's
 * default, never loosen it.
 */
using System.Drawing.Design;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    internal class ControlFormatStrategy : ControlStrategyBase, IPropertyUIEditor, IPropertyReadOnly
    {
        #region Private Fields

        private IPropertyListContainer container;

        #endregion

        #region Initialization

        public ControlFormatStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
            this.container = container;
        }

        #endregion

        #region IPropertyUIEditor Members

        public UITypeEditor GetEditor()
        {
            // A button whose Data is null gets no editor, so the grid offers no picker for it.
            if (list.IsButton() && list.Data == null)
                return null;

            return new PictureUIEditor(container, PropType.Format);
        }

        #endregion

        #region IPropertyReadOnly Members

        /// <summary>
        /// Outside a model, an edit-type control stored as Blob is forced read-only. In every other
        /// case, including model view, the caller's default is returned unchanged.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (!container.PropertiesViewModel.IsModel)
            {
                MagicPropList propList = container.PropList;
                if (propList.ModelType.IsEdit() && propList.Attribute == StorageAttributeType.Blob)
                    defaultReadOnly = true;
            }

            return defaultReadOnly;
        }

        #endregion
    }
}
