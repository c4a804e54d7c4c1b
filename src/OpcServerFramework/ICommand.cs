/*
 * Serves both sides of a command. The implementation builds definitions with CreateNewParameter,
 * and CmdItem reads them with GetParameterDefinition. A received command is a new object carrying
 * the definition's names, filled by AddParameter and read with GetParameterValue. NbParameters
 * counts what was added: 2 for a Reset carrying Address and Delay.
 */
namespace OpcServerFramework
{
    /// <summary>
    /// A command of a detector type: its definition, or one the host sent with values.
    /// </summary>
    public interface ICommand
    {
        string Name { get; }

        string DisplayName { get; }

        string Description { get; }

        bool IsClientCommand { get; set; }

        ICommandParameterDefinition CreateNewParameter(string name, string displayName, string description,
                                                       CommandParameterType parameterType, BisMacroDefinition bisMacro);

        ICommandParameterDefinition CreateNewParameter(string name, string displayName, string description,
                                                       CommandParameterType parameterType);

        ICommandParameterDefinition GetParameterDefinition(string name);

        ICommandParameter AddParameter(string name, string displayName, string description, CommandParameterType parameterType, string value);

        ICommandParameterValue GetParameterValue(string name);

        int NbParameters { get; }
    }
}
