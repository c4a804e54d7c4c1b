/*
 * Checks the host's view of the event space, with categories and their attributes read by Id and
 * index. Also checks that an event prepared for a leaf reaches the static AeEvent handler when it
 * is fired.
 */
using OpcServerFramework;

using Xunit;

namespace OpcServerFrameworkImpl.Tests
{
    public class EventTests
    {
        [Fact]
        public void HostListsCategoriesAndAttributes()
        {
            IOpcServerFramework framework = TestHost.Start();

            Assert.Equal(1, framework.NbAeCategories);
            IAeCategory category = framework.GetCategory(0);
            Assert.Equal("Alarms", category.Name);
            // Attributes keep their creation order: Message at index 0, Count at 1.
            Assert.Equal(2, framework.GetnumberAttributes(category.Id));
            Assert.Equal("Message", framework.GetAttribute(category.Id, 0).Name);
            IAeAttributeDefinition count = framework.GetAttribute(category.Id, 1);
            Assert.Equal("Count", count.Name);
            Assert.Equal(typeof(int), count.DataType);
        }

        [Fact]
        public void FiredEventReachesTheHandler()
        {
            OpcServerFrameworkBase framework = TestHost.Start();
            framework.PrepareNamespace();
            AeEvent received = null;
            AeEvent.SetEventHandler(delegate(AeEvent aeEvent) { received = aeEvent; });

            IAeCategory category = framework.GetCategory("Alarms");
            IAeEvent fired = category.PrepareAeEvent((ICombiLeaf)framework.FindItem("Floor1.Det1"), BisState.Alarm);
            fired.SetAttributeValue(category.GetAttribute("Count"), 3);
            fired.Fire();

            // The handler receives the same object that Fire was called on.
            Assert.Same(fired, received);
            Assert.Equal("Floor1.Det1", received.EventSource);
            Assert.Equal(BisState.Alarm, received.BisState);
            // Hierarchy and detector type come from the leaf: Sensor as its int value, and 1 for
            // the Detector type.
            Assert.Equal((int)Hierarchy.Sensor, received.Hierarchy);
            Assert.Equal(1, received.DetectorTypeId);
            Assert.Equal(2, received.NbAttributes);
            // Message was never set yet is still counted: the event holds one value per category
            // attribute, null until set, and keyed by the attribute's Id.
            Assert.Null(received.GetAttribute(0).Value);
            Assert.Equal(3, received.GetAttribute(1).Value);
            Assert.Equal(category.GetAttribute("Count").Id, received.GetAttribute(1).Identifier);
        }
    }
}
