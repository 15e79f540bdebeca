using Remonteiro.UI.ViewModels;

namespace Remonteiro.UI.Models
{
    /// <summary>
    /// One step of the progress page; it raises property changes, since ProgressViewModel updates
    /// the steps while the page shows them.
    /// </summary>
    public class InstallStep : BaseViewModel
    {
        private StepState _state;
        private int _progress;
        private string _status = string.Empty;

        public string Name { get; set; } = string.Empty;

        public StepState State
        {
            get => _state;
            set => SetProperty(ref _state, value);
        }

        public int Progress
        {
            get => _progress;
            set => SetProperty(ref _progress, value);
        }

        public string Status
        {
            get => _status;
            set => SetProperty(ref _status, value);
        }
    }
}
