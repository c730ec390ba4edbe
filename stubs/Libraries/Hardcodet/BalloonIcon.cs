// Stand-in for Hardcodet.NotifyIcon.Wpf's BalloonIcon; its values are those of
// H.NotifyIcon.Core.NotificationIcon, to which TaskbarIcon casts it.
namespace Hardcodet.Wpf.TaskbarNotification
{
    public enum BalloonIcon
    {
        None,
        Info,
        Warning,
        Error
    }
}
