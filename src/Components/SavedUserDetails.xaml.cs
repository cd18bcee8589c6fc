using System.Windows;
using System.Windows.Controls;
using MelmeZo.Models.Device;

namespace MelmeZo.Components
{
    /// <summary>
    /// The details of a computer signed in to the device.
    /// </summary>
    public partial class SavedUserDetails : UserControl
    {
        public static readonly DependencyProperty UserProperty = DependencyProperty.Register(nameof(User), typeof(UserInfo), typeof(SavedUserDetails));

        public UserInfo? User { get => (UserInfo?)GetValue(UserProperty); set => SetValue(UserProperty, value); }

        public SavedUserDetails()
        {
            InitializeComponent();
        }
    }
}
