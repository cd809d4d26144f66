/*
 * Receives each log line that MessageSender sends as WM_COPYDATA and reads it as a null-terminated
 * UTF-16 string. It shows the line at the bottom of a list and appends it to the log file,
 * answering 1 so the sender's SendStringMessage returns true. On an exception it shows a
 * MessageBox and leaves the result 0. Every other message goes to the base Form.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ApplicationLogger;

namespace ApplicationLoggerHost
{
    /// <summary>
    /// The logger host window: shows each line that MessageSender sends it and appends it to the log file.
    /// </summary>
    public class LoggerHostForm : Form
    {
        private ListBox m_logListBox;
        private String m_logFilePath;

        public LoggerHostForm(String clientName, String logFilePath)
        {
            m_logFilePath = logFilePath;
            m_logListBox = new ListBox();
            m_logListBox.Dock = DockStyle.Fill;
            Controls.Add(m_logListBox);
            Text = "ApplicationLogger - " + clientName;
            Width = 800;
        }

        protected override void WndProc(ref Message m)
        {
            if (MessageSender.WM_COPYDATA == m.Msg)
            {
                try
                {
                    MessageSender.COPYDATASTRUCT copyData = (MessageSender.COPYDATASTRUCT)m.GetLParam(typeof(MessageSender.COPYDATASTRUCT));
                    String logInfo = Marshal.PtrToStringUni(copyData.lpData);

                    // Add returns the new item's index, and making that the TopIndex scrolls the
                    // newest line into view.
                    m_logListBox.TopIndex = m_logListBox.Items.Add(logInfo);
                    // AppendAllText creates the file if it is missing; each message becomes one
                    // line.
                    File.AppendAllText(m_logFilePath, logInfo + Environment.NewLine);
                    m.Result = (IntPtr)1;
                }
                catch (Exception exp)
                {
                    String errorMsg;
                    errorMsg = "An exception has been caught in ApplicationLoggerHost.exe.\nClass: LoggerHostForm.cs\nFunction: WndProc\nError Msg = "
                             + exp.Message + "Source = " + exp.Source + "\nStackTrace = " + exp.StackTrace;

                    MessageBox.Show(errorMsg);
                }
            }
            else
            {
                base.WndProc(ref m);
            }
        }
    }
}
