/*
 * Holds what definitions and received values share. Ranges are strings, such as 0 and 60 for the
 * tests' Delay, and FillXml takes its XML string by ref.
 */
namespace OpcServerFramework
{
    /// <summary>
    /// What parameter definitions and values share.
    /// </summary>
    public interface ICommandParameter
    {
        string Name { get; }

        string DisplayName { get; }

        string Description { get; }

        CommandParameterType ParameterType { get; }

        string MinRange { get; set; }

        string MaxRange { get; set; }

        void FillXml(ref string xml);
    }
}
