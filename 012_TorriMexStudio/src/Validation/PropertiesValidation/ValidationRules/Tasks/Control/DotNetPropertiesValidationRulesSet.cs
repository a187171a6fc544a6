/*
 * Builds validation rules for a .NET control's properties. For each model property the constructor
 * fetches its DotNetProperty from the ancestor list; a Unicode string property whose .NET property
 * is of type char gets TextLengthValidationRule(1), and every property gets an
 * ExpressionAttributeValidationRule for its expression form.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Common;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Control
{
    class DotNetPropertiesValidationRulesSet : ValidationRulesSet
    {
        public DotNetPropertiesValidationRulesSet(IValidatable propListContainer)
            : base(propListContainer, true)
        {
            foreach (int propType in PropertyListContainer.PropertiesViewModel.BaseList.ModelProps)
            {
                DotNetProperty prop = PropertyListContainer.PropertiesViewModel.BaseList.GetPropertyFromAncestor(propType) as DotNetProperty;

                // The char test looks up the property by NameKey through reflection on the view
                // model's control type.
                if (prop.MapDetails.DataType == DataTypes.UnicodeStr &&
                    ((DotNetPropertiesViewModel)PropertyListContainer.PropertiesViewModel).ControlType.GetProperty(prop.MapDetails.NameKey).PropertyType == typeof(char))
                    AddValidationRule(
                        new PropertyValidationId
                        {
                            PropType = (PropType)propType,
                        },
                    new TextLengthValidationRule(1));

                // Marked IsForExpression so it covers the property when set by an expression, with
                // the container as its data element.
                AddValidationRule(
                    new PropertyValidationId
                    {
                        PropType = (PropType)propType,
                        IsForExpression = true
                    },
                    new ExpressionAttributeValidationRule() { DataElement = PropertyListContainer, PropType = (PropType)propType });
            }
        }
    }
}
