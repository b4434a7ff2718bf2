// Stand-in for the SmartFox client (Sfs2X): the client-side table of error messages by code.
using System.Collections.Generic;

namespace Sfs2X.Util
{
    public static class SFSErrorCodes
    {
        private static readonly Dictionary<int, string> messages = new Dictionary<int, string>();

        public static void SetErrorMessage(int code, string message)
        {
            lock (messages) messages[code] = message;
        }

        /// <summary>The message set for this code, or null if none was set.</summary>
        public static string GetErrorMessage(int code)
        {
            lock (messages)
            {
                string message;
                return messages.TryGetValue(code, out message) ? message : null;
            }
        }
    }
}
