/*
 * Builds the fixture every test starts from: one detector type with a Reset command, a tree of one
 * node and three leaves, and one category with two attributes. TestHost calls the three Create
 * methods in that order, and the command tests depend on the names given here.
 */
using OpcServerFramework;

namespace OpcServerFrameworkImpl.Tests
{
    /// <summary>
    /// The implementation a user of the library writes, found by the scan in the test output folder.
    /// It keeps each command it receives in the leaf's Tag.
    /// </summary>
    public class TestImplementation : AbstractTestImplementation, IOpcServerFrameworkDefinitions
    {
        public string ProgId
        {
            get { return "Test.OpcServer"; }
        }

        public override IOpcServerFrameworkDefinitions GetDefinitions()
        {
            return this;
        }

        public override string GetErrorDetectorTypeName()
        {
            return "Error";
        }

        public override void CreateDetectorTypes()
        {
            IDetectorType detector = CreateNewDetectorType(1, "Detector");
            ICommand reset = detector.CreateNewCommand("Reset", "Reset detector", "Resets the detector");
            reset.IsClientCommand = true;
            // Address takes a macro, yet CommandTests still send it as an explicit Parameter,
            // where it becomes one of the two received parameters.
            reset.CreateNewParameter("Address", "Address", "Detector address", CommandParameterType.parameterType_String, BisMacroDefinition.Address);
            ICommandParameterDefinition delay = reset.CreateNewParameter("Delay", "Delay", "Seconds to wait", CommandParameterType.parameterType_Int);
            delay.MinRange = "0";
            delay.MaxRange = "60";
        }

        public override void CreateItems()
        {
            // Floor1 hangs off the root CombiNode, so its leaves get level 1 and names like
            // Floor1.Det1. Panel sits on the root itself at level 0 and is listed after Floor1's
            // leaves.
            ICombiNode floor = CombiNode.CreateNewNode("Floor1");
            ICombiLeaf detector = floor.CreateNewLeaf(GetDetectorType("Detector"), "Det1", Hierarchy.Sensor);
            detector.Description = "Smoke detector";
            detector.UrlTargetDevice = "http://det1";
            // The error type is looked up by name without being created here; AddressTreeTests
            // finds identifier 5001 on this leaf.
            floor.CreateNewLeaf(GetDetectorType(GetErrorDetectorTypeName()), "Errors", Hierarchy.Device);
            // Panel reuses the Detector type, so one type backs two leaves.
            CombiNode.CreateNewLeaf(GetDetectorType("Detector"), "Panel", Hierarchy.Location);
        }

        public override void CreateEventSpace()
        {
            IAeCategory alarms = CreateNewCategory("Alarms");
            alarms.CreateNewAttribute("Message", typeof(string));
            alarms.CreateNewAttribute("Count", typeof(int));
        }

        public override void OnStart()
        {
        }

        public override void OnStop()
        {
        }

        public override void OnCommandReceived(ICombiItem address, ICommand command)
        {
            // A later command on the same item replaces the earlier one in Tag.
            address.Tag = command;
        }
    }
}
