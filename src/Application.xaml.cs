/*
 * Startup and lifetime control for a tray-based client. It allows only one running instance by
 * holding a global named mutex, then registers messenger handlers for login, logout and VPN state
 * changes before choosing the first screen from the session. Login and an existing session both go
 * through initTaskbarIcon and, when the show-as-window preference is set, initAppWindow. The
 * startHidden flag from /autostart suppresses the first window show and the startup balloon. On
 * exit the VPN is disconnected and the tray icon is disposed.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using Hardcodet.Wpf.TaskbarNotification;
using CallaTro.Utils;
using CallaTro.Utils.Messages;
using MyToolkit.Messaging;
using System.Windows.Controls.Primitives;
using CallaTro.UserControls;
using CallaTro.ViewModels;
using CallaTro.TigerServiceReference;
using System.IO;
using System.Drawing;
using AutoUpdaterDotNET;

namespace CallaTro
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class Application : System.Windows.Application
    {
        /// <summary>
        /// Owned from startup until the process ends; it is set to null when another instance
        /// already holds the name.
        /// </summary>
        Mutex _mutex;

        public TaskbarIcon tb;
        AppWindow aw;

        /// <summary>
        /// Suffix of the global mutex name; any process opening the same name is treated as the
        /// running instance.
        /// </summary>
        static string appGuid = "0137cc77-d27c-48ee-b803-6ecde47f47a0";
        /// <summary>
        /// Set by /autostart and cleared by the first initAppWindow call, so only the first window
        /// created stays hidden.
        /// </summary>
        private bool startHidden = false;

        protected override void OnStartup(StartupEventArgs e)
        {
            Exceptionless.ExceptionlessWpfExtensions.Register(Exceptionless.ExceptionlessClient.Default, true);
            if (e.Args != null && e.Args.Contains("/autostart"))
            {
                startHidden = true;
            }

            bool mutexCreated;
            // With initiallyOwned true, mutexCreated is false when another process already created
            // the name, so this instance shuts down before base startup or init run.
            _mutex = new Mutex(true, @"Global\" + appGuid, out mutexCreated);
            if (!mutexCreated)
            {
                _mutex = null;
                System.Windows.Application.Current.Shutdown();
                return;
            }

            base.OnStartup(e);
            init();
        }

        private async void init()
        {
            AutoUpdater.Start("https://updates.example/download/update.xml");

            // Handlers are registered before the session check, so a login or logout that happens
            // after startup is still handled.
            Messenger.Default.Register<LoginSuccess>(this, (LoginSuccess msg) =>
            {
                // Show-as-window mode gives the icon a left-click command that restores the
                // window; otherwise the icon gets a popup and the tutorial window opens.
                initTaskbarIcon(!Session.getPrefShowAsWindow());

                if (Session.getPrefShowAsWindow())
                {
                    initAppWindow();
                }
                else
                {
                    TutorialWindow window = new TutorialWindow();
                    window.Show();
                }
            });

            Messenger.Default.Register<LogoutMessage>(this, (LogoutMessage o) =>
            {
                if (tb != null)
                {
                    if (tb.TrayPopup != null)
                    {
                        // The open popup is closed before it is detached. The icon is hidden
                        // rather than disposed, so a later login reuses the same resource
                        // instance.
                        tb.TrayPopupResolved.IsOpen = false;
                        tb.TrayPopup = null;
                    }
                    tb.Visibility = Visibility.Hidden;
                }

                if (aw != null)
                {
                    aw.Close();
                    aw = null;
                }

                initStartWindow();
            });

            Messenger.Default.Register<VPNConnectionState>(this, (VPNConnectionState msg) =>
            {
                if (tb != null)
                {
                    ConnectionStatusBalloon balloon = new ConnectionStatusBalloon();

                    // A balloon appears only when the message carries a server, but the icon is
                    // swapped either way. Other states leave the icon unchanged.
                    if (msg.connectionState == ConnectionState.CONNECTED)
                    {
                        if (msg.server != null)
                        {
                            balloon.DataContext = new VPNConnectionStateViewModel(true, msg.server.serverName);

                            tb.ShowCustomBalloon(balloon, PopupAnimation.Fade, 5000);
                        }
                        tb.Icon = new Icon(
                            Application.GetResourceStream(new Uri("/Assets/Icon/connected-icon.ico", UriKind.Relative))
                            .Stream);
                    }
                    else if (msg.connectionState == ConnectionState.DISCONNECTED)
                    {
                        if (msg.server != null)
                        {
                            balloon.DataContext = new VPNConnectionStateViewModel(false, msg.server.serverName);

                            tb.ShowCustomBalloon(balloon, PopupAnimation.Fade, 5000);
                        }
                        tb.Icon = new Icon(
                            Application.GetResourceStream(new Uri("/Assets/Icon/disconnected-icon.ico", UriKind.Relative))
                            .Stream);
                    }
                }

            });

            if (!(Session.isLoggedIn()))
            {
                initStartWindow();
            }
            else
            {
                initTaskbarIcon(!Session.getPrefShowAsWindow());

                if (Session.getPrefShowAsWindow())
                {
                    initAppWindow();
                }
            }

            PlatformInfoProvider pip = new PlatformInfoProvider();

            Console.WriteLine("Proccessor ID: " + pip.getDeviceId());
        }

        private void initStartWindow()
        {
            MainWindow window = new MainWindow();
            window.Show();
        }

        private void initAppWindow()
        {
            aw = new AppWindow();
            if (!startHidden)
            {
                aw.Show();
            }
            startHidden = false;
        }

        /// <summary>
        /// Each call with withPopup true attaches a new TrayPopup. With false it installs a command
        /// that shows, activates and un-minimizes aw when aw exists.
        /// </summary>
        public void initTaskbarIcon(bool withPopup = true)
        {
            if (tb == null)
            {
                // The resource is looked up only on the first call; later logins reuse the same
                // icon object.
                tb = (TaskbarIcon)FindResource("taskbarIcon");
            }
            if (withPopup)
            {
                tb.TrayPopup = new TrayPopup();
            }
            else
            {
                tb.LeftClickCommand = new Commands.DelegateCommand(o =>
                {
                    if (aw != null)
                    {
                        aw.Show();
                        aw.Activate();
                        aw.WindowState = WindowState.Normal;
                    }
                });
            }
            tb.Visibility = Visibility.Visible;
            // The icon is reset to the disconnected image on every call, whatever the current VPN
            // state.
            tb.Icon = new Icon(
                            Application.GetResourceStream(new Uri("/Assets/Icon/disconnected-icon.ico", UriKind.Relative))
                            .Stream);
            // Any exception from reading the preference or showing the balloon is swallowed, so
            // icon setup still counts as complete.
            try
            {
                if (!Session.getPrefHideStartupBalloon() && !startHidden)
                {
                    tb.ShowBalloonTip("I'm down here!", "Click the tray icon to open the app", Hardcodet.Wpf.TaskbarNotification.BalloonIcon.Info);
                }
            }
            catch (Exception)
            {
            }
        }

        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            Shutdown();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // The VPN is disconnected first, while the tray icon still exists, and the icon is
            // disposed afterwards.
            VPNConnection.Instance.disconnect();
            if (tb != null)
            {
                tb.Dispose();
            }
            new Log(Constants.TIGER_LOG, true);
            base.OnExit(e);
        }
    }
}
