/*
 * Holds one installation run's outcome: success flag, finished step names, error messages and log
 * file path.
 */
using System.Collections.Generic;

namespace Remonteiro.UI.Models
{
    public class InstallResult
    {
        public bool Success { get; set; }
        public List<string> CompletedSteps { get; } = new List<string>();
        public List<string> Errors { get; } = new List<string>();
        public string? LogPath { get; set; }
    }
}
