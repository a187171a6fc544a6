/*
 * Adapts one view-model property, keyed by propId, into a PropertyDescriptor for the property
 * grid. Gets, sets, resets, editors and converters are all forwarded to the container's shared
 * PropertiesViewModel, and changes raise OnValueChanged so the grid refreshes. The
 * IMgPropertyDescriptor members let code set values outside the grid. SetPropertyValue clears
 * callOriginatedFromPropertyGrid around SetValue so the view model can tell the two callers apart.
 * ResetAll walks the model properties, first in the view model's ChangeOrderWhenResetAll order and
 * then the remainder, and resets each one through the descriptor its component's presenter holds.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Property.Enums;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.ComplexValues;
using TorriMex.Studio.Validation.PropertiesValidation;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Property.PropertiesPresenters
{
    public class DesignPropertyDescriptor : PropertyDescriptor, IMgPropertyDescriptor
    {
        protected readonly PropertiesViewModel viewModel;
        protected readonly IPropertyListContainer container;
        protected readonly object propId;    // Handle both properties and Dependencies

        public bool IsSelected { get; set; }

        public DesignPropertyDescriptor(IPropertyListContainer container, object propType)
            : this(container, propType, new Attribute[0])
        {
        }

        protected bool callOriginatedFromPropertyGrid = true; // Set to false when reseting the change in other properties

        /// <summary>
        /// The descriptor name comes from the view model's GetPropertyName once, at construction,
        /// and stays fixed afterwards.
        /// </summary>
        public DesignPropertyDescriptor(
            IPropertyListContainer container,
            object propType,
            Attribute[] attributes)
            : base(
            container.PropertiesViewModel.GetPropertyName(propType),
            attributes)
        {
            this.container = container;
            this.viewModel = container.PropertiesViewModel;
            this.propId = propType;
        }

        public PropType PropType
        {
            get
            {
                // The unchecked cast throws InvalidCastException when propId is a dependency key
                // rather than a PropType, so that case must not read this property.
                return (PropType)propId;
            }
        }

        public override bool CanResetValue(object component)
        {
            return viewModel.CanResetPropertyValue(propId);
        }

        public override Type ComponentType
        {
            get
            {
                // The grid treats PropertiesPresenter as the owner of every property, which
                // matches PropertiesPresenter.GetPropertyOwner returning itself.
                return typeof(PropertiesPresenter);
            }
        }

        public override TypeConverter Converter
        {
            get
            {
                // A new ValidationDisplayConverter is built on every access. It wraps the view
                // model's value converter so that text typed into the grid is checked against this
                // property's validation rules.
                return new ValidationDisplayConverter(container, new PropertyValidationId() { PropType = (PropType)propId }, viewModel.GetValueTypeConverter(propId), true);
            }
        }

        public virtual UITypeEditor Editor
        {
            get
            {
                // The editor is chosen by the view model and receives the validating converter, so
                // that an editor converting text applies the same rules.
                return viewModel.GetUITypeEditor(propId,Converter, false);
            }
        }

        public override object GetValue(object component)
        {
            // The second argument is false only for a selected, editable row; it is true for any
            // row that is unselected or read-only.
            return viewModel.GetPropertyValue(propId, !IsSelected || IsReadOnly);
        }

        public override bool IsReadOnly
        {
            get
            {
                return viewModel.IsPropertyReadOnly(propId);
            }
        }

        public bool ForceReadOnly
        {
            get
            {
                // This is true only when the whole view model is read-only and this row is the
                // selected one.
                return viewModel.IsReadOnly && IsSelected;
            }
        }

        public override Type PropertyType
        {
            get
            {
                return viewModel.GetPropertyType(propId);

            }
        }

        public override void ResetValue(object component)
        {
            // On a read-only view model the reset does nothing, and no change event is raised.
            if (!viewModel.IsReadOnly)
            {
                viewModel.ResetPropertyValueToModel(propId);
                this.OnValueChanged(this, new EventArgs());
            }
        }

        public void SetAsData(object component)
        {
            viewModel.SetPropertyAsData(propId);
            this.OnValueChanged(this, new EventArgs());
        }

        public void BreakProperty()
        {
            viewModel.BreakProperty(propId);
        }

        public override object GetEditor(Type editorBaseType)
        {

            if (editorBaseType == typeof(UITypeEditor))
            {
                return this.Editor;
            }
            return base.GetEditor(editorBaseType);
        }

        public override void SetValue(object component, object value)
        {
            // Int32 values for coordinate PropTypes are dropped without a change event; setting a
            // coordinate to 5 does nothing. Dependency keys, other types and non-coordinate
            // properties are forwarded.
            if (!(propId is PropType) ||
              !(FormDesignerUtils.IsCoordinateProperty((PropType)propId) && (value is Int32)))
            {
                // Handle both properties and dependencies
                viewModel.SetPropertyValue(propId, value, callOriginatedFromPropertyGrid);
                OnValueChanged(this, new EventArgs());
            }
        }

        public override bool ShouldSerializeValue(object component)
        {
            return viewModel.ShouldSerializeValue(propId);
        }

        public override string Description
        {
            get
            {
                return viewModel.GetPropertyDescription(propId);
            }
        }

        public override string DisplayName
        {
            get
            {
                return viewModel.GetPropertyDisplayName(propId);
            }
        }

        public virtual bool AffectsAppearance
        {
            get
            {
                // The cast requires the view model to be a ControlBasePropertiesViewModel whenever
                // propId is a PropType.
                return propId is PropType && ((ControlBasePropertiesViewModel)viewModel).AffectAppearance((PropType)propId);
            }
        }

        #region IMgPropertyDescriptor Members

        public virtual object GetPropertyValue(object component)
        {
            return GetValue(component);
        }

        public virtual void SetPropertyValue(object component, object value)
        {
            // The flag is false only for the nested SetValue call, so the view model receives
            // false as the origin for programmatic sets.
            callOriginatedFromPropertyGrid = false;
            SetValue(component, value);
            callOriginatedFromPropertyGrid = true;
        }

        public virtual object GetPropertyExpression(object component)
        {
            // A plain value property has no expression; ExpressionPropDescriptor overrides this
            // and SetPropertyExpression.
            throw new InvalidOperationException(string.Format("Property {0} does not represent an expression: ", propId));
        }

        public virtual void SetPropertyExpression(object component, object value)
        {
            throw new InvalidOperationException(string.Format("Property {0} does not represent an expression: ", propId));
        }

        public PropertyDescriptor GetInnerPropertyDescriptor()
        {
            // This descriptor is its own inner descriptor.
            return this;
        }

        public bool CanResetPropertyValue()
        {
            return this.viewModel.CanResetPropertyValue(propId);
        }

        public bool CanSetAsData()
        {
            return propId is PropType && viewModel.CanSetAsData((PropType)propId);
        }
        public bool IsPropertyInheritedFromData()
        {
            // Unlike CanSetAsData, this casts without an is-check, so it expects a PropType key.
            return viewModel.IsPropertyInheritedFromData((PropType)propId);
        }

        public bool IsAsDataCommandSupported()
        {
            return propId is PropType && viewModel.IsAsDataCommandSupported((PropType)propId);
        }

        public bool CanBreak()
        {
            return viewModel.CanBreak(propId);
        }

        #endregion

        /// <summary>
        /// A property is reset only when it has map details that are shown and visible in the
        /// model, it is not Model itself, and any IAllowInherit strategy permits it. The component
        /// must implement IDesignerComponent, and the target descriptor's own ResetValue still
        /// skips read-only view models.
        /// </summary>
        private void ResetOtherProperty(PropType item, object component)
        {
            MapDetails mapDetails = viewModel.GetMapDetails(item);
            if (mapDetails != null && mapDetails.ShowInModel && mapDetails.VisibleInModel)
            {
                if (item != PropType.Model)
                {
                    var permitReset = true;
                    IAllowInherit modelInherit = viewModel.GetStrategy<IAllowInherit>(item);
                    if (modelInherit != null)
                    {
                        // The strategy receives true and can veto the reset by returning false.
                        permitReset = modelInherit.AllowInherit(permitReset);
                    }
                    if (permitReset)
                    {
                        // The descriptor comes from the component's presenter, so the reset also
                        // raises that descriptor's change event; it is null for properties that
                        // were not visible when that presenter was built.
                        PropertyDescriptor inheritedProperty = ((IDesignerComponent)component).DesignerComponentPeer.PropertiesPresenter.GetPropertyDescriptorByType(item);
                        if (inheritedProperty != null)
                        {
                            inheritedProperty.ResetValue(component);
                        }
                    }
                }
            }
        }

        public void ResetAll(object component)
        {
            // Properties listed in ChangeOrderWhenResetAll are reset first and in that order,
            // since some resets depend on others already being done.
            foreach (PropType item in viewModel.ChangeOrderWhenResetAll)
            {
                ResetOtherProperty(item, component);
            }
            foreach (PropType item in viewModel.BaseList.ModelProps)
            {
                // The properties already handled by the first loop are skipped, so each model
                // property is reset at most once.
                if (!viewModel.ChangeOrderWhenResetAll.Contains(item))
                {
                    ResetOtherProperty(item, component);
                }
            }
        }
    }
}
