/*
 * Strategy supplying a property's System.Type through one parameterless method.
 */
using System;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IGetPropertyType
    {
        Type GetPropertyType();
    }
}
