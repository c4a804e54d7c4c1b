namespace OpcServerFramework
{
    /// <summary>
    /// Value type of a command parameter. The XML writes the name without its "parameterType_" prefix.
    /// </summary>
    public enum CommandParameterType
    {
        parameterType_Int,
        parameterType_String,
        parameterType_Bool
    }
}
