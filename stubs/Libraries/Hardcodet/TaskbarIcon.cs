// Stand-in for Hardcodet.NotifyIcon.Wpf's TaskbarIcon, which NuGet doesn't serve: the same tray icon
// comes from the served package H.NotifyIcon.Wpf under another namespace.
namespace Hardcodet.Wpf.TaskbarNotification
{
    public class TaskbarIcon : H.NotifyIcon.TaskbarIcon
    {
        public TaskbarIcon()
        {
            // This icon lives in the application's resources, which H.NotifyIcon only shows once
            // it is force-created.
            ForceCreate(false);
        }

        public void ShowBalloonTip(string title, string message, BalloonIcon symbol)
        {
            ShowNotification(title, message, (H.NotifyIcon.Core.NotificationIcon)symbol);
        }
    }
}
