namespace CallaTro.ViewModels
{
    /// <summary>
    /// Base of the screens that show an error text and, where a load failed, a retry button.
    /// </summary>
    class ErrorViewModel : ViewModelBase
    {
        private string _error;
        private bool _retryVisible;

        public string error
        {
            get => _error;
            set
            {
                _error = value;
                OnPropertyChanged("error");
            }
        }

        public bool retryVisible
        {
            get => _retryVisible;
            set
            {
                _retryVisible = value;
                OnPropertyChanged("retryVisible");
            }
        }
    }
}
