// The implementation a user of the library writes: the host finds this subclass in the
// example's own DLL beside the library and drives it.
using OpcServerFramework;

using OpcServerFrameworkImpl;

namespace Example
{
    /// <summary>
    /// Implementing IOpcServerFrameworkDefinitions as well lets GetDefinitions return this.
    /// </summary>
    public class SampleImplementation : OpcServerFrameworkBase, IOpcServerFrameworkDefinitions
    {
        public string ProgId
        {
            get { return "Example.SampleOpcServer"; }
        }

        public override IOpcServerFrameworkDefinitions GetDefinitions()
        {
            return this;
        }

        /// <summary>
        /// CreateItems looks this type up although CreateDetectorTypes never creates it; in the
        /// tests, a leaf of the error type reports identifier 5001.
        /// </summary>
        public override string GetErrorDetectorTypeName()
        {
            return "SampleError";
        }

        public override void CreateDetectorTypes()
        {
            IDetectorType detector = CreateNewDetectorType(1, "SmokeDetector");
            ICommand reset = detector.CreateNewCommand("Reset", "Reset", "Resets the detector");
            reset.CreateNewParameter("Operator", "Operator", "Who resets", CommandParameterType.parameterType_String, BisMacroDefinition.Operator);
            // Delay has no macro, and its range is given as the strings 0 to 60.
            ICommandParameterDefinition delay = reset.CreateNewParameter("Delay", "Delay", "Seconds to wait", CommandParameterType.parameterType_Int);
            delay.MinRange = "0";
            delay.MaxRange = "60";
        }

        public override void CreateItems()
        {
            // CombiNode is the root, so Det1 under Floor1 gets the qualified name Floor1.Det1 that
            // OnStart and commands address.
            ICombiNode floor = CombiNode.CreateNewNode("Floor1");
            ICombiLeaf detector = floor.CreateNewLeaf(GetDetectorType("SmokeDetector"), "Det1", Hierarchy.Sensor);
            detector.Description = "Smoke detector in the hall";
            ICombiLeaf errors = floor.CreateNewLeaf(GetDetectorType(GetErrorDetectorTypeName()), "Errors", Hierarchy.Device);
            errors.Description = "Faults of the sample server";
        }

        public override void CreateEventSpace()
        {
            IAeCategory alarms = CreateNewCategory("Alarms");
            alarms.CreateNewAttribute("Message", typeof(string));
        }

        public override void OnStart()
        {
            // Raises an Alarm for Det1 as soon as the host starts the implementation. FindItem's
            // result is cast because RaiseEvent needs a leaf.
            RaiseEvent((ICombiLeaf)FindItem("Floor1.Det1"), BisState.Alarm, "Smoke");
        }

        public override void OnStop()
        {
        }

        public override void OnCommandReceived(ICombiItem address, ICommand command)
        {
            ICombiLeaf leaf = (ICombiLeaf)address;
            // Answers on the DA item named by the leaf's qualified name plus #Command. A Reset
            // carrying Operator op1 and Delay 5 writes 'Reset Operator=op1 Delay=5' to
            // Floor1.Det1#Command, and a Normal event 'Reset done' follows.
            WriteStringToDaItem(leaf.QualifiedName + "#Command",
                                string.Format("{0} Operator={1} Delay={2}", command.Name,
                                              ParameterValue(command, "Operator"), ParameterValue(command, "Delay")));
            RaiseEvent(leaf, BisState.Normal, command.Name + " done");
        }

        /// <summary>
        /// Turns a null parameter value into an empty string for the formatted answer.
        /// </summary>
        private static string ParameterValue(ICommand command, string name)
        {
            ICommandParameterValue value = command.GetParameterValue(name);
            return value == null ? string.Empty : value.Value;
        }

        /// <summary>
        /// Looks up the category and its Message attribute by name on each call, so
        /// CreateEventSpace must have run first. The event goes to the host only when Fire is
        /// called.
        /// </summary>
        private void RaiseEvent(ICombiLeaf leaf, BisState state, string message)
        {
            IAeCategory alarms = GetCategory("Alarms");
            IAeEvent aeEvent = alarms.PrepareAeEvent(leaf, state);
            aeEvent.SetAttributeValue(alarms.GetAttribute("Message"), message);
            aeEvent.Fire();
        }
    }
}
