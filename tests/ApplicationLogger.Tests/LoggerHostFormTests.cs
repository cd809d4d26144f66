/*
 * Builds a COPYDATASTRUCT in unmanaged memory the way MessageSender does, invokes the form's
 * protected WndProc through reflection with a WM_COPYDATA message, and checks the answer, the list
 * and the log file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ApplicationLoggerHost;
using Xunit;

namespace ApplicationLogger.Tests
{
    public class LoggerHostFormTests
    {
        [Fact]
        public void CopyDataMessageIsShownInTheWindowAndAppendedToTheLogFile()
        {
            // GetTempFileName creates an empty file, so only the appended line is read back.
            String logFilePath = Path.GetTempFileName();
            String logInfo = "<12.10.2026> <9.5.1> <WARNING> <Cls> <Fnc> <sent to the host>";
            MessageSender.COPYDATASTRUCT copyData = new MessageSender.COPYDATASTRUCT();
            copyData.cbData = (logInfo.Length + 1) * 2;
            copyData.lpData = Marshal.StringToHGlobalUni(logInfo);
            IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(copyData));
            Marshal.StructureToPtr(copyData, lParam, false);

            using (LoggerHostForm form = new LoggerHostForm("client.1", logFilePath))
            {
                // Reading Handle creates the window; after Invoke the array holds the ref Message
                // as written back, result included.
                Object[] wndProcArgs = { Message.Create(form.Handle, MessageSender.WM_COPYDATA, IntPtr.Zero, lParam) };
                typeof(LoggerHostForm).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, wndProcArgs);

                Assert.Equal((IntPtr)1, ((Message)wndProcArgs[0]).Result);
                Assert.Equal(new Object[] { logInfo }, ((ListBox)form.Controls[0]).Items.Cast<Object>());
            }
            Assert.Equal(new String[] { logInfo }, File.ReadAllLines(logFilePath));

            // Freed here because no sender's finally block does it in this test.
            Marshal.FreeHGlobal(copyData.lpData);
            Marshal.FreeHGlobal(lParam);
            File.Delete(logFilePath);
        }
    }
}
