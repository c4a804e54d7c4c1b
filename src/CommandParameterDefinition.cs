/*
 * Describes a parameter a command accepts and writes it as an nsPV:Parameter element. The
 * parameter carries a default value and a macro tag. The tag comes from a static table keyed by
 * BisMacroDefinition, filled once by the static constructor, and is emitted as an empty child
 * element after the default value. BisMacro maps the stored tag back to its enum key.
 */
using System;
using System.Collections.Generic;
using System.Security;

using OpcServerFramework;

namespace OpcServerFrameworkImpl
{
    internal class CommandParameterDefinition : CommandParameter, ICommandParameterDefinition
    {
        /// <summary>
        /// Shared by all instances and filled only in the static constructor.
        /// </summary>
        private static SortedList<BisMacroDefinition, string> _MacrosStrings;
        private string _BisMacro;
        private string _DefaultValue = string.Empty;

        public CommandParameterDefinition(string name, string displayName, string description,
                                          CommandParameterType parameterType, BisMacroDefinition bisMacro)
                                          : base(name, displayName, description, parameterType)
        {
            // A key missing from the table throws KeyNotFoundException here.
            _BisMacro = _MacrosStrings[bisMacro];
        }

        public CommandParameterDefinition(string name, string displayName, string description,
                                          CommandParameterType parameterType)
                                          : base(name, displayName, description, parameterType)
        {
            // This tag is not in the table, so BisMacro returns null for parameters built this
            // way.
            _BisMacro = "nsMakroNotPV:Value";
        }
        static CommandParameterDefinition()
        {
            _MacrosStrings = new SortedList<BisMacroDefinition, string>();
            _MacrosStrings.Add(BisMacroDefinition.Address,              "nsMakroNotPV:Address");
            _MacrosStrings.Add(BisMacroDefinition.DetectorType,         "nsMakroNotPV:DetectorType");
            _MacrosStrings.Add(BisMacroDefinition.Ki,                   "nsMakroNotPV:Ki");
            _MacrosStrings.Add(BisMacroDefinition.LZ,                   "nsMakroNotPV:LZ");
            _MacrosStrings.Add(BisMacroDefinition.LocationPath,         "nsMakroNotPV:LocationPath");
            _MacrosStrings.Add(BisMacroDefinition.NumState,             "nsMakroNotPV:NumState");
            _MacrosStrings.Add(BisMacroDefinition.PointText,            "nsMakroNotPV:PointText");
            _MacrosStrings.Add(BisMacroDefinition.State,                "nsMakroNotPV:State");
            _MacrosStrings.Add(BisMacroDefinition.AlarmTime,            "nsMakroNotPV:AlarmTime");
            _MacrosStrings.Add(BisMacroDefinition.AlarmDate,            "nsMakroNotPV:AlarmDate");
            _MacrosStrings.Add(BisMacroDefinition.AlarmTimeGMT,         "nsMakroNotPV:AlarmTimeGMT");
            _MacrosStrings.Add(BisMacroDefinition.Location,             "nsMakroNotPV:Location");
            _MacrosStrings.Add(BisMacroDefinition.Device,               "nsMakroNotPV:Device");
            _MacrosStrings.Add(BisMacroDefinition.Zone,                 "nsMakroNotPV:Zone");
            _MacrosStrings.Add(BisMacroDefinition.Point,                "nsMakroNotPV:Point");
            _MacrosStrings.Add(BisMacroDefinition.Sensor,               "nsMakroNotPV:Sensor");
            _MacrosStrings.Add(BisMacroDefinition.IpAddress,            "nsMakroNotPV:ip-address");
            _MacrosStrings.Add(BisMacroDefinition.Operator,             "nsMakroNotPV:Bediener");
            _MacrosStrings.Add(BisMacroDefinition.SelectionDevice,      "SelDevice:SelMelder");
            _MacrosStrings.Add(BisMacroDefinition.SelectionGroup,       "nsMakroNotPV:SelGruppe");
            _MacrosStrings.Add(BisMacroDefinition.SelectionPanel,       "nsMakroNotPV:SelMelder");
            _MacrosStrings.Add(BisMacroDefinition.SelectionSensor,      "nsMakroNotPV:SelSensor");
        }

        /// <summary>
        /// Scans the table for the stored tag string and returns the first matching key. Returns
        /// null when the tag came from the second constructor.
        /// </summary>
        public BisMacroDefinition? BisMacro
        {
            get
            {
                foreach (KeyValuePair<BisMacroDefinition, string> element in _MacrosStrings)
                {
                    if (element.Value == _BisMacro)
                    {
                        return element.Key;
                    }
                }
                return null;
            }
        }

        public string DefaultValue
        {
            get { return _DefaultValue; }
            set { _DefaultValue = value; }
        }

        /// <summary>
        /// Output order: the opening element with escaped Name, DisplayName and Description, any
        /// range attributes, then ValueType. Next come the escaped default value as text, an empty
        /// element named by the macro tag, and the closing tag.
        /// </summary>
        public override void FillXml(ref string xml)
        {
            if (xml == null)
            {
                xml = string.Empty;
            }
            string range = string.Empty;

            // Example: MinRange "0" with an empty MaxRange gives range ' MinRange="0"', placed
            // between Description and ValueType. MaxRange set alone works the same way.
            if (! string.IsNullOrEmpty(MinRange))
            {
                range += string.Format(@" MinRange=""{0}""", MinRange);
            } 
            if (! string.IsNullOrEmpty(MaxRange))
            {
                range += string.Format(@" MaxRange=""{0}""", MaxRange);
            }           
            // ValueType cuts off the first 14 characters, the length of 'parameterType_', so a
            // type named parameterType_X gives X. A type name shorter than that makes Substring
            // throw.
            xml += string.Format(@"<nsPV:Parameter Name=""{0}"" Anzeigename=""{1}"" Description=""{2}""{3} ValueType=""{4}"">" +
                                   "{5}<{6}/>", SecurityElement.Escape(Name), SecurityElement.Escape(DisplayName), SecurityElement.Escape(Description), range, ParameterType.ToString().Substring("parameterType_".Length),
                                  SecurityElement.Escape(_DefaultValue),  _BisMacro);
            xml += "</nsPV:Parameter>";
        }
    }
}
