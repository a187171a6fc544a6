/*
 * Provides the shared strategy for properties that reference repository objects. It supplies the
 * editor, the display converter, the zoom rule and visibility, all tied to one object kind.
 * Subclasses set AllowedModelTypes in their constructors, and GetEditor passes that list to each
 * editor.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Repositories.Models;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public class RepositoryStrategy : IPropertyUIEditor, IPropertyDisplay, IPropertyEnableZoom, IPropertyVisible
    {
        #region Protected Fields
        protected readonly IPropertyListContainer container;
        /// <summary>
        /// Set once in the constructor. GetEditor and ToString both read this field.
        /// </summary>
        protected readonly PropType propType;
        #endregion

        #region Protected Properties
        protected PropType PropType { get; set; }
        protected MagicObjects MagicObject { get; set; }
        #endregion

        #region Public Properties

        /// <summary>
        /// Starts empty. Subclass constructors replace it after the base constructor has run, so
        /// GetEditor sees the subclass's list.
        /// </summary>
        public List<ModelType> AllowedModelTypes { get; protected set; }
        #endregion


        #region Initialization
        public RepositoryStrategy(IPropertyListContainer container, PropType propType, MagicObjects magicObject)
        {
            this.container = container;
            this.propType = propType;
            this.MagicObject = magicObject;
            this.AllowedModelTypes = new List<ModelType>();
        }

        #endregion

        #region IPropertyUIEditor Members

        /// <summary>
        /// The editor gets the same list object, not a copy, so changes to it after this call are
        /// visible to the editor.
        /// </summary>
        public virtual UITypeEditor GetEditor()
        {
            return new RepositoryUIEditor(container, propType, MagicObject)
                {AllowedModelTypes = AllowedModelTypes};
        }

        #endregion

        #region IPropertyDisplay Members

        public virtual TypeConverter GetConverter()
        {
            return new ComponentElementReferenceDisplayConverter(MagicObject, this.container);
        }

        #endregion

        #region IPropertyEnableZoom
        /// <summary>
        /// Zoom is offered everywhere except when editing a model directly.
        /// </summary>
        public bool EnableZoom()
        {
            return !container.PropertiesViewModel.IsModel;
        }
        #endregion

        #region IPropertyVisible Members
        /// <summary>
        /// Returns the default unchanged. Subclasses such as HelpStrategy override this to hide
        /// properties.
        /// </summary>
        public virtual bool IsVisible(bool defaultVisibility)
        {
            return defaultVisibility;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Produces text such as "ModelStrategy for Model", naming the concrete subclass and the
        /// property type.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().Name + " for "+ propType.ToString();
        }
        #endregion
    }
}
