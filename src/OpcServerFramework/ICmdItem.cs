namespace OpcServerFramework
{
    /// <summary>
    /// The item the host writes a command to, as command XML.
    /// </summary>
    public interface ICmdItem
    {
        void Write(string itemValue);
    }
}
