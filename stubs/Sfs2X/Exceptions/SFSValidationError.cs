// Stand-in for the SmartFox client (Sfs2X): a request the client refuses to send.
using System;

namespace Sfs2X.Exceptions
{
    public class SFSValidationError : Exception
    {
        public SFSValidationError(string message) : base(message) { }
    }
}
