using System;
using System.Runtime.InteropServices;

namespace ApplicationLogger
{
    /// <summary>
    /// Sends a string to a window of another process as a WM_COPYDATA message.
    /// </summary>
    public class MessageSender
    {
        public const int WM_COPYDATA = 0x004A;

        /// <summary>
        /// Sequential layout keeps the fields in the order of the native COPYDATASTRUCT.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

        /// <summary>
        /// Sends msg, as a null-terminated Unicode string, to the window hWnd.
        /// </summary>
        /// <returns>true when the window answered non-zero.</returns>
        public static bool SendStringMessage(IntPtr hWnd, String msg)
        {
            bool result = false;
            COPYDATASTRUCT copyData = new COPYDATASTRUCT();

            copyData.dwData = IntPtr.Zero;
            // cbData is a byte count: two bytes per UTF-16 char plus the terminating null. For
            // example, "abc" gives 8.
            copyData.cbData = (msg.Length + 1) * 2;
            copyData.lpData = Marshal.StringToHGlobalUni(msg);
            try
            {
                // SendMessage returns only after the target window has handled the message, so the
                // buffer can be freed right after it. The finally frees it even if the call
                // throws.
                result = (IntPtr.Zero != SendMessage(hWnd, WM_COPYDATA, IntPtr.Zero, ref copyData));
            }
            finally
            {
                Marshal.FreeHGlobal(copyData.lpData);
            }

            return result;
        }
    }
}
