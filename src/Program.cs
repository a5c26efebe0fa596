/*
 * Keeps one window running: a named mutex shows whether a copy already runs, and a later start
 * given a file sends its full path to that copy's window as WM_COPYDATA and ends.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace pimnote
{
    static class Program
    {
        private const int WM_COPYDATA = 0x004A;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref Form1.COPYDATASTRUCT lParam);

        /// <summary>
        /// The first instance runs the window. A later start with a file hands the path to that
        /// window as WM_COPYDATA and ends.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool first;
            // The using block holds the mutex until Application.Run returns, so starts meanwhile
            // see first as false.
            using (Mutex mutex = new Mutex(true, "pimnote_single_instance", out first))
            {
                // Without a file argument, or when no running window was found, this start opens
                // its own window.
                if (!first && args.Length > 0 && send_to_running(args[0])) return;

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Form1());
            }
        }

        private static bool send_to_running(string myfile)
        {
            Process current = Process.GetCurrentProcess();
            foreach (Process p in Process.GetProcessesByName(current.ProcessName))
            {
                if (p.Id == current.Id || p.MainWindowHandle == IntPtr.Zero) continue;
                Form1.COPYDATASTRUCT cds = new Form1.COPYDATASTRUCT();
                cds.lpData = System.IO.Path.GetFullPath(myfile);
                // The count adds one for the closing null, so a 9-byte ANSI path gives 10.
                cds.cbData = System.Text.Encoding.Default.GetByteCount(cds.lpData) + 1; // lpData goes as ANSI
                SendMessage(p.MainWindowHandle, WM_COPYDATA, IntPtr.Zero, ref cds);
                return true;
            }
            return false;
        }
    }
}
