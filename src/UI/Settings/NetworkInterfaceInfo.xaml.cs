/*
 * A user control that exposes one network adapter's header, icon, status, addresses and MAC
 * address as bindable properties. Each setter stores its value and raises PropertyChanged with its
 * own name, so XAML bindings refresh. Most string getters turn an unset value into an empty
 * string. PublicIP and MacAddress stay nullable, and PublicIP also shows or hides its group.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Wpf.Ui.Common;

namespace MelmeZo.UI.Settings
{
    /// <summary>
    /// Represents a group of network adapter information, including
    /// interface name, type, statistics, and IP addresses.
    /// </summary>
    public partial class NetworkInterfaceInfo : UserControl, INotifyPropertyChanged
    {
        #region Fields
        private string? _header;
        /// <summary>
        /// Holds the enum's default value until Icon is assigned.
        /// </summary>
        private SymbolRegular _icon;
        private string? _status;
        private string? _localIp;
        private string? _routerIp;
        private string? _publicIp;
        private string? _macAddress;
        #endregion

        #region Properties
        public new string Header
        {
            // Returns an empty string while unset, so bindings never receive null.
            get => _header ?? "";
            set
            {
                _header = value;
                OnPropertyChanged();
            }
        }

        public SymbolRegular Icon
        {
            get => _icon;
            set
            {
                _icon = value;
                OnPropertyChanged();
            }
        }

        public string Status
        {
            get => _status ?? "";
            set
            {
                _status = value;
                OnPropertyChanged();
            }
        }

        public string LocalIP
        {
            get => _localIp ?? "";
            set
            {
                _localIp = value;
                OnPropertyChanged();
            }
        }

        public string RouterIP
        {
            get => _routerIp ?? "";
            set
            {
                _routerIp = value;
                OnPropertyChanged();
            }
        }

        public string? PublicIP
        {
            get => _publicIp;
            set
            {
                _publicIp = value;
                // A null value collapses the public IP group; any non-null value, even an empty
                // string, shows it.
                PublicIPGroup.Visibility = value != null ? Visibility.Visible : Visibility.Collapsed;
                OnPropertyChanged();
            }
        }

        public string? MacAddress
        {
            get => _macAddress;
            set
            {
                _macAddress = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Events
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so, for example, the LocalIP
        /// setter raises "LocalIP". Setters raise the event even when the value is unchanged.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = "") =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion

        public NetworkInterfaceInfo()
        {
            InitializeComponent();
        }
    }
}
