namespace OpcServerFramework
{
    /// <summary>
    /// A leaf of the address tree: one detector of a detector type.
    /// </summary>
    public interface ICombiLeaf : ICombiItem
    {
        string Name { get; }

        string QualifiedName { get; }

        Hierarchy Hierarchy { get; }

        IDetectorType DetectorType { get; }

        string Description { get; set; }

        string UrlTargetDevice { get; set; }
    }
}
