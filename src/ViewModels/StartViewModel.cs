/*
 * Holds the start screen's two navigation commands, which are supplied by the owner. The
 * parameterless constructor leaves both commands null and, unlike the other constructor, records
 * no screen view.
 */
using System.Windows.Input;
using CallaTro.Commands;
using CallaTro.Utils;

namespace CallaTro.ViewModels
{
    class StartViewModel : ViewModelBase
    {
        public StartViewModel() { }

        public StartViewModel(ICommand showLoginCommand, ICommand showRegisterCommand)
        {
            this.showLoginCommand = showLoginCommand;
            this.showRegisterCommand = showRegisterCommand;
            AnalyticsManager.Instance.trackScreenView("StartScreen");
        }

        public ICommand showLoginCommand { get; private set; }
        public ICommand showRegisterCommand { get; private set; }
    }
}
