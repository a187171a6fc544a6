/*
 * Plain holder pairing a property list container with a property type and a flag for whether the
 * expression form of that property is meant.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Validation.PropertiesValidation;

namespace TorriMex.Studio.Validation.PropertiesValidation
{
	class PropertiesErrorLocation
	{
		public IPropertyListContainer propListContainer;
		public PropType propType;
		public bool forExpression;
	}
}
