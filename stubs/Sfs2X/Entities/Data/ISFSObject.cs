// Stand-in for the SmartFox client (Sfs2X): a typed key/value container.
namespace Sfs2X.Entities.Data
{
    /// <summary>
    /// Getters of a missing key return the type's default (0, false, null). Getting a value stored
    /// with another type throws InvalidCastException. Text and UtfString are both strings.
    /// </summary>
    public interface ISFSObject
    {
        void PutText(string key, string value);
        void PutUtfString(string key, string value);
        void PutInt(string key, int value);
        void PutSFSArray(string key, ISFSArray value);

        string GetText(string key);
        int GetInt(string key);
        long GetLong(string key);
        bool GetBool(string key);
        ISFSArray GetSFSArray(string key);

        bool ContainsKey(string key);
        /// <summary>The keys in the order they were first put.</summary>
        string[] GetKeys();
    }
}
