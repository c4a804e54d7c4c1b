/*
 * Pairs one attribute identifier, fixed at construction, with a value that can be replaced later.
 * AeEvent.SetAttributeValue uses this on repeated sets instead of creating a new object.
 */
using OpcServerFramework;

namespace OpcServerFrameworkImpl
{
    internal class AeAttributeValue : IAeAttributeValue
    {
        #region Members

        private int _Identifier;
        /// <summary>
        /// May be null. AeCategory.PrepareAeEvent creates these holding null.
        /// </summary>
        private object _Value;

        #endregion Members

        #region Constructor

        public AeAttributeValue(int identifier, object value)
        {
            _Identifier = identifier;
            _Value = value;
        }

        #endregion Constructor

        #region Implementation IAeAttributeValue

        public int Identifier
        {
            get { return _Identifier; }
        }

        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        #endregion Implementation IAeAttributeValue
    }
}
