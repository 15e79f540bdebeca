/*
 * Main window code-behind that loads its XAML and lets the user drag the window by pressing the
 * left mouse button on it.
 */
using System.Windows;
using System.Windows.Input;

namespace Remonteiro.UI.Views
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            
            MouseLeftButtonDown += (sender, e) =>
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    DragMove();
                }
            };
        }
    }
}
