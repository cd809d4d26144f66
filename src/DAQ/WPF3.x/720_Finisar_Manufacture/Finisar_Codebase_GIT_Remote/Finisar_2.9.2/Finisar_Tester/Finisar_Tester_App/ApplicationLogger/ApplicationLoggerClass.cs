using System;

namespace ApplicationLogger
{
    /// <summary>
    /// NOTE: This code can be used for code review, internal testing, and lean internal targeted releases.
    /// Logging should always be turned off at the application level for external targeted releases.
    /// Main class to for logging Application messages and SCPI commands.
    /// Simply contains address and fnc pointer, of actual logger method which is said to
    /// reside within the Application.
    /// </summary>
    public class ApplicationLoggerClass
    {
        // Address of LogIt method. Passed into this DLL from Application
        public static IntPtr address;

        // Function pointer of LogIt method. Passed into this DLL from Application
        public static LogIt fnc;

        /// <summary>
        /// Empty constructor.
        /// </summary>
        public ApplicationLoggerClass()
        {
        }
    }

    /// <summary>
    /// Delegate class for function call into LogIt() function, defined in Application.
    /// </summary>
    public delegate void LogIt(string s); 
}
