/*
 * Specializes the repository strategy for a control's Model property. It limits selection to the
 * control's own model type and supplies a dedicated editor and converter. It also adds read-only,
 * inheritance and reset rules, and on every change it routes the new value to the control view
 * model.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.Models;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public class ModelStrategy : RepositoryStrategy, IPropertyReadOnly, ISetPropertyData, IPropertyGroup, IAllowInherit, IResetProperty
    {
        public ModelStrategy(IPropertyListContainer container, PropType propType)
            : base(container, propType, MagicObjects.Model)
        {
            // Only models of exactly the control's current model type can be chosen.
            AllowedModelTypes = new List<ModelType>() { container.PropList.ModelType };
        }

        public override UITypeEditor GetEditor()
        {
            return new ModelUIEditor(container, propType);
        }

        public override TypeConverter GetConverter()
        {
            return new ModelConverter();
        }

        #region IPropertyReadOnly Members

        /// <summary>
        /// Read-only when editing a model directly, unless shown inside a secondary container. The
        /// default is ignored.
        /// </summary>
        public virtual bool IsReadOnly(bool defaultReadOnly)
        {
            return container.PropertiesViewModel.IsModel && !(container is SecondaryPropertiesContainer);
        }

        #endregion

        /// <summary>
        /// Hands the change to the control view model's radio-control handling. The container's
        /// view model must be a ControlPropertiesViewModel for this call to reach it.
        /// </summary>
        public virtual void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            (container.PropertiesViewModel as Strategies.FormDesigner.Control.ControlPropertiesViewModel)
                .SetRadioControlProperty(PropType.Model, oldValue, newValue, false);
        }

        #region IPropertyGroup Members

        public string GetPropertyGroupName(string defaultGroupName)
        {
            return "# " + Properties.Resources.General_s;
        }

        #endregion

        #region IAllowInherit Members

        /// <summary>
        /// Inheriting is allowed only while a model is assigned. The default is ignored.
        /// </summary>
        public bool AllowInherit(bool defaultValue)
        {
            return container.PropList.Model != null;
        }

        #endregion

        #region IResetProperty Members

        /// <summary>
        /// The model is cleared before UpdateValue, so the update works from the cleared state.
        /// </summary>
        public void ResetValue()
        {
            container.PropList.Model = null;
            container.PropList.UpdateValue(PropType.Model);
        }

        #endregion
    }
}
