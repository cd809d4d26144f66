using System;
using System.Windows.Forms;

namespace ApplicationLogger
{
    /// <summary>
    /// Determine if only a single instance of application is running.
    /// </summary>
    public class AmIAlive
    {
        /// <summary>
        /// Shared by all calls; Close acts on whichever mutex Running created last.
        /// </summary>
        private static System.Threading.Mutex mutex = null;

        /// <summary>
        /// Determine if only a single instance of application is running.
        /// </summary>
        /// <param name="appName">Name of application.</param>
        /// <param name="global">Local instance only or global on PC.</param>
        public static bool Running(string appName, bool global)
        {
            bool running = false;
            bool exists = false;

            try
            {
                // Force creation of new Mutex if one doesn't exists
                mutex = new System.Threading.Mutex(true, appName, out exists);

                // "exists" receives the createdNew result, so running is true only when the named
                // mutex was already created elsewhere.
                if (mutex != null && !exists) 
                {
                      running = true;
                }

              }
                catch (Exception ex)
                {
                    string message = "An exception has been caught in ApplicationLogger.dll.\nClass: AmIAlive.cs\nFunction: Running\nError Msg = " +
                                     ex.Message +
                                     "Source = " + ex.Source + "\nStackTrace = " + ex.StackTrace;
                    // After a failure running stays false, so callers see no other instance.
                    MessageBox.Show(message);
                }

            finally
            {
                // Release Mutex lock only if we successfully acquired it
                if (mutex != null && exists) 
                {
                    // Only the call that created the mutex owns it, and releasing an unowned mutex
                    // throws, hence the exists check.
                    mutex.ReleaseMutex();
                    mutex.Close();
                }
            }
             return running;
        }

        /// <summary>
        /// Close mutex.
        /// </summary>
        public static void Close()
        {
            if (mutex != null)
            {
                mutex.Close();
            }
        }
    }
}
