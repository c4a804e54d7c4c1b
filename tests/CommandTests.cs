/*
 * Writes command XML through CmdItem and reads what OnCommandReceived received from the leaf's
 * Tag; a Tag that is still null means the command never arrived.
 */
using OpcServerFramework;

using Xunit;

namespace OpcServerFrameworkImpl.Tests
{
    public class CommandTests
    {
        /// <summary>
        /// {0} is the address, {1} the command name and {2} the name of a second parameter with
        /// value 5. Every command also sends Address, and all elements sit in the namespace CmdItem
        /// reads Parameter elements from.
        /// </summary>
        private const string _Command = @"<nsPV:Command xmlns:nsPV=""file:///S3K/Proxyverwalter"" Address=""{0}"" Name=""{1}"">"
                                        + @"<nsPV:Parameters><nsPV:Parameter Name=""Address"">Floor1.Det1</nsPV:Parameter>"
                                        + @"<nsPV:Parameter Name=""{2}"">5</nsPV:Parameter></nsPV:Parameters></nsPV:Command>";

        [Fact]
        public void CommandItemHandsTheCommandToTheImplementation()
        {
            OpcServerFrameworkBase framework = TestHost.Start();
            framework.PrepareNamespace();

            framework.CmdItem.Write(string.Format(_Command, "Floor1.Det1", "Reset", "Delay"));

            ICommand command = Assert.IsAssignableFrom<ICommand>(framework.FindItem("Floor1.Det1").Tag);
            Assert.Equal("Reset", command.Name);
            // The display name, and below it the parameter type, come from the definition, since
            // the XML carries only names and values.
            Assert.Equal("Reset detector", command.DisplayName);
            Assert.Equal(2, command.NbParameters);
            Assert.Equal("Floor1.Det1", command.GetParameterValue("Address").Value);
            ICommandParameterValue delay = command.GetParameterValue("Delay");
            Assert.Equal("5", delay.Value);
            Assert.Equal(CommandParameterType.parameterType_Int, delay.ParameterType);
        }

        [Fact]
        public void ReceivedValueWithMarkupCharactersStaysText()
        {
            OpcServerFrameworkBase framework = TestHost.Start();
            framework.PrepareNamespace();

            // The escapes decode to the text '5 & <6', and the command's XML output escapes it
            // again rather than writing it as markup.
            framework.CmdItem.Write(string.Format(_Command, "Floor1.Det1", "Reset", "Delay").Replace(">5<", ">5 &amp; &lt;6<"));

            ICommand command = (ICommand)framework.FindItem("Floor1.Det1").Tag;
            Assert.Contains(@"ValueType=""Int"">5 &amp; &lt;6</nsPV:Parameter>", command.ToString());
        }

        /// <summary>
        /// Each case breaks one lookup: leaf Det9, command Clean, parameter Speed. In the last case
        /// Address is valid, yet the whole command is still dropped.
        /// </summary>
        [Theory]
        [InlineData("Floor1.Det9", "Reset", "Delay")]
        [InlineData("Floor1.Det1", "Clean", "Delay")]
        [InlineData("Floor1.Det1", "Reset", "Speed")]
        public void UnknownAddressCommandOrParameterDoesNotReachTheImplementation(string address, string name, string parameterName)
        {
            OpcServerFrameworkBase framework = TestHost.Start();
            framework.PrepareNamespace();

            framework.CmdItem.Write(string.Format(_Command, address, name, parameterName));

            Assert.Null(framework.FindItem("Floor1.Det1").Tag);
        }
    }
}
