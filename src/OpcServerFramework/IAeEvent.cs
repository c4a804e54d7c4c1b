namespace OpcServerFramework
{
    /// <summary>
    /// An event of a category for one leaf, handed to the host by Fire.
    /// </summary>
    public interface IAeEvent
    {
        BisState BisState { get; }

        int Hierarchy { get; }

        int DetectorTypeId { get; }

        IAeCategory AeCategory { get; }

        void SetAttributeValue(IAeAttributeDefinition aeAttributeDefinition, object value);

        void Fire();
    }
}
