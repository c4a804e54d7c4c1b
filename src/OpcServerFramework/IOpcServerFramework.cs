/*
 * Program and TestHost call CreateDetectorTypes, CreateItems and CreateEventSpace in that order,
 * since items use detector types. PrepareNamespace then comes before GetItem reads items by index.
 * Program then calls OnStart, passes commands through CmdItem, and ends with OnStop. Attributes
 * are addressed by category Id plus index, while categories and detector types are listed by index
 * alone.
 */
namespace OpcServerFramework
{
    /// <summary>
    /// What the host calls on the implementation it loaded.
    /// </summary>
    public interface IOpcServerFramework
    {
        IOpcServerFrameworkDefinitions GetDefinitions();

        string GetErrorDetectorTypeName();

        void CreateDetectorTypes();

        void CreateItems();

        void CreateEventSpace();

        void OnStart();

        void OnStop();

        ICmdItem CmdItem { get; }

        int PrepareNamespace();

        void GetItem(int index,
                     ref bool isNode, ref int detectorType, ref Hierarchy hierarchy,
                     ref string name, ref int level, ref string urlTargetDevice,
                     ref string description);

        int NbDetectorTypes { get; }

        IDetectorType GetDetectorType(int index);

        int NbAeCategories { get; }

        IAeCategory GetCategory(int index);

        int GetnumberAttributes(int categoryId);

        IAeAttributeDefinition GetAttribute(int categoryId, int attributeIndex);
    }
}
