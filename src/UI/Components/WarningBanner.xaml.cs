/*
 * A warning banner control that exposes header text, subheader text, an icon and a command as
 * bindable properties. Each setter stores the value and then raises PropertyChanged with that
 * property's name so bound elements refresh. Header and Subheader read back as empty strings when
 * they are unset or set to null, so text bindings never receive null.
 */
using MelmeZo.Helpers;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Wpf.Ui.Common;

namespace MelmeZo.UI.Components
{
    /// <summary>
    /// Interaction logic for WarningBanner.xaml
    /// </summary>
    public partial class WarningBanner : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        private string _header;
        private string _subheader;
        private SymbolRegular _icon;

        /// <summary>
        /// Stored and exposed only; nothing in this class invokes the command.
        /// </summary>
        private DelegateCommand<object> _command;
        public string Header 
        {
            get
            {
                return (_header == null) ? "" : _header;
            }
            set
            {
                _header = value;
                OnPropertyChanged(nameof(Header));
            }
        }

        /// <summary>
        /// Reads as the enum's default value until a value is assigned.
        /// </summary>
        public SymbolRegular Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                _icon = value;
                OnPropertyChanged(nameof(Icon));
            }
        }
        public string Subheader
        {
            get
            {
                return (_subheader == null) ? "" : _subheader;
            }
            set
            {
                _subheader = value;
                OnPropertyChanged(nameof(Subheader));
            }
        }


        public DelegateCommand<object> Command
        {
            get
            {
                return this._command;
            }
            set
            {
                this._command = value;
                this.OnPropertyChanged(nameof(Command));
            }

        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises nothing when no handler is attached, so setters can run before any binding
        /// exists.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        public WarningBanner()
        {
            InitializeComponent();
        }
    }
}
