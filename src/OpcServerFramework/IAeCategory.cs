using System;

namespace OpcServerFramework
{
    /// <summary>
    /// An event category with its attributes.
    /// </summary>
    public interface IAeCategory
    {
        int Id { get; }

        string Name { get; }

        IAeAttributeDefinition CreateNewAttribute(string name, Type datatype);

        IAeAttributeDefinition GetAttribute(string name);

        IAeEvent PrepareAeEvent(ICombiLeaf eventSource, BisState state);
    }
}
