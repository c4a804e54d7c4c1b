/*
 * Checks the address tree TestImplementation builds: how PrepareNamespace and GetItem list it,
 * that FindItem resolves a qualified name, and that CreateNewLeaf refuses some names.
 */
using System;

using OpcServerFramework;

using Xunit;

namespace OpcServerFrameworkImpl.Tests
{
    public class AddressTreeTests
    {
        [Fact]
        public void NamespaceListsItemsInQualifiedNameOrder()
        {
            OpcServerFrameworkBase framework = TestHost.Start();

            // The four items are listed depth-first: Floor1, then its leaves Det1 and Errors at
            // level 1, then Panel, a leaf of the root at level 0.
            Assert.Equal(4, framework.PrepareNamespace());
            string[] names = { "Floor1", "Det1", "Errors", "Panel" };
            int[] levels = { 0, 1, 1, 0 };
            for (int index = 0; index < names.Length; index++)
            {
                bool isNode = false;
                int detectorType = 0;
                Hierarchy hierarchy = Hierarchy.Location;
                // Starting from null and -1 proves that GetItem wrote each value the asserts read.
                string name = null;
                int level = -1;
                string urlTargetDevice = null;
                string description = null;
                framework.GetItem(index, ref isNode, ref detectorType, ref hierarchy, ref name, ref level, ref urlTargetDevice, ref description);

                Assert.Equal(names[index], name);
                Assert.Equal(levels[index], level);
                Assert.Equal(index == 0, isNode);
                if (index == 1)
                {
                    Assert.Equal(1, detectorType);
                    Assert.Equal(Hierarchy.Sensor, hierarchy);
                    Assert.Equal("Smoke detector", description);
                    Assert.Equal("http://det1", urlTargetDevice);
                }
                if (index == 2)
                {
                    Assert.Equal(5001, detectorType);
                    Assert.Equal(Hierarchy.Device, hierarchy);
                }
            }

            ICombiLeaf leaf = Assert.IsAssignableFrom<ICombiLeaf>(framework.FindItem("Floor1.Det1"));
            Assert.Equal("Det1", leaf.Name);
            // An unknown qualified name gives null rather than an exception.
            Assert.Null(framework.FindItem("Floor1.Missing"));
        }

        /// <summary>
        /// Det1 already exists under Floor1, and the other names contain '.' or '#', the characters
        /// that join names in Floor1.Det1 and in DA item names such as Floor1.Det1#Text.
        /// </summary>
        [Theory]
        [InlineData("Det1")]
        [InlineData("Det.2")]
        [InlineData("Det#2")]
        public void BadLeafNameThrows(string name)
        {
            ICombiNode floor = TestHost.Start().CombiNode.GetNode("Floor1");

            // The detector type is null. Assert.Throws needs exactly ArgumentException, so a
            // derived ArgumentNullException would fail the test.
            Assert.Throws<ArgumentException>(delegate { floor.CreateNewLeaf(null, name, Hierarchy.Sensor); });
        }
    }
}
