/*
 * Checks that WriteStringToDaItem hands the item name and value unchanged to the handler set by
 * SetEventHandler; joining them into one string lets a single assert cover both.
 */
using Xunit;

namespace OpcServerFrameworkImpl.Tests
{
    public class DaWriteTests
    {
        [Fact]
        public void WriteReachesTheHostHandler()
        {
            OpcServerFrameworkBase framework = TestHost.Start();
            string written = null;
            OpcServerFrameworkBase.SetEventHandler(delegate(string itemName, string itemValue) { written = itemName + "=" + itemValue; });

            framework.WriteStringToDaItem("Floor1.Det1#Text", "Reset done");

            Assert.Equal("Floor1.Det1#Text=Reset done", written);
        }
    }
}
