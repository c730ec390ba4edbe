/*
 * marketingOptIn is two-way state for the view and raises PropertyChanged on each set. The command
 * reads it only when it executes, so the callback gets the value current at that moment, not the
 * value at construction.
 */
using System.Windows.Input;
using CallaTro.Commands;

namespace CallaTro.ViewModels
{
    /// <summary>
    /// Consent panel: the accept command hands the marketing choice to the callback.
    /// </summary>
    class GDPRViewModel : ViewModelBase
    {
        public delegate void OnAccept(bool marketingOptIn);

        private bool _marketingOptIn;
        public ICommand acceptCommand { get; private set; }

        public bool marketingOptIn
        {
            get => _marketingOptIn;
            set
            {
                _marketingOptIn = value;
                OnPropertyChanged("marketingOptIn");
            }
        }

        public GDPRViewModel(OnAccept onAccept)
        {
            acceptCommand = new DelegateCommand(delegate { onAccept(marketingOptIn); });
        }
    }
}
