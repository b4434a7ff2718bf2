// Stand-in for the SmartFox client (Sfs2X): a typed key/value container.
using System.Collections.Generic;
using System.Text;

namespace Sfs2X.Entities.Data
{
    public class SFSObject : ISFSObject
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly List<string> keys = new List<string>();

        private void Put(string key, object value)
        {
            if (!values.ContainsKey(key)) keys.Add(key);
            values[key] = value;
        }

        private T Get<T>(string key)
        {
            object value;
            if (!values.TryGetValue(key, out value)) return default(T);
            return (T)value;   // InvalidCastException when stored with another type
        }

        public void PutText(string key, string value) { Put(key, value); }
        public void PutUtfString(string key, string value) { Put(key, value); }
        public void PutInt(string key, int value) { Put(key, value); }
        public void PutLong(string key, long value) { Put(key, value); }
        public void PutBool(string key, bool value) { Put(key, value); }
        public void PutSFSArray(string key, ISFSArray value) { Put(key, value); }

        public string GetText(string key) { return Get<string>(key); }
        public int GetInt(string key) { return Get<int>(key); }
        public long GetLong(string key) { return Get<long>(key); }
        public bool GetBool(string key) { return Get<bool>(key); }
        public ISFSArray GetSFSArray(string key) { return Get<ISFSArray>(key); }

        public bool ContainsKey(string key) { return values.ContainsKey(key); }
        public string[] GetKeys() { return keys.ToArray(); }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("{");
            for (int i = 0; i < keys.Count; i++)
            {
                if (i > 0) sb.Append(", ");
                sb.Append(keys[i]).Append(": ").Append(values[keys[i]]);
            }
            return sb.Append("}").ToString();
        }
    }
}
