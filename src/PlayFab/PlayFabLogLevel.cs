using System;

namespace PlayFab
{
    /// <summary>
    /// SDK level setting for how much debug logging the SDK should output when using the default logging in /public/util/Logger.cs
    /// </summary>
    [Flags]
    public enum PlayFabLogLevel
    {
        /// <summary>
        /// None is 0, so HasFlag(None) returns true for any value.
        /// </summary>
        None = 0, //!< No logging at all.
        Debug = 1, //!< Debug-level logging enabled.  Includes warnings, plus debug logging... verbose!
        Info = 2,  //!< Info-level logging, for all other procedural messages.
        Warning = 4,  //!< Warning-level logging, enabled by default.
        Error = 8, //!< Error-level logging, for when things go wrong in the PlayFab SDK.
        /// <summary>
        /// All is 1 | 2 | 4 | 8 = 15; a new flag would need 16 and an updated All.
        /// </summary>
        All = 15  //!< Equivalent to all of the above log levels logged.
    }
}
