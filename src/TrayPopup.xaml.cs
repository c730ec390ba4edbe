/*
 * Code-behind for the tray icon's popup content, which Application attaches in popup mode; it only
 * loads its markup.
 */
using System.Windows;
using System.Windows.Controls;
using CallaTro.Utils;

namespace CallaTro
{
    /// <summary>
    /// Interaction logic for TrayPopup.xaml
    /// </summary>
    public partial class TrayPopup : System.Windows.Controls.UserControl
    {
        public TrayPopup()
        {
            InitializeComponent();
        }
    }
}
