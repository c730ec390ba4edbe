/*
 * Window opened after login when the show-as-window preference is off; its button closes it, and
 * the code-behind has no other logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace CallaTro
{
    /// <summary>
    /// Interaction logic for TutorialWindow.xaml
    /// </summary>
    public partial class TutorialWindow : System.Windows.Window
    {
        public TutorialWindow()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
