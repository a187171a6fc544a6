using System;
using System.Collections.Generic;
using System.Reflection;

namespace Torrimex.iBolt.Common.Presentation
{
    /// <summary>
    /// A property as the properties grid presents it (PresentableProperty, PresentablePropertyWrapper).
    /// </summary>
    public interface IPresentableProperty
    {
        FieldWidthHint AdvisedWidthHint { get; }
        string DisplayName { get; }
        bool IsCollection { get; }
        bool IsObject { get; }
        bool IsReference { get; }
        string Name { get; }
        string PresentationGroupIdentifier { get; }
        PropertyInfo PresentedProperty { get; }
        Type PropertyType { get; }
        int SortPriority { get; }
        string SubItemsPrefix { get; }
        Type GetEnumerationType();
        object GetValue(object fromObject, object[] indexes, PresentationContext context);
    }

    /// <summary>
    /// Lists the presentable properties of a type or an item for a presentation group.
    /// </summary>
    public interface IPropertiesListProvider
    {
        IEnumerable<IPresentableProperty> GetPresentableProperties(Type itemType, string presentationGroup);
        IEnumerable<IPresentableProperty> GetPresentableProperties(object item, string presentationGroup);
    }

    /// <summary>
    /// Tells whether an item is presented (PresentationConditionAttribute).
    /// </summary>
    public interface IPresentationFilter
    {
        bool IsIncluded(object item);
    }

    /// <summary>
    /// Receives the events of a presented item (PresentationEventsSinkAttribute).
    /// </summary>
    public interface IPresentationEventsSink
    {
    }

    /// <summary>
    /// Gives the model that is presented in place of an object (PresentationModelProviderAttribute).
    /// </summary>
    public interface IPresentationModelProvider
    {
        object GetPresentationModel(object presentedObject, PresentationContext context);
    }

    /// <summary>
    /// How wide a property's field is drawn.
    /// </summary>
    public enum FieldWidthHint
    {
        FitToContent,
        ExtendToMax
    }
}
