/*
 * Designer data with a property list and child components, forming a tree; it raises events to
 * refresh properties and to ask for client-area offsets.
 */
namespace TorriMex.Studio.Forms
{
    using System.Collections.Generic;
    using DataElement;
	using TorriMex.Studio.Property.PropertiesPresenters;

	public interface IDesignerComponentData : IPropertyListContainer,ISelectableObject,IPropertiesFilter
	{
		ICollection<IDesignerComponentData> Children { get; }
        event RefreshEventHandler RefreshProperties;
        event GetClientAreaOffsetInPixels GetClientAreaOffset;
	}
}
