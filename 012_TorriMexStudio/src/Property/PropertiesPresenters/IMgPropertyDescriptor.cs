/*
 * Property-descriptor contract that exposes the wrapped System.ComponentModel.PropertyDescriptor,
 * along with read-only, selection, inheritance and reset queries. It pairs the queries
 * CanSetAsData and CanBreak with the commands SetAsData and BreakProperty.
 */
namespace TorriMex.Studio.Property.PropertiesPresenters
{
    public interface IMgPropertyDescriptor
    {
        bool ForceReadOnly { get; }

        bool IsSelected{get;set;}

        System.ComponentModel.PropertyDescriptor GetInnerPropertyDescriptor();

        bool IsPropertyInheritedFromData();

        bool CanResetPropertyValue();

        bool CanSetAsData();

        bool IsAsDataCommandSupported();

        void SetAsData(object component);

        bool CanBreak();

        void BreakProperty();

        void ResetAll(object component);
    }
}
