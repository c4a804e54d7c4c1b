using System;

namespace OpcServerFramework
{
    /// <summary>
    /// An attribute of an event category.
    /// </summary>
    public interface IAeAttributeDefinition
    {
        int Id { get; }

        string Name { get; }

        Type DataType { get; }
    }
}
