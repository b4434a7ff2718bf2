// Stand-in for the SmartFox client (Sfs2X): an event with a type and named parameters.
using System.Collections.Generic;

namespace Sfs2X.Core
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent
    {
        public BaseEvent(string type) : this(type, null) { }

        public BaseEvent(string type, IDictionary<string, object> args)
        {
            Type = type;
            Params = args ?? new Dictionary<string, object>();
        }

        public string Type { get; private set; }

        /// <summary>Named parameters, e.g. "room", "user", "cmd", "params", "success", "reason".</summary>
        public IDictionary<string, object> Params { get; private set; }
    }
}
