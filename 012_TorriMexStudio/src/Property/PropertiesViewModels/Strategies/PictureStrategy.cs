/*
 * Supplies a picture editor for the Picture property of whatever container it is given.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    class PictureStrategy : IPropertyUIEditor
    {
        #region Private Fields

        private IPropertyListContainer container;
        #endregion

        #region Initialization

        public PictureStrategy(IPropertyListContainer container)
        {
            this.container = container;
        }
        #endregion

        #region IPropertyUIEditor Members

        /// <summary>
        /// Builds a new editor each call, always bound to PropType.Picture.
        /// </summary>
        public UITypeEditor GetEditor()
        {
            return new PictureUIEditor(this.container, PropType.Picture);
        }

        #endregion
    }
}
