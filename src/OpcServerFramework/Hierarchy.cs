namespace OpcServerFramework
{
    /// <summary>
    /// Level of a leaf in the plant; events report it as an int.
    /// </summary>
    public enum Hierarchy
    {
        Location,
        Device,
        Zone,
        Point,
        Sensor
    }
}
