/*
 * Backs a card header with three dependency properties that XAML can set or bind. Each CLR
 * property only forwards to GetValue and SetValue. Bindings and styles write the dependency
 * property directly and skip those wrappers, so logic added to a setter would not run for them.
 */
using System.Windows;
using System.Windows.Controls;

namespace MelmeZo.Components
{
    /// <summary>
    /// A card's header: a title, a subtitle under it and an optional control on the right.
    /// </summary>
    public partial class CardHeader : UserControl
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(CardHeader));
        public static readonly DependencyProperty SubtitleProperty = DependencyProperty.Register(nameof(Subtitle), typeof(string), typeof(CardHeader));
        /// <summary>
        /// Registered without metadata, so the default is null and no change callback runs. That
        /// lets a header leave out the right-hand control.
        /// </summary>
        public static readonly DependencyProperty ControlProperty = DependencyProperty.Register(nameof(Control), typeof(UIElement), typeof(CardHeader));

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public string Subtitle { get => (string)GetValue(SubtitleProperty); set => SetValue(SubtitleProperty, value); }
        /// <summary>
        /// Nullable because the right-hand control is optional; the other two are read as strings
        /// even when unset, and then hold null.
        /// </summary>
        public UIElement? Control { get => (UIElement?)GetValue(ControlProperty); set => SetValue(ControlProperty, value); }

        public CardHeader()
        {
            InitializeComponent();
        }
    }
}
