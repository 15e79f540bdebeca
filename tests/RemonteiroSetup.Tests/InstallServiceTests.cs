/*
 * Exercises InstallService end to end on the real file system. One test runs all five steps and
 * checks events, written files and log. The other blocks the first step and checks that the run
 * stops and reports it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Remonteiro.UI.Services;
using Xunit;

namespace Remonteiro.UI.Tests
{
    /// <summary>
    /// Runs the real service with HOME pointed at a new temp folder, so that local application
    /// data and the desktop resolve inside it on Linux.
    /// </summary>
    public class InstallServiceTests
    {
        /// <summary>
        /// A fresh folder name per test instance, so the tests never share install or desktop
        /// folders.
        /// </summary>
        private readonly string _home = Path.Combine(Path.GetTempPath(), "remonteiro-" + Guid.NewGuid());

        public InstallServiceTests()
        {
            Environment.SetEnvironmentVariable("HOME", _home);
            // Cleared so that .NET derives both special folders from HOME alone.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            // Created up front so both special folders exist before the service resolves them.
            Directory.CreateDirectory(Path.Combine(_home, ".local", "share"));
            Directory.CreateDirectory(Path.Combine(_home, "Desktop"));
        }

        private string InstallFolder => Path.Combine(_home, ".local", "share", "Remonteiro");

        [Fact]
        public async Task FullRunInstallsProgramSettingsAndShortcut()
        {
            var service = new InstallService();
            var steps = new List<int>();
            var lastProgress = -1;
            service.StepAdvanced += steps.Add;
            service.ProgressChanged += (progress, _) => lastProgress = progress;

            var result = await service.ExecuteInstallationAsync();

            Assert.True(result.Success);
            // Indices 0 to 4 for the five steps, then 5 for the final advance after the last step.
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, steps);
            // The last report is the completion value 100, not the 80 of the fifth step.
            Assert.Equal(100, lastProgress);
            Assert.Equal(5, result.CompletedSteps.Count);
            // Passes only if the app folder beside the test binaries holds Remonteiro.exe, since
            // that is where the copy step reads from.
            var program = Path.Combine(InstallFolder, "Remonteiro.exe");
            Assert.True(File.Exists(program));
            Assert.Contains("Nome=" + Environment.MachineName, File.ReadAllText(Path.Combine(InstallFolder, "server.ini")));
            Assert.Contains("URL=" + new Uri(program).AbsoluteUri, File.ReadAllText(Path.Combine(_home, "Desktop", "Remonteiro.url")));
            var log = File.ReadAllText(result.LogPath!);
            Assert.Contains("Instalando componentes", log);
            Assert.Contains("Finalizando instalação", log);
        }

        [Fact]
        public async Task FailingStepStopsTheRunAndReportsIt()
        {
            // A plain file where the install folder belongs makes the first step's CreateDirectory
            // throw.
            File.WriteAllText(InstallFolder, "not a folder");
            var service = new InstallService();
            var steps = new List<int>();
            service.StepAdvanced += steps.Add;

            var result = await service.ExecuteInstallationAsync();

            Assert.False(result.Success);
            Assert.StartsWith("Preparando instalação", Assert.Single(result.Errors));
            // Only index 0 is announced, proving that no later step started.
            Assert.Equal(new[] { 0 }, steps);
            // The log still exists, because it is opened before any step runs.
            Assert.True(File.Exists(result.LogPath));
        }
    }
}
