/*
 * Supplies the read-only display value and group for a model-name property. It shows the
 * referenced model's name, or a default label when no matching model exists.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Repositories.Models;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    internal class ModelNameStrategy : IGetPropertyValue, IPropertyGroup
    {
        #region Protected Fields

        protected IPropertyListContainer container;

        #endregion

        #region Initialization
        public ModelNameStrategy(IPropertyListContainer container)
        {
            this.container = container;
        }

        #endregion

        #region IGetPropertyValue
        /// <summary>
        /// specialDisplay is ignored. Subclasses can override this to pass a different property
        /// list to GetModelName.
        /// </summary>
        public virtual object GetPropertyValue(bool specialDisplay)
        {
            return GetModelName(container.PropList);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Resolves the list's model reference to its element. The name is used only when that
        /// model has the same model type as the list. A missing reference or a mismatched type
        /// yields the Default resource string.
        /// </summary>
        protected string GetModelName(MagicPropListBase propList)
        {
            Model model = null;

            if (propList.Model != null)
                model = (Model)propList.Model.GetModelReference().ReferencedElement;

            if (model != null && model.PropList.ModelType == propList.ModelType)
            {
                return model.Name;
            }

            return Properties.Resources.Default_s;
        }
        #endregion

        #region IPropertyGroup
        /// <summary>
        /// Ignores the default and uses the same "# "-prefixed General group as ModelStrategy, so
        /// both properties share one group.
        /// </summary>
        public string GetPropertyGroupName(string defaultGroupName)
        {
            return "# " + Properties.Resources.General_s;
        }
        #endregion

    }
}
