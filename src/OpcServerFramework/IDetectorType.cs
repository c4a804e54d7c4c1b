namespace OpcServerFramework
{
    /// <summary>
    /// A kind of detector and the commands it takes, described to the host as XML.
    /// </summary>
    public interface IDetectorType
    {
        int Identifier { get; }

        string Name { get; }

        string XmlValue { get; }

        ICommand GetCommand(string name);

        ICommand CreateNewCommand(string name, string displayname, string description);
    }
}
