/*
 * Backs the report form. doSubmitReport sends the user's feedback together with the collected log
 * text through Net and sets isLoading during the call. On success it runs the popup's
 * troubleshooting command to move to that screen.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using MyToolkit.Messaging;
using CallaTro.Commands;
using CallaTro.TigerServiceReference;
using CallaTro.Utils;
using CallaTro.Utils.Messages;

namespace CallaTro.ViewModels
{
    internal class SubmitReportViewModel : ViewModelBase
    {
        private bool _isLoading;
        public ICommand doSubmitReportCommand { get; private set; }
        public MainPopupViewModel mpvm { get; private set; }
        public string feedback { get; set; }

        public bool isLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                OnPropertyChanged("isLoading");
            }
        }

        /// <summary>
        /// Re-read on every get. Joins the service's OpenVPN log with the local callatro.log, and
        /// any failure in either returns null rather than part of the text.
        /// </summary>
        public string log
        {
            get
            {
                try
                {
                    TigerServiceClient tigerServiceClient = new TigerServiceClient();
                    // reset false keeps the existing log instead of truncating it before reading.
                    Log log = new Log(Constants.TIGER_LOG, false);
                    string tigerLog = log.read();
                    string openVpnLog = tigerServiceClient.getLog();
                    tigerServiceClient.Close();
                    // The OpenVPN section comes first, then the local log, each under a banner
                    // line.
                    return "===== OPENVPN LOG =====\r\n\r\n" + openVpnLog + "\r\n\r\n===== TIGER LOG =====\r\n\r\n" + tigerLog;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Submit report: cannot read log; reason: " + ex.Message);
                }

                return null;
            }
        }

        public SubmitReportViewModel(MainPopupViewModel mpvm)
        {
            this.mpvm = mpvm;
            doSubmitReportCommand = new DelegateCommand(delegate { doSubmitReport(); });
            AnalyticsManager.Instance.trackScreenView("SubmitReportScreen");
        }

        /// <summary>
        /// log is evaluated as an argument, so the service query and file read run before
        /// submitReport starts, and a null log is sent if they fail. A failed submit is ignored and
        /// the form stays.
        /// </summary>
        private async void doSubmitReport()
        {
            isLoading = true;
            await Net.Instance.submitReport(feedback, log, delegate { mpvm.showTroubleshootingCommand.Execute(null); }, delegate { });
            isLoading = false;
        }
    }
}
