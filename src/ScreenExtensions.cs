/*
 * Adds a GetDpi extension to Screen that asks Windows for that screen's DPI. It takes a point just
 * inside the screen's top-left corner and maps it to a monitor handle. It then queries that handle
 * for the requested kind of DPI and returns both axes through out parameters.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DREVO
{
    public static class ScreenExtensions
    {
        public enum DpiType
        {
            Effective = 0,
            Angular = 1,
            Raw = 2,
        }

        [DllImport("User32.dll")]
        private static extern IntPtr MonitorFromPoint([In] System.Drawing.Point pt, [In] uint dwFlags);
        [DllImport("Shcore.dll")]
        private static extern IntPtr GetDpiForMonitor([In] IntPtr hmonitor, [In] DpiType dpiType, out int dpiX, out int dpiY);

        public static void GetDpi(this System.Windows.Forms.Screen screen, DpiType dpiType, out int dpiX, out int dpiY)
        {
            var point = new System.Drawing.Point(screen.Bounds.Left + 1, screen.Bounds.Top + 1);
            // Flag 2 is MONITOR_DEFAULTTONEAREST, so a point that lies on no monitor still
            // resolves to the nearest one.
            var monitorHandle = MonitorFromPoint(point, 2/*MONITOR_DEFAULTTONEAREST*/);
            GetDpiForMonitor(monitorHandle, dpiType, out dpiX, out dpiY);
        }
    }
}
