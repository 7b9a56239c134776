/*
 * Makes a maximized WPF window fill the work area of the monitor it is on, which is the monitor
 * minus the taskbar and any docked bars. RepairWpfWindowFullScreenBehavior attaches two handlers.
 * Once the native window exists, the first adds WindowProc as a message hook; the second lifts
 * MaxHeight on each maximize. WindowProc answers the system's size-limit query: it reads the
 * nearest monitor's bounds through MonitorFromWindow and GetMonitorInfo, then writes the work area
 * into the MINMAXINFO that lParam points to.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace ContactTechnicalSupport.CommonHelp
{
    /// <summary>
    /// Keeps a maximized window to the work area of its monitor, whatever its MaxHeight in the
    /// Normal state.
    /// </summary>
    public class FullScreenManager
    {
        /// <summary>
        /// Windows sends this message before a window is sized or maximized, with lParam pointing
        /// to a MINMAXINFO it will read back.
        /// </summary>
        private const int WM_GETMINMAXINFO = 0x0024;
        /// <summary>
        /// A window lying off every monitor still gets the closest one, so there is always a
        /// monitor to ask.
        /// </summary>
        private const int MONITOR_DEFAULTTONEAREST = 2;

        /// <summary>
        /// Sequential layout with fields in this order matches the native struct (five two-int
        /// points), so Marshal can copy it to and from lParam.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MINMAXINFO
        {
            public Win32.POINT ptReserved;
            public Win32.POINT ptMaxSize;
            public Win32.POINT ptMaxPosition;
            public Win32.POINT ptMinTrackSize;
            public Win32.POINT ptMaxTrackSize;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// rcMonitor is the monitor's full rectangle and rcWork its work area, both in
        /// virtual-screen coordinates.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MONITORINFO
        {
            public int cbSize;
            public RECT rcMonitor;
            public RECT rcWork;
            public int dwFlags;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromWindow(IntPtr hwnd, int dwFlags);

        [DllImport("user32.dll")]
        private static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO lpmi);

        public static void RepairWpfWindowFullScreenBehavior(Window window)
        {
            // The window handle exists only from SourceInitialized on, so the hook can't be added
            // earlier.
            window.SourceInitialized += (s, e) =>
            {
                // WindowProc keeps no state and takes the monitor from the hwnd it is given, so
                // one static method can serve several windows.
                HwndSource.FromHwnd(new WindowInteropHelper(window).Handle).AddHook(WindowProc);
            };
            // The layout would still keep to MaxHeight, so it is lifted while maximized.
            window.StateChanged += (s, e) =>
            {
                if (window.WindowState == WindowState.Maximized)
                    window.MaxHeight = double.PositiveInfinity;
            };
        }

        private static IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_GETMINMAXINFO)
            {
                IntPtr monitor = MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);
                MONITORINFO info = new MONITORINFO();
                // GetMonitorInfo needs cbSize set to the struct's size before the call.
                info.cbSize = Marshal.SizeOf(typeof(MONITORINFO));
                // On failure handled stays false, and the system's own limits apply.
                if (GetMonitorInfo(monitor, ref info))
                {
                    MINMAXINFO mmi = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));
                    // The maximized position is relative to the monitor's corner: a 48-pixel
                    // taskbar on the left gives rcWork.Left 48 minus rcMonitor.Left 0, so X is 48.
                    mmi.ptMaxPosition.X = info.rcWork.Left - info.rcMonitor.Left;
                    mmi.ptMaxPosition.Y = info.rcWork.Top - info.rcMonitor.Top;
                    // A work area of 0,0 to 1920,1040 gives a maximized size of 1920 by 1040.
                    mmi.ptMaxSize.X = info.rcWork.Right - info.rcWork.Left;
                    mmi.ptMaxSize.Y = info.rcWork.Bottom - info.rcWork.Top;
                    // Drag-resizing is capped at the same size, so the window can't be stretched
                    // past the work area.
                    mmi.ptMaxTrackSize = mmi.ptMaxSize;
                    Marshal.StructureToPtr(mmi, lParam, true);
                    // With handled set, the message counts as answered and IntPtr.Zero is its
                    // result.
                    handled = true;
                }
            }
            return IntPtr.Zero;
        }
    }
}
