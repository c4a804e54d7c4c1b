/*
 * Holds one event-category attribute definition: the Id, name and data type given to the
 * constructor, which stay read-only afterwards behind IAeAttributeDefinition. Events key their
 * attribute values by this Id, and the host reads the data type, as EventTests checks for Count
 * being int.
 */
using System;

using OpcServerFramework;

namespace OpcServerFrameworkImpl
{
    /// <summary>
    /// Definition of one attribute of an event category.
    /// </summary>
    internal class AeAttribute : IAeAttributeDefinition
    {
        #region Members

        private int _Id;
        private string _Name;
        private Type _DataType;

        #endregion Members

        #region Constructor

        public AeAttribute(int id, string name, Type datatype)
        {
            _Id = id;
            _Name = name;
            _DataType = datatype;
        }

        #endregion Constructor

        #region Implementation IAeAttributeDefinition

        public int Id
        {
            get { return _Id; }
        }

        public string Name
        {
            get { return _Name; }
        }

        public Type DataType
        {
            get { return _DataType; }
        }

        #endregion Implementation IAeAttributeDefinition
    }
}
