/*
 * Runs the logger's public surface in order from a console. Static Logger calls write to a file
 * under the first argument's folder, and the file is then printed. Named mutexes are checked with
 * AmIAlive.Running. A delegate is stored with its native pointer. An ApplicationLogger is built
 * from the registry value path in the second argument and the folder, and finally this process's
 * registration is removed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

using ApplicationLogger;

namespace ApplicationLoggerExample
{
    /// <summary>
    /// Uses ApplicationLogger.dll as a calling program does.
    /// Usage: ApplicationLoggerExample.exe folder regValuePath
    /// e.g. ApplicationLoggerExample.exe /tmp/logs HKEY_CURRENT_USER\Software\ApplicationLoggerExample\loggingmode
    /// </summary>
    public class Program
    {
        public static void Main(String[] args)
        {
            String logFileName = Path.Combine(args[0], "example.log");

            Directory.CreateDirectory(args[0]);
            Logger.LogEntryMsg(logFileName, "Program", "Main", "example started");
            Logger.LogInformationMsg(logFileName, "Program", "Main", "writing to " + logFileName);
            // The null function name makes Logger skip this message, so the printed file does not
            // contain it.
            Logger.LogWarningMsg(logFileName, "Program", null, "a null field: this line is not written");
            Logger.LogExitMsg(logFileName, "Program", "Main", "file log done");
            Console.WriteLine("Logger wrote to " + logFileName + ":");
            Console.Write(File.ReadAllText(logFileName));

            using (Mutex held = new Mutex(true, "ApplicationLoggerExample.held"))
            {
                Console.WriteLine("AmIAlive.Running(held name): " + AmIAlive.Running("ApplicationLoggerExample.held", true));
                AmIAlive.Close();
            }
            Console.WriteLine("AmIAlive.Running(free name): " + AmIAlive.Running("ApplicationLoggerExample.free", true));

            // Kept in a static field so the delegate stays reachable while its native pointer may
            // be used; if the delegate were collected, the pointer would dangle.
            ApplicationLoggerClass.fnc = new LogIt(LogIt);
            ApplicationLoggerClass.address = Marshal.GetFunctionPointerForDelegate(ApplicationLoggerClass.fnc);
            ApplicationLoggerClass.fnc("called through ApplicationLoggerClass.fnc");

            // The registry value named by args[1] picks the logging mode; in the window mode the
            // constructor may start the logger host.
            ApplicationLogger.ApplicationLogger appLogger = new ApplicationLogger.ApplicationLogger(args[1], args[0]);
            appLogger.LogInformationMsg("Program", "Main", "information");
            appLogger.LogWarningMsg("Program", "Main", "warning");
            appLogger.LogSuccessMsg("Program", "Main", "success");
            Console.WriteLine("ApplicationLogger for " + args[1] + ": called LogInformationMsg, LogWarningMsg and LogSuccessMsg");

            int pid = Process.GetCurrentProcess().Id;
            // Prints true when a registration value named after this pid existed and was deleted,
            // false when there was none.
            Console.WriteLine("UnRegisterLoggerClient(" + pid + "): " + ApplicationLogger.ApplicationLogger.UnRegisterLoggerClient(pid));
        }

        private static void LogIt(String s)
        {
            Console.WriteLine("LogIt: " + s);
        }
    }
}
