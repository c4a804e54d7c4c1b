using OpcServerFramework;

using Xunit;

// The handlers and the found implementation are static, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OpcServerFrameworkImpl.Tests
{
    /// <summary>
    /// The host's start, as the tests need it.
    /// </summary>
    internal static class TestHost
    {
        /// <summary>
        /// Finds the implementation and has it build its detector types, items and event space.
        /// </summary>
        public static OpcServerFrameworkBase Start()
        {
            Assert.True(OpcServerFrameworkBase.InitOpcServerFrameworkImplementation());
            IOpcServerFramework framework = OpcServerFrameworkBase.OpcServerFrameworkImplementation;
            framework.CreateDetectorTypes();
            framework.CreateItems();
            framework.CreateEventSpace();
            return (OpcServerFrameworkBase)framework;
        }
    }
}
