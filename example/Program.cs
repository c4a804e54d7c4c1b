// Main does the part of the host OPC server, which cannot be had here: it sets the two handlers,
// loads and starts the implementation, lists what it built, and writes each line of standard
// input to the command item.
using System;

using OpcServerFramework;

using OpcServerFrameworkImpl;

namespace Example
{
    public static class Program
    {
        public static int Main()
        {
            // Both handlers are registered before anything runs, so the alarm the sample raises in
            // OnStart and the DA writes its commands produce both reach the console.
            AeEvent.SetEventHandler(PrintEvent);
            OpcServerFrameworkBase.SetEventHandler(PrintDaWrite);

            // A false result ends the program with exit code 1 before any implementation method
            // has run.
            if (!OpcServerFrameworkBase.InitOpcServerFrameworkImplementation())
            {
                return 1;
            }
            IOpcServerFramework framework = OpcServerFrameworkBase.OpcServerFrameworkImplementation;
            // The order matters: the sample's CreateItems looks detector types up by name, and its
            // OnStart and command handling look up the Alarms category, so each step needs the one
            // before it.
            framework.CreateDetectorTypes();
            framework.CreateItems();
            framework.CreateEventSpace();

            // PrepareNamespace returns the item count, and GetItem is then read with indexes 0 to
            // count - 1.
            int count = framework.PrepareNamespace();
            for (int index = 0; index < count; index++)
            {
                // ref arguments must be assigned before the call; GetItem overwrites them.
                bool isNode = false;
                int detectorType = 0;
                Hierarchy hierarchy = Hierarchy.Location;
                string name = string.Empty;
                int level = 0;
                string urlTargetDevice = string.Empty;
                string description = string.Empty;
                framework.GetItem(index, ref isNode, ref detectorType, ref hierarchy, ref name, ref level, ref urlTargetDevice, ref description);
                // Nodes print only their indented name, while leaves add type, hierarchy and
                // description. Each level adds two spaces, so the sample's Det1 at level 1 prints
                // as '  Det1 (detector type 1, Sensor) Smoke detector in the hall'.
                Console.WriteLine(isNode ? "{0}{1}" : "{0}{1} (detector type {2}, {3}) {4}",
                                  new string(' ', 2 * level), name, detectorType, hierarchy, description);
            }

            for (int index = 0; index < framework.NbDetectorTypes; index++)
            {
                IDetectorType detectorType = framework.GetDetectorType(index);
                Console.WriteLine("Detector type {0} '{1}': {2}", detectorType.Identifier, detectorType.Name, detectorType.XmlValue);
            }

            for (int index = 0; index < framework.NbAeCategories; index++)
            {
                IAeCategory category = framework.GetCategory(index);
                Console.WriteLine("Category {0} '{1}'", category.Id, category.Name);
                // Attributes are counted and fetched by the category's Id, not by its position in
                // the category list.
                for (int attributeIndex = 0; attributeIndex < framework.GetnumberAttributes(category.Id); attributeIndex++)
                {
                    IAeAttributeDefinition attribute = framework.GetAttribute(category.Id, attributeIndex);
                    Console.WriteLine("  Attribute {0} '{1}' ({2})", attribute.Id, attribute.Name, attribute.DataType);
                }
            }

            framework.OnStart();
            string line;
            // Each input line must hold one complete command XML. The loop ends at end of input,
            // when ReadLine returns null, and only then do stop and shutdown run.
            while ((line = Console.ReadLine()) != null)
            {
                framework.CmdItem.Write(line);
            }
            framework.OnStop();
            OpcServerFrameworkBase.OnShutdown();
            return 0;
        }

        /// <summary>
        /// Prints one line per event, with the attributes in index order after source, state,
        /// hierarchy and type.
        /// </summary>
        private static void PrintEvent(AeEvent aeEvent)
        {
            Console.Write("Event {0}: {1}, hierarchy {2}, detector type {3}", aeEvent.EventSource, aeEvent.BisState, aeEvent.Hierarchy, aeEvent.DetectorTypeId);
            for (int index = 0; index < aeEvent.NbAttributes; index++)
            {
                IAeAttributeValue value = aeEvent.GetAttribute(index);
                Console.Write(", attribute {0} = {1}", value.Identifier, value.Value);
            }
            Console.WriteLine();
        }

        private static void PrintDaWrite(string itemName, string itemValue)
        {
            Console.WriteLine("DA write {0} = {1}", itemName, itemValue);
        }
    }
}
