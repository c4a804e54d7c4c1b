namespace OpcServerFramework
{
    /// <summary>
    /// Macros the host fills into a parameter definition in place of a value.
    /// </summary>
    public enum BisMacroDefinition
    {
        Address,
        DetectorType,
        Ki,
        LZ,
        LocationPath,
        NumState,
        PointText,
        State,
        AlarmTime,
        AlarmDate,
        AlarmTimeGMT,
        Location,
        Device,
        Zone,
        Point,
        Sensor,
        IpAddress,
        Operator,
        SelectionDevice,
        SelectionGroup,
        SelectionPanel,
        SelectionSensor
    }
}
