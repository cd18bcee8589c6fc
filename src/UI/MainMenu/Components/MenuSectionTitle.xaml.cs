/*
 * A menu section heading control whose Title is given once through the constructor and raises a
 * change notification whenever it is reassigned later.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace MelmeZo.UI.MainMenu.Components
{
    public partial class MenuSectionTitle : UserControl, INotifyPropertyChanged
    {
        private string _title;
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public MenuSectionTitle(string title)
        {
            // The backing field is written directly, before InitializeComponent, so no
            // PropertyChanged is raised for the initial title.
            _title = title;
            InitializeComponent();
        }
    }
}
