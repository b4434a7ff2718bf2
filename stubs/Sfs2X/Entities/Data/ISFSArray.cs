// Stand-in for the SmartFox client (Sfs2X): an ordered, typed list.
using System.Collections;

namespace Sfs2X.Entities.Data
{
    /// <summary>Enumerating yields the stored elements (SFSObjects for AddSFSObject).</summary>
    public interface ISFSArray : IEnumerable
    {
        void AddSFSObject(ISFSObject value);

        /// <summary>The object at index; InvalidCastException if that element is not an object.</summary>
        ISFSObject GetSFSObject(int index);

        int Size();
        int Count { get; }
    }
}
