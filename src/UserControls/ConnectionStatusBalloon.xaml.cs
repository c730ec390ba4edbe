using System.Windows.Controls;

namespace CallaTro.UserControls
{
    /// <summary>
    /// The tray balloon that tells of a connection made or ended; its DataContext is a
    /// VPNConnectionStateViewModel.
    /// </summary>
    public partial class ConnectionStatusBalloon : UserControl
    {
        public ConnectionStatusBalloon()
        {
            InitializeComponent();
        }
    }
}
