/*
 * Sets Brazilian Portuguese as the default culture for the app's threads at startup, so formatting
 * and UI resources follow pt-BR conventions.
 */
using System.Globalization;
using System.Windows;

namespace Remonteiro.UI
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("pt-BR");
            CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("pt-BR");
        }
    }
}
