/*
 * Runs the installation through InstallService and mirrors its progress into bindable state: an
 * overall percentage, a status line and a fixed list of five steps. Service events are forwarded
 * onto the UI thread. When the run ends, InstallCompleted reports the outcome and result to the
 * owner.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using Remonteiro.UI.Models;
using Remonteiro.UI.Services;

namespace Remonteiro.UI.ViewModels
{
    public class ProgressViewModel : BaseViewModel
    {
        private readonly InstallService _installService;
        private int _overallProgress;
        private string _statusText = "Preparando...";
        private bool _isInstalling;

        public event Action<bool, InstallResult?>? InstallCompleted;

        public ProgressViewModel()
        {
            _installService = new InstallService();
            
            // Step indices raised by StepAdvanced refer to positions in this list.
            Steps = new ObservableCollection<InstallStep>
            {
                new InstallStep { Name = "Preparando instalação" },
                new InstallStep { Name = "Instalando componentes" },
                new InstallStep { Name = "Configurando servidor" },
                new InstallStep { Name = "Criando atalhos" },
                new InstallStep { Name = "Finalizando instalação" }
            };

            _installService.ProgressChanged += (progress, status) =>
            {
                // Dispatcher.Invoke runs the update on the UI thread and waits for it, so bound
                // properties change there whatever thread raised the event.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    OverallProgress = progress;
                    StatusText = status;
                });
            };

            _installService.StatusChanged += (status) =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    StatusText = status;
                });
            };

            _installService.StepAdvanced += (stepIndex) =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    UpdateStepsProgress(stepIndex);
                });
            };
        }

        public ObservableCollection<InstallStep> Steps { get; }

        public int OverallProgress
        {
            get => _overallProgress;
            set
            {
                SetProperty(ref _overallProgress, value);
                // ProgressLabel is derived from OverallProgress, so it is re-announced with it;
                // for example, 42 shows as "42%".
                OnPropertyChanged(nameof(ProgressLabel));
            }
        }

        public string StatusText
        {
            get => _statusText;
            set => SetProperty(ref _statusText, value);
        }

        public bool IsInstalling
        {
            get => _isInstalling;
            set => SetProperty(ref _isInstalling, value);
        }

        public string Title => "Instalando Remonteiro";

        public string ProgressLabel => $"{OverallProgress}%";

        public async Task StartInstallationAsync()
        {
            // Ignores a second call while a run is in progress.
            if (IsInstalling) return;
            
            IsInstalling = true;
            // Marks the first step as in progress and the rest as pending before the service
            // reports anything.
            UpdateStepsProgress(0);

            try
            {
                var result = await _installService.ExecuteInstallationAsync();
                
                // On success every step is forced to completed; on failure the steps keep the
                // state from the last StepAdvanced update.
                if (result.Success)
                {
                    foreach (var step in Steps)
                    {
                        step.State = StepState.Completed;
                        step.Progress = 100;
                        step.Status = "Concluído";
                    }
                }
                
                InstallCompleted?.Invoke(result.Success, result);
            }
            catch (Exception)
            {
                // Any exception is reported as a failure with no result, so the completion page
                // shows the error title with an empty summary.
                InstallCompleted?.Invoke(false, null);
            }
            finally
            {
                // Reset even after an exception, so a later call can start again.
                IsInstalling = false;
            }
        }

        /// <summary>
        /// Steps before currentStep become completed at 100%, the step at it becomes in progress,
        /// and later ones become pending. With currentStep 2, steps 0 and 1 are completed, 2 is in
        /// progress, and 3 and 4 are pending. An index at or past the count marks all steps
        /// completed. Progress is written only for completed steps.
        /// </summary>
        private void UpdateStepsProgress(int currentStep)
        {
            for (int i = 0; i < Steps.Count; i++)
            {
                if (i < currentStep)
                {
                    Steps[i].State = StepState.Completed;
                    Steps[i].Progress = 100;
                    Steps[i].Status = "Concluído";
                }
                else if (i == currentStep)
                {
                    Steps[i].State = StepState.InProgress;
                    Steps[i].Status = "Em andamento...";
                }
                else
                {
                    Steps[i].State = StepState.Pending;
                    Steps[i].Status = "Aguardando...";
                }
            }
        }
    }
}
