// Stand-in for Hardcodet.NotifyIcon.Wpf (not served here): its TaskbarIcon name over
// H.NotifyIcon.Wpf, which does the work.
namespace Hardcodet.Wpf.TaskbarNotification
{
    public class TaskbarIcon : H.NotifyIcon.TaskbarIcon
    {
    }
}
