/*
 * Finds open windows of a given type, optionally matched by Name, and computes centre points from
 * window bounds and the desktop work area. Centring moves a window so its middle sits at half the
 * work area's width and height. It also closes every open window, keeps a page's state-change
 * handler only while the page is loaded, and reads the system's display name through a management
 * query. Window lookups read Application.Current, so they need a running WPF application.
 */
using System;
using System.Linq;
using System.Management;
using System.Windows;
using MelmeZo.Events;
using MelmeZo.Events.EventArgs;

namespace MelmeZo.Helpers
{
    public static class WindowHelpers
    {
        /// <summary>
        /// A null or empty name returns the first open window of type T; otherwise the first whose
        /// Name matches exactly and case-sensitively, or null if none does.
        /// </summary>
        public static T? GetOpenWindow<T>(string name = "") where T : Window
        {
            if (string.IsNullOrEmpty(name))
                return Application.Current.Windows.OfType<T>().FirstOrDefault();

            return Application.Current.Windows.OfType<T>().Where(w => w.Name.Equals(name)).FirstOrDefault();
        }

        public static bool IsWindowOpen<T>(string name = "") where T : Window
        {
            if (string.IsNullOrEmpty(name))
                return Application.Current.Windows.OfType<T>().Any();

            return Application.Current.Windows.OfType<T>().Any(w => w.Name.Equals(name));
        }

        /// <summary>
        /// A call with no argument binds here rather than to the optional-parameter overload; First
        /// throws when no T window is open, and that is caught to return null.
        /// </summary>
        public static Window? IsWindowOpen<T>() where T : Window
        {
            try
            {
                return Application.Current.Windows.OfType<T>().First();
            }
            catch
            {
                return null;
            }
        }

        // -- Positioning Helpers
        public static Point CenterPoint(this Window window)
        {
            var x = window.Left + (window.Width / 2);
            var y = window.Top + (window.Height / 2);

            return new Point(x, y);
        }

        public static Point ScreenCenterPoint()
        {
            var workingArea = SystemParameters.WorkArea;
            // Example: a 1920x1040 work area gives (960, 520).
            var screenCenterX = workingArea.Width / 2;
            var screenCenterY = workingArea.Height / 2;

            return new Point(screenCenterX, screenCenterY);
        }

        public static void PositionToCenterScreen(this Window window)
        {
            var workingArea = SystemParameters.WorkArea;
            var screenCenterX = workingArea.Width / 2;
            var screenCenterY = workingArea.Height / 2;

            // Example: an 800x600 window in a 1920x1040 work area gets Left 560 and Top 220.
            var x = screenCenterX - (window.Width / 2);
            var y = screenCenterY - (window.Height / 2);

            window.Left = x;
            window.Top = y;
        }

        /// <summary>
        /// Takes the handler off the state-change event while the page is unloaded, so a page the
        /// user has left stops handling changes and can be collected, and puts it back when the
        /// page is loaded again.
        /// </summary>
        public static void FollowStateChangesWhileLoaded(this FrameworkElement page, StateChangeEvent stateChange, EventHandler<StateChangeArgs> handler)
        {
            page.Loaded += (sender, args) => { stateChange.StateChangeHandler -= handler; stateChange.StateChangeHandler += handler; };
            page.Unloaded += (sender, args) => stateChange.StateChangeHandler -= handler;
        }

        public static void CloseAllWindows()
        {
            foreach (Window window in Application.Current.Windows)
                window.Close();
        }

        /// <summary>
        /// Gets the operating system's friendly name, such as Windows 10 or Windows 11.
        /// </summary>
        public static string FriendlyName(this OperatingSystem operatingSystem)
        {
            string friendlyName = string.Empty;

            using ManagementObjectSearcher searcher =
                new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem");
            using ManagementObjectCollection results = searcher.Get();

            // Only the first result's Caption is kept; with no results the empty string is
            // returned.
            foreach (ManagementObject os in results)
            {
                using (os)
                    friendlyName = os["Caption"].ToString();
                break;
            }
            
            return friendlyName;
        }
    }
}
