namespace OpcServerFramework
{
    /// <summary>
    /// Data every implementation gives the host.
    /// </summary>
    public interface IOpcServerFrameworkDefinitions
    {
        string ProgId { get; }
    }
}
