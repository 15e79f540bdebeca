/*
 * Drives the installer's page flow from welcome to progress to completion. It swaps CurrentPage in
 * response to events from the three page view models and shuts the application down on close.
 */
using System.Windows;
using System.Windows.Input;

namespace Remonteiro.UI.ViewModels
{
    public class MainViewModel : BaseViewModel
    {
        private BaseViewModel _currentPage;
        private readonly WelcomeViewModel _welcomePage;
        private readonly ProgressViewModel _progressPage;
        private readonly CompleteViewModel _completePage;

        /// <summary>
        /// Each null argument is replaced by a new instance in the other constructor.
        /// </summary>
        public MainViewModel() : this(null, null, null)
        {
        }

        public MainViewModel(WelcomeViewModel welcomePage, ProgressViewModel progressPage, CompleteViewModel completePage)
        {
            _welcomePage = welcomePage ?? new WelcomeViewModel();
            _progressPage = progressPage ?? new ProgressViewModel();
            _completePage = completePage ?? new CompleteViewModel();
            
            _currentPage = _welcomePage;

            CloseCommand = new RelayCommand(_ => Application.Current.Shutdown());
            
            _welcomePage.InstallStarted += OnInstallStarted;
            _progressPage.InstallCompleted += OnInstallCompleted;
            _completePage.CloseRequested += OnCloseRequested;
        }

        public ICommand CloseCommand { get; }

        public BaseViewModel CurrentPage
        {
            get => _currentPage;
            set => SetProperty(ref _currentPage, value);
        }

        private void OnInstallStarted()
        {
            CurrentPage = _progressPage;
            // The returned task is not awaited here; the outcome comes back through
            // InstallCompleted, which calls OnInstallCompleted.
            _progressPage.StartInstallationAsync();
        }

        private void OnInstallCompleted(bool success, Models.InstallResult? result)
        {
            // Results are set before the page switch, so the completion page already shows its
            // final values when it appears.
            _completePage.SetResult(success, result);
            CurrentPage = _completePage;
        }

        private void OnCloseRequested()
        {
            Application.Current.Shutdown();
        }
    }
}
