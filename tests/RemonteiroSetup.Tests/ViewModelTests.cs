using Remonteiro.UI.Models;
using Remonteiro.UI.ViewModels;
using Xunit;

namespace Remonteiro.UI.Tests
{
    /// <summary>
    /// Checks the welcome and completion view models through their commands and properties alone.
    /// The start command should raise InstallStarted, and SetResult should switch texts and summary
    /// between success and failure. The OK command should raise CloseRequested.
    /// </summary>
    public class ViewModelTests
    {
        [Fact]
        public void StartInstallCommandRaisesInstallStarted()
        {
            var welcome = new WelcomeViewModel();
            var started = false;
            welcome.InstallStarted += () => started = true;

            welcome.StartInstallCommand.Execute(null);

            Assert.True(started);
        }

        [Fact]
        public void SetResultShowsSuccessThenFailureAndKeepsLogPath()
        {
            var complete = new CompleteViewModel();
            // Before any result there is no log path, and the open-log command is expected to be
            // disabled.
            Assert.False(complete.OpenLogCommand.CanExecute(null));

            var success = new InstallResult { Success = true, LogPath = "/tmp/instalacao.log" };
            success.CompletedSteps.Add("Criando atalhos");
            complete.SetResult(true, success);

            Assert.Equal("✓ SUCESSO!", complete.Title);
            Assert.Equal("Instalação concluída com sucesso!", complete.Message);
            Assert.Equal("OK", complete.OkButtonText);
            // Completed step names are expected back with a check-mark prefix.
            Assert.Equal(new[] { "✓ Criando atalhos" }, complete.SummaryItems);
            Assert.True(complete.OpenLogCommand.CanExecute(null));

            // This result sets no LogPath, yet the earlier path is expected to remain afterwards,
            // so SetResult must not replace it with null.
            var failure = new InstallResult();
            failure.Errors.Add("Preparando instalação: acesso negado");
            complete.SetResult(false, failure);

            Assert.False(complete.IsSuccess);
            Assert.Equal("✗ ERRO", complete.Title);
            Assert.Equal("A instalação não foi concluída corretamente.", complete.Message);
            Assert.Equal("Fechar", complete.OkButtonText);
            // On failure the summary is expected to list the errors with a cross prefix, not the
            // completed steps.
            Assert.Equal(new[] { "✗ Preparando instalação: acesso negado" }, complete.SummaryItems);
            Assert.Equal("/tmp/instalacao.log", complete.LogPath);
            Assert.True(complete.HasLogPath);
        }

        [Fact]
        public void OkCommandRaisesCloseRequested()
        {
            var complete = new CompleteViewModel();
            var closed = false;
            complete.CloseRequested += () => closed = true;

            complete.OkCommand.Execute(null);

            Assert.True(closed);
        }
    }
}
