/*
 * Backs the troubleshooting screen. One command opens a VPN status page and the other a help guide
 * in the system's default handler via Process.Start, each ignoring any failure to launch, and the
 * screen view is tracked on creation.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;
using CallaTro.Commands;
using CallaTro.TigerServiceReference;
using CallaTro.Utils;

namespace CallaTro.ViewModels
{
    internal class TroubleshootingViewModel : ViewModelBase
    {
        public ICommand vpnStatusCommand { get; private set; }
        public ICommand helpCommand { get; private set; }
        public MainPopupViewModel mpvm { get; private set; }

        public TroubleshootingViewModel(MainPopupViewModel mpvm)
        {
            this.mpvm = mpvm;
            vpnStatusCommand = new DelegateCommand(delegate
            {
                try
                {
                    Process.Start("https://l.callatro.example/2GXvdib");
                }
                catch (Exception)
                {
                }
            });
            helpCommand = new DelegateCommand(delegate
            {
                try
                {
                    Process.Start("http://guide.callatro.example");
                }
                catch (Exception)
                {
                }
            });
            AnalyticsManager.Instance.trackScreenView("TroubleshootingScreen");
        }
    }
}
