using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace ApplicationLoggerHost
{
    /// <summary>
    /// The logger host program that ApplicationLogger starts in LogToWindow mode:
    /// ApplicationLoggerHost.exe clientPid "logFileOutputDir"
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main(String[] args)
        {
            // <client's ProcessName>.<clientPid>: the name ApplicationLogger waits for with AmIAlive.Running
            String clientName = Process.GetProcessById(Int32.Parse(args[0])).ProcessName + "." + args[0];

            // Held for the host's whole life
            using (Mutex clientMutex = new Mutex(true, clientName))
            {
                // For a client process named app with pid 1234, the file is "app.1234.log" in
                // args[1]. GetProcessById throws if the client has already exited.
                Application.Run(new LoggerHostForm(clientName, Path.Combine(args[1], clientName + ".log")));
            }
        }
    }
}
