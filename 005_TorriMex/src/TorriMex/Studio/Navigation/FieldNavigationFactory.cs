/*
 * Small factories turn settings filled in beforehand into a single navigation step through Create,
 * with one factory for each way of identifying a field. Callers set the properties first and call
 * Create afterwards. The property-id factories share PropertyType and IsForExpression through
 * their common base. The grid variant also needs Package set before Create.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.DataValidation;
using TorriMex.Studio.Validation.PropertiesValidation;

namespace TorriMex.Studio.Navigation
{
    interface IFieldNavigationFactory
    {
        INavigation Create();
    }

    class FieldNavigationByColumnNumberFactory : IFieldNavigationFactory
    {
        public int ColumnNumber { get; set; }

        public INavigation Create()
        {
            // Column numbers of zero or below yield null rather than a step, and
            // GetNavigationToLineAndField leaves such a null result out of its path.
            if (ColumnNumber > 0)
            {
                return new NavigateToField(ColumnNumber);
            }
            return null;
        }
    }

    class FieldNavigationByDataValidationIdFactory : IFieldNavigationFactory
    {
        public string ValidationId { get; set; }

        public INavigation Create()
        {
            return new NavigateToField(new DataValidationId(ValidationId));
        }
    }

    abstract class PropertyValidationIdBasedNavigationFactory : IFieldNavigationFactory
    {
        public abstract INavigation Create() ;

        public PropType PropertyType { get; set; }
        public bool IsForExpression { get; set; }
    }

    class FieldNavigationByPropertyValidationIdFactory : PropertyValidationIdBasedNavigationFactory
    {
        public override INavigation Create()
        {
            return new NavigateToField(new PropertyValidationId
                                        {
                                            PropType = PropertyType,
                                            IsForExpression = IsForExpression
                                        });
        }
    }

    /// <summary>
    /// Inherits the property settings but replaces the field step with a step that selects the
    /// property in the property grid of Package.
    /// </summary>
    class PropertyGridNavigationFactory : FieldNavigationByPropertyValidationIdFactory
    {
        public StudioPackageBase Package { get; set; }

        public override INavigation Create()
        {
            return new NavigateToPropertyInGrid(Package, new PropertyValidationId
            {
                PropType = PropertyType,
                IsForExpression = IsForExpression
            });
        }
    }

    class ControlNavigationByIsnFactory : IFieldNavigationFactory
    {
        public int ControlIsn { get; set; }

        public INavigation Create()
        {
            // The predicate reads ControlIsn each time it runs, not when Create is called, so
            // later changes to the property still affect the step.
            return new NavigateToControl(controlData => controlData.Isn == ControlIsn);
        }
    }
}
