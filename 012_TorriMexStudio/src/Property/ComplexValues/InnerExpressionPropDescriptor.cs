/*
 * Exposes the expression part of a property as a descriptor of its own, shown under the localized
 * Expression_s name. It inherits reading and writing of the expression number from
 * ExpressionPropDescriptor and never allows a reset.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.ComplexValues
{
    class InnerExpressionPropDescriptor : ExpressionPropDescriptor
    {
        public InnerExpressionPropDescriptor(IPropertyListContainer container, object type) : base(container, type) { }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override bool ShouldSerializeValue(object component)
        {
            // GetPropertyExpression here is the inherited descriptor method, which reads the view
            // model. A value of 0 counts as unchanged, so for example expression 3 is serialized.
            return (int)GetPropertyExpression(propId) != 0;
        }

        public override string DisplayName
        {
            get
            {
                return Properties.Resources.Expression_s;
            }
        }
    }
}
