using System;

namespace ApplicationLogger
{
    /// <summary>
    /// Message types of the log lines; the name of each is the type tag of a line.
    /// </summary>
    public enum LogMessageTypes
    {
        /// <summary>
        /// UNSPECIFIED comes first, so it is 0 and is the enum's default value.
        /// </summary>
        UNSPECIFIED,
        ENTRY,
        EXIT,
        CRITICAL,
        ERROR,
        EXCEPTION_OK,
        EXCEPTION_BAD,
        WARNING,
        INFORMATION,
        NOTIFICATION,
        DEBUG,
        SUCCESS,
        FAILURE
    }
}
