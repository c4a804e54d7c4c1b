namespace OpcServerFramework
{
    /// <summary>
    /// A node of the address tree, holding nodes and leaves.
    /// </summary>
    public interface ICombiNode : ICombiItem
    {
        string Name { get; }

        string QualifiedName { get; }

        ICombiLeaf CreateNewLeaf(IDetectorType detectorType, string name, Hierarchy hierarchy);

        ICombiNode CreateNewNode(string name);

        int NbLeaves { get; }

        int NbNodes { get; }

        ICombiLeaf GetLeaf(int index);

        ICombiNode GetNode(int index);

        ICombiLeaf GetLeaf(string name);

        ICombiNode GetNode(string name);
    }
}
