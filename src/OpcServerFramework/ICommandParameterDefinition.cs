namespace OpcServerFramework
{
    /// <summary>
    /// A parameter as a command defines it: a macro or a default value.
    /// </summary>
    public interface ICommandParameterDefinition : ICommandParameter
    {
        BisMacroDefinition? BisMacro { get; }

        string DefaultValue { get; set; }
    }
}
