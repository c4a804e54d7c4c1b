namespace OpcServerFramework
{
    /// <summary>
    /// State an event reports for its source.
    /// </summary>
    public enum BisState
    {
        Normal,
        Alarm,
        Fault
    }
}
