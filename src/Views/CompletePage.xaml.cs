/*
 * Code-behind for the completion page; it only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Remonteiro.UI.Views
{
    public partial class CompletePage : UserControl
    {
        public CompletePage()
        {
            InitializeComponent();
        }
    }
}
