/*
 * Binds one property type on a container's properties view model, reading or writing either its
 * value or its expression as chosen by isForExpression. When the container has no view model,
 * SetValue drops the value and GetValue returns null.
 */
using TorriMex.Studio.Property;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Bindings {
	internal class PropertyListBinding : BindingBase {
		private PropType propType;
		private IPropertyListContainer container;
		private bool isForExpression;

		public PropertyListBinding(IPropertyListContainer container, PropType propType, bool isForExpression) {
			this.propType = propType;
			this.container = container;
			this.isForExpression = isForExpression;
		}

		public override void SetValue(object newValue) {
			// The view model is fetched from the container on every call, so the binding follows a
			// view model that is replaced or absent.
			if (container.PropertiesViewModel != null) {
				container.PropertiesViewModel.SetPropertyValueOrExpression(propType, newValue, isForExpression);
			}
		}

		public override object GetValue() {
			if (container.PropertiesViewModel != null) {
				return container.PropertiesViewModel.GetPropertyValueOrExpression(propType, isForExpression);
			} else {
				return null;
			}
		}
	}
}
