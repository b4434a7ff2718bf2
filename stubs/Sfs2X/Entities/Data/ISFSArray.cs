// Stand-in for the SmartFox client (Sfs2X): an ordered, typed list.
using System.Collections;

namespace Sfs2X.Entities.Data
{
    /// <summary>Enumerating yields the stored elements (SFSObjects for AddSFSObject).</summary>
    public interface ISFSArray : IEnumerable
    {
        void AddSFSObject(ISFSObject value);

        int Count { get; }
    }
}
