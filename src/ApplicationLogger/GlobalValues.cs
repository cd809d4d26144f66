using System;
using System.IO;

namespace ApplicationLogger
{
    /// <summary>
    /// Values shared by the ApplicationLogger clients and the logger host program.
    /// </summary>
    public class GlobalValues
    {
        // Subkey of HKEY_CURRENT_USER: one DWORD value per client process,
        // named after the client's pid, holding its logger host's pid (0 once the host has gone)
        public static String LoggerRegistryKeyPath = "Software\\ApplicationLogger";

        // Full path of the logger host program, in the folder ApplicationLogger.dll was loaded from
        public static String ApplicationLoggerExePath = Path.Combine(Path.GetDirectoryName(typeof(GlobalValues).Assembly.Location), "ApplicationLoggerHost.exe");
    }
}
