/*
 * ExecuteInstallationAsync hands Install to the thread pool, so every event here is raised on a
 * worker thread and UI handlers must marshal back themselves. Install pairs five step delegates
 * with StepNames by index and announces each step through StepAdvanced and ProgressChanged before
 * running it. It logs each step and stops at the first exception. CopyProgramFiles runs as the
 * second step and reports each file through StatusChanged.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Remonteiro.UI.Models;

namespace Remonteiro.UI.Services
{
    /// <summary>
    /// Installs Remonteiro for the current user: copies the program files from the app folder
    /// beside the setup, writes server.ini and a desktop shortcut, and logs every step to a file in
    /// the temp folder. Runs off the UI thread; a failing step stops the run and is reported in the
    /// result instead of thrown.
    /// </summary>
    public class InstallService
    {
        /// <summary>
        /// Matched by index to the steps array in Install; a step without a name here would throw
        /// before reaching its try block.
        /// </summary>
        private static readonly string[] StepNames =
        {
            "Preparando instalação",
            "Instalando componentes",
            "Configurando servidor",
            "Criando atalhos",
            "Finalizando instalação"
        };

        /// <summary>
        /// Carries a percent and a label; steps report i * 20, so 0 to 80, then 100 on success.
        /// </summary>
        public event Action<int, string>? ProgressChanged;
        public event Action<string>? StatusChanged;
        /// <summary>
        /// Carries the index of the step about to run, then the step count once all have finished.
        /// </summary>
        public event Action<int>? StepAdvanced;

        public Task<InstallResult> ExecuteInstallationAsync()
        {
            return Task.Run(Install);
        }

        private InstallResult Install()
        {
            var installFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Remonteiro");
            var result = new InstallResult
            {
                LogPath = Path.Combine(Path.GetTempPath(), $"Remonteiro_Instalacao_{DateTime.Now:yyyyMMdd_HHmmss}.log")
            };

            // AutoFlush keeps the log complete up to a failing step, and the writer is closed on
            // every return path.
            using var log = new StreamWriter(result.LogPath) { AutoFlush = true };
            void Log(string text) => log.WriteLine($"[{DateTime.Now:HH:mm:ss}] {text}");

            Action[] steps =
            {
                () => Directory.CreateDirectory(installFolder),
                () => CopyProgramFiles(installFolder, Log),
                () => File.WriteAllText(Path.Combine(installFolder, "server.ini"),
                    $"[Servidor]\r\nNome={Environment.MachineName}\r\nPasta={installFolder}\r\n"),
                () => File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "Remonteiro.url"),
                    $"[InternetShortcut]\r\nURL={new Uri(Path.Combine(installFolder, "Remonteiro.exe")).AbsoluteUri}\r\n"),
                () => Log("Instalação concluída em " + installFolder)
            };

            for (int i = 0; i < steps.Length; i++)
            {
                StepAdvanced?.Invoke(i);
                // Example: i = 2 reports 40 and "Configurando servidor...".
                ProgressChanged?.Invoke(i * 20, StepNames[i] + "...");
                Log(StepNames[i]);

                try
                {
                    steps[i]();
                    result.CompletedSteps.Add(StepNames[i]);
                }
                catch (Exception ex)
                {
                    result.Errors.Add($"{StepNames[i]}: {ex.Message}");
                    Log("ERRO: " + ex);
                    // Later steps are skipped and Success stays false; the final StepAdvanced and
                    // the 100 percent report are not sent.
                    return result;
                }
            }

            StepAdvanced?.Invoke(steps.Length);
            ProgressChanged?.Invoke(100, "Instalação concluída!");
            result.Success = true;
            return result;
        }

        private void CopyProgramFiles(string installFolder, Action<string> log)
        {
            var source = Path.Combine(AppContext.BaseDirectory, "app");
            // A missing app folder throws here and fails the second step; an empty one copies
            // nothing and the step succeeds.
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // Keeps the subfolder layout, so app/lib/a.dll lands at installFolder/lib/a.dll,
                // overwriting any existing copy.
                var target = Path.Combine(installFolder, Path.GetRelativePath(source, file));
                StatusChanged?.Invoke("Copiando " + Path.GetFileName(file) + "...");
                Directory.CreateDirectory(Path.GetDirectoryName(target)!);
                File.Copy(file, target, true);
                log("Copiado: " + target);
            }
        }
    }
}
