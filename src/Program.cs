/*
 * Starts the application: reads the screen's horizontal and vertical DPI into static fields, reads
 * the file version of DREVO.exe, and runs Form0 only when no other process already holds the named
 * mutex.
 */
using System;
using System.Threading;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows.Forms;
using DREVO.Properties;
using System.Runtime.InteropServices;

namespace DREVO
{
    static class Program
    {
        const int LOGPIXELSX = 88;
        const int LOGPIXELSY = 90;
        public static int DPI_x;
        public static int DPI_y;
        public static string LocalVersion;
        public static string ServerVersion;

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);

        [STAThread]
        static void Main()
        {
            // A zero window handle asks GetDC for the screen's device context, which GetDeviceCaps
            // reads below.
            IntPtr desktopHdc = GetDC(IntPtr.Zero);
            
            //Now see what is the resolution -
            DPI_x = GetDeviceCaps(desktopHdc, LOGPIXELSX);
            DPI_y = GetDeviceCaps(desktopHdc, LOGPIXELSY);
            bool onlyInstance;

            // The relative path resolves against the current directory, and any failure leaves
            // LocalVersion null.
            try
            {
                FileVersionInfo app = FileVersionInfo.GetVersionInfo("DREVO.exe");
                LocalVersion = app.FileVersion;
            }
            catch{ }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // onlyInstance is true only if this call created the mutex, so a second launch exits
            // without showing a form.
            using (Mutex mutex = new Mutex(false, "DREVO.Mutex", out onlyInstance))
            {
                if (onlyInstance)
                    Application.Run(new Form0());
            }
        }
    }
}
