namespace OpcServerFramework
{
    /// <summary>
    /// The value one event gives one attribute, keyed by the attribute's Id.
    /// </summary>
    public interface IAeAttributeValue
    {
        int Identifier { get; }

        object Value { get; set; }
    }
}
