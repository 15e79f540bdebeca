/*
 * Supplies the welcome page's fixed texts and a start command that raises InstallStarted for the
 * owner to react to.
 */
using System;
using System.Windows.Input;

namespace Remonteiro.UI.ViewModels
{
    public class WelcomeViewModel : BaseViewModel
    {
        public event Action? InstallStarted;

        public WelcomeViewModel()
        {
            StartInstallCommand = new RelayCommand(_ => StartInstallation());
        }

        public string Title => "Bem-vindo ao Instalador";
        public string Subtitle => "Remonteiro - Acesso Remoto";
        public string Description => "Este instalador configurará automaticamente o Remonteiro no seu computador.";
        public string Version => "Versão " + (System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString(3) ?? "1.0.0");
        public string ButtonText => "▶ INICIAR INSTALAÇÃO";

        public ICommand StartInstallCommand { get; }

        private void StartInstallation()
        {
            InstallStarted?.Invoke();
        }
    }
}
