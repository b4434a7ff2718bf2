// Stand-in for the SmartFox client (Sfs2X): log levels of the client's own messages.
namespace Sfs2X.Logging
{
    public enum LogLevel
    {
        DEBUG,
        INFO,
        WARN,
        ERROR
    }
}
