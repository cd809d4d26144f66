/*
 * Reads a logging mode from a registry value path and, when that mode is LogToWindow, finds or
 * starts a separate logger host process and sends it formatted log lines through MessageSender.
 * The mapping from this process's id to its host's process id lives as DWORD values under the
 * current-user key named by GlobalValues.LoggerRegistryKeyPath. The constructor first looks up an
 * existing host for this process id there, and only launches and registers a new one when none is
 * found. The Exited handler writes 0 back for this process id. Each public Log*Msg method builds
 * one tagged line and passes it to log, which drops it unless a live host exists. Exceptions are
 * caught inside each method and reported in a message box rather than thrown to callers.
 */
using System;

using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.AccessControl;

using Microsoft.Win32;

namespace ApplicationLogger
{
    public class ApplicationLogger
    {
        /// <summary>
        /// Registry data is cast straight to this enum, so any integer is accepted; only
        /// LogToWindow (1) turns logging on, and every other value, 0 included, behaves like None.
        /// </summary>
        public enum LoggingMode : int 
        {
            None = 0,
            LogToWindow = 1
        };

        /// <summary>
        /// Set once in the constructor from the registry and never changed afterwards.
        /// </summary>
        LoggingMode m_loggingMode;
        /// <summary>
        /// Host process that receives log lines; null means there is no host, and the Exited
        /// handler resets it to null when a host started by this instance exits.
        /// </summary>
        System.Diagnostics.Process m_apppLoggerExeProc = null;
      
        /// <summary>
        /// Holds the id of a host that this instance started itself; it stays -1 when an existing
        /// host was reused or no host was started.
        /// </summary>
        int m_hostLoggerProcessId = -1; 
        /// <summary>
        /// regValuePath is a full registry value path such as
        /// "HKEY_CURRENT_USER\Software\MyApp\LogMode"; logFileOutputDir is only used when a new
        /// host has to be launched.
        /// </summary>
        public ApplicationLogger(string regValuePath,string logFileOutputDir)
        {
            
            m_loggingMode = getLoggingMode(regValuePath);

            // In None mode nothing else is set up, so m_apppLoggerExeProc stays null and every
            // later log call is silently dropped.
            if (LoggingMode.LogToWindow == m_loggingMode)
            {
                try
                {
                    //Find if the HostLogerExe process is already running
                    m_apppLoggerExeProc = getHostLoggerProcess(System.Diagnostics.Process.GetCurrentProcess());
                    // A null result means the registry holds no positive host id for this process,
                    // or the registered id no longer belongs to a running process.
                    if (null == m_apppLoggerExeProc) 
                    {
                        m_apppLoggerExeProc = createLoggerHost(logFileOutputDir);
                    }
                    
                }
                catch (Exception exp)
                {
                    String errorMsg;
                    errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: ApplicationLogger\nError Msg = "
                             + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                    // Construction still completes; with no host process, later log calls do
                    // nothing.
                    MessageBox.Show(errorMsg);
                }
            }
        }

        /// <summary>
        /// Raised only for a host started by createLoggerHost, since that is the only place this
        /// handler is attached and EnableRaisingEvents is set. Writing 0 makes later lookups treat
        /// this process as having no host, and clearing the field makes log drop further messages.
        /// </summary>
        private void m_apppLoggerExeProc_Exited(object sender, EventArgs e)
        {
            unregisterLoggerHost();
            m_apppLoggerExeProc = null;
            
        }

        /// <summary>
        /// Every Log*Msg method follows this same pattern and differs only in the LogMessageTypes
        /// tag written into the third field.
        /// </summary>
        public void LogUnspecifiedMsg(String className, String functionName, String msg)
        {
            String logInfo, errorMsg;
            
            try
            {
                // If any argument is null, the message is dropped without notice; empty strings
                // are still logged as empty fields.
                if ((null != className) && (null != functionName) && (null != msg))
                {
                    // For example, class "Form1", function "Load" and message "start" at 9:05:03
                    // produce "<M.D.YYYY> <9.5.3> <UNSPECIFIED> <Form1> <Load> <start>", with the
                    // date and time unpadded as built by getDate and getTime.
                    logInfo = "<" + getDate() + "> <" + getTime() + "> <" + LogMessageTypes.UNSPECIFIED.ToString() + "> <" + className + "> <" + functionName + "> <" + msg + ">";
                    log(logInfo);
                }
            }
            catch (Exception exp)
            {
                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: AmIAlive.cs\nFunction: LogUnspecifiedMsg\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                MessageBox.Show(errorMsg);
            }
        }

        /// <summary>
        /// Same format as LogUnspecifiedMsg, tagged with LogMessageTypes.ENTRY.
        /// </summary>
        public void LogEntryMsg(String className, String functionName, String msg)
        {
            String logInfo, errorMsg;

            try
            {
                if ((null != className) && (null != functionName) && (null != msg))
                {
                    logInfo = "<" + getDate() + "> <" + getTime() + "> <" + LogMessageTypes.ENTRY.ToString() + "> <" + className + "> <" + functionName + "> <" + msg + ">";
                    log(logInfo);
                }
            }
            catch (Exception exp)
            {
                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: LogEntryMsg\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                MessageBox.Show(errorMsg);
            }
        }


        /// <summary>
        /// Same format, tagged with LogMessageTypes.EXIT.
        /// </summary>
        public void LogExitMsg(String className, String functionName, String msg)
        {
            String logInfo, errorMsg;

            try
            {
                if ((null != className) && (null != functionName) && (null != msg))
                {
                    logInfo = "<" + getDate() + "> <" + getTime() + "> <" + LogMessageTypes.EXIT.ToString() + "> <" + className + "> <" + functionName + "> <" + msg + ">";
                    log(logInfo);
                }
            }
            catch (Exception exp)
            {
                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: LogExitMsg\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                MessageBox.Show(errorMsg);
            }
        }


        /// <summary>
        /// Same format, tagged with LogMessageTypes.CRITICAL.
        /// </summary>
        public void LogCriticalMsg(String className, String functionName, String msg)
        {
            String logInfo, errorMsg;

            try
            {
                if ((null != className) && (null != functionName) && (null != msg))
                {
                    logInfo = "<" + getDate() + "> <" + getTime() + "> <" + LogMessageTypes.CRITICAL.ToString() + "> <" + className + "> <" + functionName + "> <" + msg + ">";
                    log(logInfo);
                }
            }
            catch (Exception exp)
            {
                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: LogCriticalMsg\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                MessageBox.Show(errorMsg);
            }
        }


        /// <summary>
        /// Same format, tagged with LogMessageTypes.ERROR.
        /// </summary>
        public void LogErrorMsg(String className, String functionName, String msg)
        {
            String logInfo, errorMsg;

            try
            {
                if ((null != className) && (null != functionName) && (null != msg))
                {
                    logInfo = "<" + getDate() + "> <" + getTime() + "> <" + LogMessageTypes.ERROR.ToString() + "> <" + className + "> <" + functionName + "> <" + msg + ">";
                    log(logInfo);
                }
            }
            catch (Exception exp)
            {
                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: LogErrorMsg\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                MessageBox.Show(errorMsg);
            }
        }

        /// <summary>
        /// Same format, tagged with LogMessageTypes.EXCEPTION_OK.
        /// </summary>
        public void LogExceptionOkMsg(String className, String functionName, String msg)
        {
            String logInfo, errorMsg;

            try
            {
                if ((null != className) && (null != functionName) && (null != msg))
                {
                    logInfo = "<" + getDate() + "> <" + getTime() + "> <" + LogMessageTypes.EXCEPTION_OK.ToString() + "> <" + className + "> <" + functionName + "> <" + msg + ">";
                    log(logInfo);
                }
            }
            catch (Exception exp)
            {
                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: LogExceptionOkMsg\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                MessageBox.Show(errorMsg);
            }
        }

        /// <summary>
        /// Same format, tagged with LogMessageTypes.EXCEPTION_BAD.
        /// </summary>
        public void LogExceptionBadMsg(String className, String functionName, String msg)
        {
            String logInfo, errorMsg;

            try
            {
                if ((null != className) && (null != functionName) && (null != msg))
                {
                    logInfo = "<" + getDate() + "> <" + getTime() + "> <" + LogMessageTypes.EXCEPTION_BAD.ToString() + "> <" + className + "> <" + functionName + "> <" + msg + ">";
                    log(logInfo);
                }
            }
            catch (Exception exp)
            {
                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: LogExceptionBadMsg\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                MessageBox.Show(errorMsg);
            }
        }


        /// <summary>
        /// Same format, tagged with LogMessageTypes.WARNING.
        /// </summary>
        public void LogWarningMsg(String className, String functionName, String msg)
        {
            String logInfo, errorMsg;

            try
            {
                if ((null != className) && (null != functionName) && (null != msg))
                {
                    logInfo = "<" + getDate() + "> <" + getTime() + "> <" + LogMessageTypes.WARNING.ToString() + "> <" + className + "> <" + functionName + "> <" + msg + ">";
                    log(logInfo);
                }
            }
            catch (Exception exp)
            {
                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: LogWarningMsg\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                MessageBox.Show(errorMsg);
            }
        }


        /// <summary>
        /// Same format, tagged with LogMessageTypes.INFORMATION.
        /// </summary>
        public void LogInformationMsg(String className, String functionName, String msg)
        {
            String logInfo, errorMsg;

            try
            {
                if ((null != className) && (null != functionName) && (null != msg))
                {
                    logInfo = "<" + getDate() + "> <" + getTime() + "> <" + LogMessageTypes.INFORMATION.ToString() + "> <" + className + "> <" + functionName + "> <" + msg + ">";
                    log(logInfo);
                }
            }
            catch (Exception exp)
            {
                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: LogInformationMsg\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                MessageBox.Show(errorMsg);
            }
        }

        /// <summary>
        /// Same format, tagged with LogMessageTypes.NOTIFICATION.
        /// </summary>
        public void LogNotificationMsg(String className, String functionName, String msg)
        {
            String logInfo, errorMsg;

            try
            {
                if ((null != className) && (null != functionName) && (null != msg))
                {
                    logInfo = "<" + getDate() + "> <" + getTime() + "> <" + LogMessageTypes.NOTIFICATION.ToString() + "> <" + className + "> <" + functionName + "> <" + msg + ">";
                    log(logInfo);
                }
            }
            catch (Exception exp)
            {
                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: LogNotificationMsg\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                MessageBox.Show(errorMsg);
            }
        }


        /// <summary>
        /// Same format, tagged with LogMessageTypes.DEBUG.
        /// </summary>
        public void LogDebugMsg(String className, String functionName, String msg)
        {
            String logInfo, errorMsg;

            try
            {
                if ((null != className) && (null != functionName) && (null != msg))
                {
                    logInfo = "<" + getDate() + "> <" + getTime() + "> <" + LogMessageTypes.DEBUG.ToString() + "> <" + className + "> <" + functionName + "> <" + msg + ">";
                    log(logInfo);
                }
            }
            catch (Exception exp)
            {
                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: LogDebugMsg\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                MessageBox.Show(errorMsg);
            }
        }

        /// <summary>
        /// Same format, tagged with LogMessageTypes.SUCCESS.
        /// </summary>
        public void LogSuccessMsg(String className, String functionName, String msg)
        {
            String logInfo, errorMsg;

            try
            {
                if ((null != className) && (null != functionName) && (null != msg))
                {
                    logInfo = "<" + getDate() + "> <" + getTime() + "> <" + LogMessageTypes.SUCCESS.ToString() + "> <" + className + "> <" + functionName + "> <" + msg + ">";
                    log(logInfo);
                }
            }
            catch (Exception exp)
            {
                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: LogSuccessMsg\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                MessageBox.Show(errorMsg);
            }
        }


        /// <summary>
        /// Same format, tagged with LogMessageTypes.FAILURE.
        /// </summary>
        public void LogFailureMsg(String className, String functionName, String msg)
        {
            String logInfo, errorMsg;

            try
            {
                if ((null != className) && (null != functionName) && (null != msg))
                {
                    logInfo = "<" + getDate() + "> <" + getTime() + "> <" + LogMessageTypes.FAILURE.ToString() + "> <" + className + "> <" + functionName + "> <" + msg + ">";
                    log(logInfo);
                }
            }
            catch (Exception exp)
            {
                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: LogFailureMsg\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                MessageBox.Show(errorMsg);
            }
        }


        /// <summary>
        /// Single sink for all Log*Msg methods, which forwards the finished line to the host's main
        /// window.
        /// </summary>
        private void log(String logInfo)
        {
            String errorMsg;
            
            try
            {
                // HasExited is checked as well as null because a host reused from the registry has
                // no Exited handler, so the field can still point at a process that has already
                // ended.
                if ((null != m_apppLoggerExeProc) && !(m_apppLoggerExeProc.HasExited))
                {
                    if (LoggingMode.LogToWindow == m_loggingMode)
                    {
                        // The target is the host's main window handle; what happens when that
                        // handle is zero depends on MessageSender.
                        MessageSender.SendStringMessage(m_apppLoggerExeProc.MainWindowHandle, logInfo);
                    }
                }
            }
            catch (Exception exp)
            {
                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: log\nError Msg = "
                         + exp.Message + "\nSource = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                MessageBox.Show(errorMsg);
            }
        }

        /// <summary>
        /// Builds month.day.year with no zero padding, so the seventh day of the third month gives
        /// "3.7." followed by the year. It returns null only if the try block throws.
        /// </summary>
        private String getDate()
        {
            String date = null;
            String errorMsg;
            try
            {
                date = System.DateTime.Now.Month + "." + System.DateTime.Now.Day + "." + System.DateTime.Now.Year;
            }

            catch (Exception exp)
            {
                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: getDate\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                MessageBox.Show(errorMsg);
            }

            return date;
        }

        /// <summary>
        /// Builds hour.minute.second on the 24-hour clock with no padding, so 14:05:09 becomes
        /// "14.5.9".
        /// </summary>
        private String getTime()
        {
            String time = null;
            String errorMsg;
            try
            {
                time = System.DateTime.Now.Hour + "." + System.DateTime.Now.Minute + "." + System.DateTime.Now.Second;
            }

            catch (Exception exp)
            {
                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: getTime\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                MessageBox.Show(errorMsg);
            }

            return time;
        }

        /// <summary>
        /// Returns None when the path is null, has fewer than three parts, names an unknown hive or
        /// a missing key, or when reading or converting the value throws.
        /// </summary>
        private LoggingMode getLoggingMode(String regValuePath)
        {
            LoggingMode loggingMode = LoggingMode.None;

            if (null != regValuePath)
            {
                // Lowercasing makes the hive comparison case-insensitive. The subkey and value
                // name are lowercased too, which still matches because registry lookups ignore
                // case.
                regValuePath = regValuePath.ToLower();

                try
                {
                    RegistryKey regKey = null;
                    String hive = null, valueName = null;
                    String subKeyPath = null;
                    String[] keyPaths = null;
                    int i;

                    // RemoveEmptyEntries drops empty parts, so doubled, leading or trailing
                    // backslashes do not create empty segments.
                    keyPaths = regValuePath.Split(new String[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                    // At least three parts are needed: the hive, one or more subkeys and the value
                    // name.
                    if (3 <= keyPaths.Length)
                    {
                        // For "hkey_current_user\software\myapp\logmode", the hive is part 0, the
                        // value name is "logmode" and the middle parts form the subkey.
                        hive = keyPaths[0];
                        valueName = keyPaths[keyPaths.Length - 1];
                        for (i = 1; i < (keyPaths.Length - 1); i++)
                        {
                            // subKeyPath starts as null, and concatenating null with a string
                            // yields the string, so the first pass gives "software\".
                            subKeyPath = subKeyPath + keyPaths[i] + '\\';
                        }
                        // Removes the trailing separator, turning "software\myapp\" into
                        // "software\myapp".
                        subKeyPath = subKeyPath.Trim('\\');

                        // Only full hive names match, so short forms such as "hkcu" leave regKey
                        // null and the mode None.
                        if ("hkey_classes_root" == hive)
                        {
                            regKey = Registry.ClassesRoot.OpenSubKey(subKeyPath, false);
                        }
                        else if ("hkey_current_user" == hive)
                        {
                            regKey = Registry.CurrentUser.OpenSubKey(subKeyPath, false);
                        }
                        else if ("hkey_local_machine" == hive)
                        {
                            regKey = Registry.LocalMachine.OpenSubKey(subKeyPath, false);
                        }
                        else if ("hkey_users" == hive)
                        {
                            regKey = Registry.Users.OpenSubKey(subKeyPath, false);
                        }
                        else if ("hkey_current_config" == hive)
                        {
                            regKey = Registry.CurrentConfig.OpenSubKey(subKeyPath, false);
                        }

                        if (null != regKey)
                        {
                            Object regLoggingModeObj;

                            // The default of 0 is returned when the value is missing, which maps
                            // to None.
                            regLoggingModeObj = regKey.GetValue(valueName, 0, RegistryValueOptions.None);
                            if (null != regLoggingModeObj)
                            {
                                // Convert.ToInt32 accepts DWORD data and numeric strings;
                                // non-numeric data throws and is caught below, which again yields
                                // None.
                                loggingMode = (LoggingMode)System.Convert.ToInt32(regLoggingModeObj);
                            }
                        }
                    }

                }
                catch (Exception exp)
                {
                    String errorMsg;

                    errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: getLoggingMode\nError Msg = "
                             + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                    MessageBox.Show(errorMsg);
                    loggingMode = LoggingMode.None;
                }
            }

            return loggingMode;
        }

        /// <summary>
        /// The thisProcess argument is not read; the lookup always uses the current process id
        /// through getHostLoggerProcessId.
        /// </summary>
        private Process getHostLoggerProcess(Process thisProcess)
        {
            System.Diagnostics.Process result = null;
            
            try
            {
                int loggerHostpId = -1;

                loggerHostpId = getHostLoggerProcessId();
                // A stored id of 0 means no host (see unregisterLoggerHost), so only positive ids
                // are looked up.
                if (0 < loggerHostpId)
                {
                    // GetProcessById throws ArgumentException when no process with that id is
                    // running.
                    result = Process.GetProcessById(loggerHostpId);
                }
            }
            catch (ArgumentException)
            {
                result = null;
                // A registered host that is no longer running is marked as gone by writing 0 for
                // this process. The failure is not shown to the user.
                unregisterLoggerHost();
            }
            catch (Exception exp)
            {
                String errorMsg;

                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: getHostLoggerProcess\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                MessageBox.Show(errorMsg);
              
            }
            return result;
        }

        /// <summary>
        /// Returns the host pid registered under this process's id, or 0 when the key, the value or
        /// the data cannot be found or read.
        /// </summary>
        private int getHostLoggerProcessId()
        {
            int result = 0;
            
            try
            {
                bool isRegisteredProcess = false;
                RegistryKey appLoggerRegKey = null;
                int appLoggerPid = 0;
                String[] appLoggerPidValueNames = null;

                // Opens with read/write and full-control rights; if the key does not exist, the
                // result is null and 0 is returned.
                appLoggerRegKey = Registry.CurrentUser.OpenSubKey(GlobalValues.LoggerRegistryKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl);
                if (null != appLoggerRegKey)
                {
                    appLoggerPidValueNames = appLoggerRegKey.GetValueNames();
                    if (null != appLoggerPidValueNames)
                    {
                        appLoggerPid = Process.GetCurrentProcess().Id;
                        foreach (String appLoggerPidValueName in appLoggerPidValueNames)
                        {
                            // Value names are process ids written in decimal, so this process's
                            // id, for example 4321, is compared as "4321".
                            if (appLoggerPidValueName == appLoggerPid.ToString())
                            {
                                isRegisteredProcess = true;
                                break;
                            }

                        }
                    }
                    if (isRegisteredProcess)
                    {
                        // The data is unboxed directly as Int32, so it must be a DWORD; any other
                        // kind throws, the exception is caught, and 0 is returned.
                        result = (Int32)appLoggerRegKey.GetValue(appLoggerPid.ToString(), 0);
                    }
                }
            }
            catch (Exception exp)
            {
                String errorMsg;

                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: getHostLoggerProcessId\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                System.Windows.Forms.MessageBox.Show(errorMsg);

            }
            return result;
        }


        /// <summary>
        /// Starts the host executable, waits until it is ready, hooks its exit and records it in
        /// the registry. It returns null if the executable is missing or any step throws.
        /// </summary>
        private Process createLoggerHost(String logFileOutputDir)
        {
            Process result = null;
            String loggerExeFilePath = null;
            String errorMsg = null;
            
            

            try
            {
                // CreateDirectory also creates missing parent folders. A null or invalid path
                // throws here and is reported by the catch below.
                if(!Directory.Exists(logFileOutputDir))
                {
                    Directory.CreateDirectory(logFileOutputDir);
                }

                
                // If the host executable is missing, no process is started and null is returned
                // without a message, so logging stays off.
                if (true == System.IO.File.Exists(GlobalValues.ApplicationLoggerExePath))
                {
                    loggerExeFilePath = GlobalValues.ApplicationLoggerExePath;       
                    result = new Process();
                    // Set before Start so the Exited event attached below can be raised.
                    result.EnableRaisingEvents = true;
                    result.StartInfo.FileName = loggerExeFilePath;
                    // The host gets this process's id and the quoted output folder, for example
                    // `4321 "C:\Logs"`, so paths containing spaces reach it as one argument.
                    result.StartInfo.Arguments = Process.GetCurrentProcess().Id.ToString() + " \"" + logFileOutputDir + "\"";
                    result.StartInfo.UseShellExecute = false;
                    result.Start();

                    // Spins with no delay or time limit until AmIAlive.Running reports true for a
                    // name such as "MyApp.4321", which blocks the constructor until then.
                    while (!((AmIAlive.Running(Process.GetCurrentProcess().ProcessName + "." + Process.GetCurrentProcess().Id, true))))
                    { } ;

                    // Waits for the host's message loop to go idle so that its main window exists
                    // before the first message is sent. It throws if the host has no graphical
                    // interface.
                    result.WaitForInputIdle();
                    m_hostLoggerProcessId = result.Id;
                    result.Exited += new EventHandler(m_apppLoggerExeProc_Exited);
                    // A failed registration is reported, but the started process is still returned
                    // and used for logging.
                    if (!registerLoggerHost(result.Id))
                    {
                        MessageBox.Show("An Error Occured trying to Create Host Logging Process");
                    }

                }
                else
                {
                }
            }
            catch (Exception exp)
            {

                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: createLoggerHost\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace + "\nInner Exception = " + exp.InnerException;

                MessageBox.Show(errorMsg);
            }

            return result;
        }

        /// <summary>
        /// Writes a DWORD value named after this process id that holds the host pid, for example
        /// "4321" = 5678, creating the key when it is missing. It returns false if nothing was
        /// written.
        /// </summary>
        private bool registerLoggerHost(int hostProcessId)
        {
            bool result = false;
            RegistryKey loggerHostRegKey = null;
            String errorMsg = null;

            try
            {
                // The writable open comes first so that an existing key is reused; CreateSubKey is
                // the fallback.
                loggerHostRegKey = Registry.CurrentUser.OpenSubKey(GlobalValues.LoggerRegistryKeyPath, true);
                if (null == loggerHostRegKey)
                {
                    loggerHostRegKey = Registry.CurrentUser.CreateSubKey(GlobalValues.LoggerRegistryKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                if (null != loggerHostRegKey)
                {
                    loggerHostRegKey.SetValue(Process.GetCurrentProcess().Id.ToString(), hostProcessId, RegistryValueKind.DWord);
                    result = true;
                }

            }
            catch (Exception exp)
            {
                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: registerLoggerHost\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                MessageBox.Show(errorMsg);
            }

            return result;
        }

        /// <summary>
        /// Writes 0 for this process id instead of deleting the value, so the entry stays but reads
        /// as "no host" in getHostLoggerProcess. The key is created if it is missing.
        /// </summary>
        private bool unregisterLoggerHost()
        {
            bool result = false;
            RegistryKey loggerHostRegKey = null;
            String errorMsg = null;

            try
            {
                loggerHostRegKey = Registry.CurrentUser.OpenSubKey(GlobalValues.LoggerRegistryKeyPath, true);
                if (null == loggerHostRegKey)
                {
                    loggerHostRegKey = Registry.CurrentUser.CreateSubKey(GlobalValues.LoggerRegistryKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                if (null != loggerHostRegKey)
                {
                    loggerHostRegKey.SetValue(Process.GetCurrentProcess().Id.ToString(), 0, RegistryValueKind.DWord);
                    result = true;
                }

            }
            catch (Exception exp)
            {
                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: unregisterLoggerHost\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                MessageBox.Show(errorMsg);
            }

            return result;
        }

        /// <summary>
        /// Static so it can be called without an instance. It deletes the value named after
        /// processId outright and returns true only when that value existed and was removed.
        /// </summary>
        public static bool UnRegisterLoggerClient(int processId)
        {
            bool result = false;
            

            try
            {
                bool isRegisteredLogger = false;
                RegistryKey loggerHostRegKey = null;
                String[] loggerHostPidValueNames = null;

                loggerHostRegKey = Registry.CurrentUser.OpenSubKey(GlobalValues.LoggerRegistryKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl);
                if (null != loggerHostRegKey)
                {
                    loggerHostPidValueNames = loggerHostRegKey.GetValueNames();
                    // An empty key leaves isRegisteredLogger false, so the method returns false
                    // without calling DeleteValue.
                    if ((null != loggerHostPidValueNames) && (0 < loggerHostPidValueNames.Length))
                    {
                        foreach (String loggerHostPidValuName in loggerHostPidValueNames)
                        {
                            if (loggerHostPidValuName == processId.ToString())
                            {
                                isRegisteredLogger = true;
                                break;
                            }

                        }
                    }
                    if (isRegisteredLogger)
                    {
                        // The name scan above makes sure the value exists before DeleteValue is
                        // called on it.
                        loggerHostRegKey.DeleteValue(processId.ToString());
                        result = true;
                    }
                }
            }

            catch (Exception exp)
            {
                String errorMsg;

                errorMsg = "An exception has been caught in ApplicationLogger.dll.\nClass: ApplicationLogger.cs\nFunction: UnRegisterLogger\nError Msg = "
                         + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                System.Windows.Forms.MessageBox.Show(errorMsg);
            }

            return result;
        }
    }


    
}
