using System.Xml.Linq;

using Bis.Core;

using OpcServerFramework;

namespace OpcServerFrameworkImpl
{
    /// <summary>
    /// The item the host writes a command to. The command XML names the leaf by its qualified
    /// name in Address and the command by Name; each Parameter element carries a value.
    /// </summary>
    internal class CmdItem : ICmdItem
    {
        private const string _CommandNamespace = "file:///S3K/Proxyverwalter";

        private OpcServerFrameworkBase _Framework;

        public CmdItem(OpcServerFrameworkBase framework)
        {
            _Framework = framework;
        }

        #region ICmdItem implementation

        /// <summary>
        /// Builds the command from its definition in the leaf's detector type and hands it to
        /// OnCommandReceived. An unknown address, command or parameter is logged and the command
        /// dropped.
        /// </summary>
        public void Write(string itemValue)
        {
            XNamespace ns = _CommandNamespace;
            XElement element = XElement.Parse(itemValue);
            string address = (string)element.Attribute("Address");
            string name = (string)element.Attribute("Name");

            ICombiLeaf leaf = _Framework.FindItem(address) as ICombiLeaf;
            if (leaf == null)
            {
                BisLogger.Instance.WriteError("Command '{0}': unknown address '{1}' !", name, address);
                return;
            }
            ICommand definition = leaf.DetectorType.GetCommand(name);
            if (definition == null)
            {
                BisLogger.Instance.WriteError("Address '{0}': unknown command '{1}' !", address, name);
                return;
            }

            ICommand command = new Command(definition.Name, definition.DisplayName, definition.Description);
            foreach (XElement parameter in element.Descendants(ns + "Parameter"))
            {
                string parameterName = (string)parameter.Attribute("Name");
                ICommandParameterDefinition parameterDefinition = definition.GetParameterDefinition(parameterName);
                if (parameterDefinition == null)
                {
                    BisLogger.Instance.WriteError("Address '{0}', command '{1}': unknown parameter '{2}' !", address, name, parameterName);
                    return;
                }
                command.AddParameter(parameterDefinition.Name, parameterDefinition.DisplayName, parameterDefinition.Description,
                                     parameterDefinition.ParameterType, parameter.Value);
            }
            _Framework.OnCommandReceived(leaf, command);
        }

        #endregion ICmdItem implementation
    }
}
