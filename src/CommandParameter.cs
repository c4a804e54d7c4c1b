/*
 * Common base for command parameters. It stores a name, display name, description and type given
 * at construction, plus optional min and max range strings that can be set afterwards. Subclasses
 * write themselves as XML by appending to a caller's string through FillXml.
 */
using OpcServerFramework;

namespace OpcServerFrameworkImpl
{
    internal abstract class CommandParameter : ICommandParameter
    {
        private string _Name;
        private string _DisplayName;
        private string _Description;
        private CommandParameterType _ParameterType;
        /// <summary>
        /// Empty means no bound. FillXml writes a range attribute only when the string is
        /// non-empty.
        /// </summary>
        private string _MinRange = string.Empty;
        private string _MaxRange = string.Empty;
        
        public CommandParameter(string name, string displayName, string description, CommandParameterType parameterType)
        {
            _Name = name;
            _DisplayName = displayName;
            _Description = description;
            _ParameterType = parameterType;
        }

        public string Name
        {
            get { return _Name; }
        }

        public string DisplayName
        {
            get { return _DisplayName; }
        }

        public string Description
        {
            get { return _Description; }
        }

        public CommandParameterType ParameterType
        {
            get { return _ParameterType; }
        }

        public string MinRange
        {
            get { return _MinRange; }
            set { _MinRange = value; }
        }

        public string MaxRange
        {
            get { return _MaxRange; }
            set { _MaxRange = value; }
        }

        /// <summary>
        /// Appends to xml rather than replacing it. Both subclasses treat a null xml as empty.
        /// </summary>
        public abstract void FillXml(ref string xml);
    }
}
