/*
 * Backs the final page by turning an install outcome into a title, message, button caption and a
 * list of summary lines, and exposes commands to close or open the log. SetResult fills every
 * bound property in one call. OK raises CloseRequested for the owner to handle, and the log is
 * opened in Notepad once a path is known.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows.Input;
using Remonteiro.UI.Models;

namespace Remonteiro.UI.ViewModels
{
    public class CompleteViewModel : BaseViewModel
    {
        private bool _isSuccess;
        private string _title = string.Empty;
        private string _message = string.Empty;
        private string _logPath = string.Empty;
        private string _okButtonText = "OK";
        
        /// <summary>
        /// Raised by OkCommand; the view model closes nothing itself, so a subscriber must act on
        /// it.
        /// </summary>
        public event Action? CloseRequested;

        public CompleteViewModel()
        {
            OkCommand = new RelayCommand(_ => CloseRequested?.Invoke());
            // Enabled only while LogPath holds a non-empty path.
            OpenLogCommand = new RelayCommand(_ => OpenLog(), _ => !string.IsNullOrEmpty(LogPath));
            
            SummaryItems = new ObservableCollection<string>();
        }

        public ICommand OkCommand { get; }
        public ICommand OpenLogCommand { get; }
        
        public ObservableCollection<string> SummaryItems { get; }

        public bool IsSuccess
        {
            get => _isSuccess;
            set => SetProperty(ref _isSuccess, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        public string LogPath
        {
            get => _logPath;
            set
            {
                SetProperty(ref _logPath, value);
                // HasLogPath is computed from LogPath, so its change must be announced here or
                // bindings to it would stay stale.
                OnPropertyChanged(nameof(HasLogPath));
            }
        }

        public bool HasLogPath => !string.IsNullOrEmpty(LogPath);

        public string OkButtonText
        {
            get => _okButtonText;
            set => SetProperty(ref _okButtonText, value);
        }

        /// <summary>
        /// Clears earlier summary lines first, so repeated calls don't pile up. On success,
        /// completed steps become lines like "✓ step"; otherwise errors become "✗ error". A null
        /// result leaves the list empty, and a null LogPath keeps whatever path was set before.
        /// </summary>
        public void SetResult(bool success, InstallResult? result = null)
        {
            IsSuccess = success;
            SummaryItems.Clear();
            
            if (success)
            {
                Title = "✓ SUCESSO!";
                Message = "Instalação concluída com sucesso!";
                OkButtonText = "OK";
                
                if (result?.CompletedSteps != null)
                {
                    foreach (var step in result.CompletedSteps)
                    {
                        SummaryItems.Add($"✓ {step}");
                    }
                }
            }
            else
            {
                Title = "✗ ERRO";
                Message = "A instalação não foi concluída corretamente.";
                OkButtonText = "Fechar";
                
                if (result?.Errors != null)
                {
                    foreach (var error in result.Errors)
                    {
                        SummaryItems.Add($"✗ {error}");
                    }
                }
            }
            
            if (result?.LogPath != null)
            {
                LogPath = result.LogPath;
            }
        }

        private void OpenLog()
        {
            try
            {
                // Passes the path as Notepad's argument; if the process fails to start, the page
                // stays as it is.
                Process.Start("notepad.exe", LogPath);
            }
            catch
            {
                // Ignore errors
            }
        }
    }
}
