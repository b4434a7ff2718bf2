// Stand-in for the SmartFox client (Sfs2X): an ordered, typed list.
using System.Collections;
using System.Collections.Generic;

namespace Sfs2X.Entities.Data
{
    public class SFSArray : ISFSArray
    {
        private readonly List<object> items = new List<object>();

        public void AddSFSObject(ISFSObject value) { items.Add(value); }

        public int Count { get { return items.Count; } }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        public override string ToString() { return "[" + string.Join(", ", items) + "]"; }
    }
}
