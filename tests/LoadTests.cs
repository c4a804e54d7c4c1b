using Xunit;

namespace OpcServerFrameworkImpl.Tests
{
    public class LoadTests
    {
        [Fact]
        public void ScanFindsTheImplementationBesideTheLibrary()
        {
            Assert.True(OpcServerFrameworkBase.InitOpcServerFrameworkImplementation());
            // The scan loads the test DLL a second time, so the types compare by name.
            Assert.Equal(typeof(TestImplementation).FullName, OpcServerFrameworkBase.OpcServerFrameworkImplementation.GetType().FullName);
        }
    }
}
