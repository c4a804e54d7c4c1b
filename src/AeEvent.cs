/*
 * Represents one alarm-and-event occurrence: a category, a source leaf, a state and one value slot
 * per category attribute, keyed by attribute id. Events are sent through a single static handler
 * set with SetEventHandler and shared by all instances. Fire does nothing until a handler is set.
 */
using System.Collections.Generic;

using OpcServerFramework;

using Bis;

namespace OpcServerFrameworkImpl
{
    /// <summary>
    /// Implementation of interface IAeEvent
    /// </summary>
    public class AeEvent : IAeEvent
    {
        public delegate void FireEventHandler(AeEvent aeEvent);
        
        /// <summary>
        /// Static, so setting it again replaces the handler for every event.
        /// </summary>
        private static FireEventHandler _FireEventHandler;

        #region Members

        private BisState _State;
        private IAeCategory _IAeCategory;
        private CombiLeaf _EventSource;

        #endregion Members

        public static void SetEventHandler(FireEventHandler handler)
        {
            _FireEventHandler = handler;
        }


        /// <summary>
        /// Counts all slots, including ones still null.
        /// </summary>
        public int NbAttributes
        {
            get { return _AttributeValues.Values.Count; }
        }

        /// <summary>
        /// index is a position in attribute id order. The result is null for a slot that was never
        /// set.
        /// </summary>
        public IAeAttributeValue GetAttribute(int index)
        {
            return _AttributeValues[_AttributeValues.Keys[index]];
        }

        #region IAeEvent

        public BisState BisState
        {
            get { return _State; }
        }

        public int Hierarchy
        {
            get { return (int)_EventSource.Hierarchy; }
        }

        public int DetectorTypeId
        {
            get { return _EventSource.DetectorType.Identifier; }
        }

        public IAeCategory AeCategory
        {
            get { return _IAeCategory; }
        }

        SortedList<int, IAeAttributeValue> _AttributeValues = new SortedList<int, IAeAttributeValue>();

        #endregion IAeEvent

        public AeEvent(IAeCategory category, ICombiLeaf eventSource, BisState state)
        {
            // The source must be a CombiLeaf and the category an AeCategory. Otherwise the casts
            // give null, and later reads of the source or the loop below throw
            // NullReferenceException.
            _EventSource = eventSource as CombiLeaf;
            _State = state;
            _IAeCategory = category;

            AeCategory aeCategory = category as AeCategory;
            foreach (IAeAttributeDefinition aeAttribute in aeCategory.AeAttributes.Values)
            {
                _AttributeValues.Add(aeAttribute.Id, null);
            }
        }

        /// <summary>
        /// Gets the source of the Event, the name is used as event source
        /// </summary>
        public string EventSource
        {
            get { return _EventSource.QualifiedName; }
        }

        public void SetAttributeValue(IAeAttributeDefinition aeAttributeDefinition, object value)
        {
            // An id the category did not define throws KeyNotFoundException here. The first set
            // creates the value object, and later sets only change its Value.
            if(_AttributeValues[aeAttributeDefinition.Id] == null)
            {
                _AttributeValues[aeAttributeDefinition.Id] = new AeAttributeValue(aeAttributeDefinition.Id, value);
            }
            else
            {
                _AttributeValues[aeAttributeDefinition.Id].Value = value;
            }
        }

        public void Fire()
        {
            if(_FireEventHandler != null)
            {
                _FireEventHandler(this);
            }
        }
    }
}
