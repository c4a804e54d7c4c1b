namespace OpcServerFramework
{
    /// <summary>
    /// A parameter as the host sends it, with its value.
    /// </summary>
    public interface ICommandParameterValue : ICommandParameter
    {
        string Value { get; set; }
    }
}
