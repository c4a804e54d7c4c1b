/*
 * Represents a detector type: an identifier, a name and its commands, keyed by unique name.
 * XmlValue describes all commands as one nsPV:Commands element. It is built on first read from the
 * commands present then, and cached afterwards. ErrorDetectorType instead sets a fixed XML at
 * construction, so it is never rebuilt.
 */
using System;
using System.Collections.Generic;

using OpcServerFramework;

namespace OpcServerFrameworkImpl
{
    /// <summary>
    /// Implementation of the interface IDetectorType
    /// </summary>
    internal class DetectorType : IDetectorType
    {
        private int _Identifier;
        private string _Name;

        /// <summary>
        /// Empty means not yet built. Setting it to empty forces a rebuild on the next read.
        /// </summary>
        private string _XmlValue = string.Empty;

        SortedList<string, ICommand> _Commands = new SortedList<string, ICommand>();

        public DetectorType(int identifier, string name)
        {
            _Identifier = identifier;
            _Name = name;
        }

        #region IDetectorType implementation

        public int Identifier
        {
            get { return _Identifier; }
        }

        public string Name
        {
            get { return _Name; }
        }

        private void UpdateXmlValue()
        {
            // Appends rather than assigns, so the result is a single element only when _XmlValue
            // starts empty, which the getter ensures.
            _XmlValue += @"<nsPV:Commands xmlns:nsPV=""file:///S3K/Proxyverwalter"" xmlns:nsMakroNotPV=""file:///S3K/NichtProxyverwalter"">";
            foreach (ICommand cmd in _Commands.Values)
            {
                // Each command gets _XmlValue by ref, so whatever it writes lands between the
                // opening and closing tags.
                Command command = cmd as Command;
                command.FillXml(ref _XmlValue);
            }
            _XmlValue += @"</nsPV:Commands>";
        }

        public string XmlValue
        {
            get
            {
                // Commands created after the first read are left out until XmlValue is cleared.
                if (string.IsNullOrEmpty(_XmlValue))
                {
                    UpdateXmlValue();
                }
                return _XmlValue;
            }
            set { _XmlValue = value; }
        }

        public ICommand GetCommand(string name)
        {
            if (_Commands.ContainsKey(name))
            {
                return _Commands[name];
            }
            return null;
        }

        public ICommand CreateNewCommand(string name, string displayname, string description)
        {
            if (_Commands.ContainsKey(name))
            {
                throw new ArgumentException(string.Format("Detector type '{0}' | The command '{1}' already exists", Name, name));
            }

            ICommand command = new Command(name, displayname, description);
            _Commands.Add(name, command);
            return command;
        }

        #endregion IDetectorType implementation

        public int NbCommands
        {
            get { return _Commands.Count; }
        }
    }

    internal class ErrorDetectorType : DetectorType
    {
        public ErrorDetectorType(string name)
            : base(5001, name)
        {
            // Setting the XML here makes the getter skip UpdateXmlValue for this type.
            XmlValue = @"<nsPV:Commands PredefinedType=""Error"" xmlns:nsPV=""file:///S3K/Proxyverwalter""/>";
        }
    }
}
