/*
 * Defines an event category made of a numeric id, a name and an ordered set of attribute
 * definitions. Attributes get ids from a counter kept by each category. PrepareAeEvent turns the
 * definitions into an AeEvent with one value object per attribute. Attributes created after an
 * event is prepared are not part of that event.
 */
using System;
using System.Collections.Generic;

using OpcServerFramework;

namespace OpcServerFrameworkImpl
{
    /// <summary>
    /// Implementation of IAeCategory
    /// </summary>
    internal class AeCategory : IAeCategory
    {
        #region Members

        private string _Name;
        private int _Id;
        /// <summary>
        /// Next attribute id. Each category counts on its own, so two categories can both hold an
        /// attribute 5002.
        /// </summary>
        private int _CurrentAttributeId = 5002;
        private SortedList<int, IAeAttributeDefinition> _AeAttributes = new SortedList<int, IAeAttributeDefinition>();
 
        #endregion Members

        public AeCategory(int id, string name)
        {
            _Id = id;
            _Name = name;
        }

        #region IAeCategory

        public string Name
        {
            get { return _Name; }
        }

        public SortedList<int, IAeAttributeDefinition> AeAttributes
        {
            get { return _AeAttributes; }
        }

        public IAeAttributeDefinition CreateNewAttribute(string name, Type datatype)
        {
            
            IAeAttributeDefinition ae = new AeAttribute(_CurrentAttributeId++, name, datatype);
            _AeAttributes.Add(ae.Id, ae);

            return ae;

        }

        /// <summary>
        /// Searches linearly in id order. With duplicate names the lowest id wins, and an unknown
        /// name gives null.
        /// </summary>
        public IAeAttributeDefinition GetAttribute(string name)
        {
            IAeAttributeDefinition retval = null;
            foreach (IAeAttributeDefinition attribute in _AeAttributes.Values)
            {
                if (attribute.Name == name)
                {
                    retval = attribute;
                    break;
                }
            }
            return retval;
        }

        public int Id
        {
            get { return _Id; }
        }

        /// <summary>
        /// index is a position in id order, not an id: with ids 5002 and 5003, index 1 returns the
        /// attribute 5003.
        /// </summary>
        public IAeAttributeDefinition GetAttribute(int index)
        {
            int attributeId = _AeAttributes.Keys[index];
            return _AeAttributes[attributeId];
        }

        public int NbAttributes
        {
            get { return _AeAttributes.Count; }
        }

        public IAeEvent PrepareAeEvent(ICombiLeaf eventSource, BisState state)
        {
            IAeEvent aeEvent = new AeEvent(this, eventSource, state);
            foreach (IAeAttributeDefinition aeAttribute in _AeAttributes.Values)
            {
                // Replaces the null slot left by the AeEvent constructor with an AeAttributeValue
                // holding null, so every attribute of the event has a value object.
                aeEvent.SetAttributeValue(aeAttribute, null);
            }
            return aeEvent;
        }

        #endregion IAeCategory
    }
}
