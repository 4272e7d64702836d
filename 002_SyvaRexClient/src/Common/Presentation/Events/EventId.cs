using SyvaRex.Server.Common.Core.Collections;

namespace SyvaRex.Client.Common.Presentation.Events
{
    /// <summary>
    /// Class to register manage for events.
    /// </summary>
    public class EventId
    {
        /// <summary>
        /// One shared cache of ids to instances, so GetInstance returns the same object for the
        /// same id.
        /// </summary>
        private static readonly HashMap _Map = new HashMap();

        private readonly string _Id;

        /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="id"></param>
        public EventId(string id)
        {
            _Id = id;
        }

        /// <summary>
        /// Aux static method to complete chaining the constructor
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static EventId GetInstance(string id)
        {
            // An id not yet cached yields null, which triggers creating and storing a new
            // instance.
            var eventId = (EventId) _Map[id];

            if(eventId == null)
            {
                eventId = new EventId(id);

                _Map.Put(id, eventId);
            }

            return eventId;
        }

        /// <summary>
        /// Two instances are equal when their id strings match, so instances built directly with
        /// the constructor still compare equal to cached ones.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(obj is EventId)
            {
                var eventId = (EventId) obj;

                return _Id.Equals(eventId._Id);
            }

            return false;
        }

        /// <summary>
        /// Hash follows the id string to stay consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return _Id.GetHashCode();
        }
    }
}
