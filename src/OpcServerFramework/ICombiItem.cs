namespace OpcServerFramework
{
    /// <summary>
    /// A node or leaf of the address tree. Tag is free for the implementation's own use.
    /// </summary>
    public interface ICombiItem
    {
        object Tag { get; set; }
    }
}
