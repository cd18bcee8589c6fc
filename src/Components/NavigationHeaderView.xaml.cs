/*
 * Backs the subtitle with one dependency property that page XAML can set or bind. The wrapper only
 * forwards to GetValue and SetValue, and the registered default is null.
 */
using System.Windows;
using System.Windows.Controls;

namespace MelmeZo.Components
{
    /// <summary>
    /// The line under a settings page's title.
    /// </summary>
    public partial class NavigationHeaderView : UserControl
    {
        public static readonly DependencyProperty SubtitleProperty = DependencyProperty.Register(nameof(Subtitle), typeof(string), typeof(NavigationHeaderView));

        public string Subtitle { get => (string)GetValue(SubtitleProperty); set => SetValue(SubtitleProperty, value); }

        public NavigationHeaderView()
        {
            InitializeComponent();
        }
    }
}
