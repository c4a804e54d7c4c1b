/*
 * Holds a concrete value for a command parameter and writes it in the same nsPV:Parameter layout
 * as the definition. The value is written as element text, with no macro child element.
 */
using System;
using System.Security;

using OpcServerFramework;

namespace OpcServerFrameworkImpl
{
    internal class CommandParameterValue : CommandParameter, ICommandParameterValue
    {
        /// <summary>
        /// Written through SecurityElement.Escape, which returns null for null, so a null value
        /// leaves the element empty.
        /// </summary>
        private string _Value;

        public CommandParameterValue(string name, string displayName, string description, CommandParameterType parameterType, string value)
            : base(name, displayName, description, parameterType)
        {
            _Value = value;
        }

        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        public override void FillXml(ref string xml)
        {
            if (xml == null)
            {
                xml = string.Empty;
            }
            string range = string.Empty;

            // Same rule as in the definition: a bound is emitted only when its string is
            // non-empty. For example, MaxRange "10" alone gives ' MaxRange="10"'.
            if (!string.IsNullOrEmpty(MinRange))
            {
                range += string.Format(@" MinRange=""{0}""", MinRange);
            }
            if (!string.IsNullOrEmpty(MaxRange))
            {
                range += string.Format(@" MaxRange=""{0}""", MaxRange);
            }
            // The value is written as XML-escaped element text. ValueType drops the
            // "parameterType_" prefix as in the definition.
            xml += string.Format(@"<nsPV:Parameter Name=""{0}"" Anzeigename=""{1}"" Description=""{2}""{3} ValueType=""{4}"">" +
                                  "{5}", SecurityElement.Escape(Name), SecurityElement.Escape(DisplayName), SecurityElement.Escape(Description), range, ParameterType.ToString().Substring("parameterType_".Length),
                                 SecurityElement.Escape(_Value));
            xml += "</nsPV:Parameter>";
        }
    }
}
