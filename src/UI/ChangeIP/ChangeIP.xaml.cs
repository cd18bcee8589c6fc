/*
 * A Fluent-styled window for changing gateway settings; its code-behind only loads the XAML
 * layout.
 */
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Wpf.Ui.Controls.Window;

namespace MelmeZo.UI.ChangeIP
{
    /// <summary>
    /// Interaction logic for ChangeIP.xaml
    /// </summary>
    public partial class ChangeIP : FluentWindow
    {

        public ChangeIP()
        {
            InitializeComponent();
        }
    }
}
