namespace OpcServerFrameworkImpl.Tests
{
    /// <summary>
    /// A plug-in's own abstract layer between the framework base and its implementation. The scan
    /// meets it ahead of TestImplementation and must pass over it.
    /// </summary>
    public abstract class AbstractTestImplementation : OpcServerFrameworkBase
    {
    }
}
