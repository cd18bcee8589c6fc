// Stand-in for WPF-UI (Wpf.Ui, not served here): only the types, members and enum values the
// program uses, in the namespaces it imports. Controls derive from the matching WPF controls and
// draw with WPF's own templates; appearance calls (backdrops, title bars) do nothing. The symbol
// font is not rebuilt: a SymbolIcon draws a plain dot in its Foreground.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.lepo.co/wpfui/2022/xaml", "Wpf.Ui.Controls")]
[assembly: XmlnsDefinition("http://schemas.lepo.co/wpfui/2022/xaml", "Wpf.Ui.Controls.Window")]
[assembly: XmlnsDefinition("http://schemas.lepo.co/wpfui/2022/xaml", "Wpf.Ui.Controls.Navigation")]
[assembly: XmlnsDefinition("http://schemas.lepo.co/wpfui/2022/xaml", "Wpf.Ui.Controls.IconElements")]
[assembly: XmlnsPrefix("http://schemas.lepo.co/wpfui/2022/xaml", "ui")]

namespace Wpf.Ui.Common
{
    public enum SymbolRegular
    {
        Empty = 0,
        ArrowClockwise12, ArrowSyncCheckmark24, ArrowSyncCircle20, ArrowUpload24, CheckmarkCircle20,
        CircleHalfFill24, CloudCheckmark48, CloudOff24, DesktopSignal28, Diversity24, ErrorCircle16,
        ErrorCircle20, ErrorCircle24, LockClosed28, Network20, PersonWarning24, PhoneLaptop24,
        PlugConnected24, ShieldCheckmark20, ShieldError20, ShieldError24, SlideArrowUp24, Warning28
    }
}

namespace Wpf.Ui.Appearance
{
    public enum BackgroundType { Mica }

    public static class Watcher
    {
        /// <summary>
        /// The library's Watcher applies the chosen backdrop and keeps the window in step with the
        /// system theme from then on; here neither happens.
        /// </summary>
        public static void Watch(System.Windows.Window window, Wpf.Ui.Controls.Window.WindowBackdropType backdrop, bool updateAccents = true, bool forceBackground = false) { }
        public static void Watch(System.Windows.Window window, BackgroundType backgroundType, bool updateAccents, bool forceBackground) { }
    }

    public static class Background
    {
        public static void Apply(System.Windows.Window window, BackgroundType type, bool forceBackground = false) { }
    }
}

namespace Wpf.Ui.Interop
{
    public static class UnsafeNativeMethods
    {
        /// <summary>
        /// Always false here, which in the library means the title bar could not be removed, so the
        /// window keeps its standard title bar.
        /// </summary>
        public static bool RemoveWindowTitlebar(System.Windows.Window window) => false;
    }
}

namespace Wpf.Ui.Markup
{
    /// <summary>
    /// The theme brushes the program looks up, for App.xaml's merged dictionaries.
    /// </summary>
    public class ThemesDictionary : ResourceDictionary
    {
        /// <summary>
        /// Only these three brushes, with the same near-black text whatever the system theme; the
        /// library's dictionary loads its full light or dark theme resources.
        /// </summary>
        public ThemesDictionary()
        {
            this["TextFillColorPrimaryBrush"] = new SolidColorBrush(Color.FromArgb(0xE4, 0, 0, 0));
            this["TextFillColorSecondaryBrush"] = new SolidColorBrush(Color.FromArgb(0x9E, 0, 0, 0));
            this["PaletteAmberBrush"] = new SolidColorBrush(Color.FromRgb(0xFF, 0xC1, 0x07));
        }
    }
}

namespace Wpf.Ui.Controls.Window
{
    public enum WindowBackdropType { Mica }

    public class FluentWindow : System.Windows.Window { }
}

namespace Wpf.Ui.Controls.Interfaces
{
    public interface INavigationControl { }
}

namespace Wpf.Ui.Controls.IconElements
{
    public abstract class IconElement : Control { }

    public class SymbolIcon : IconElement
    {
        public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register(nameof(Symbol),
            typeof(Wpf.Ui.Common.SymbolRegular), typeof(SymbolIcon), new FrameworkPropertyMetadata(default(Wpf.Ui.Common.SymbolRegular), FrameworkPropertyMetadataOptions.AffectsRender));

        public Wpf.Ui.Common.SymbolRegular Symbol
        {
            get => (Wpf.Ui.Common.SymbolRegular)GetValue(SymbolProperty);
            set => SetValue(SymbolProperty, value);
        }

        public SymbolIcon()
        {
            Width = Height = 16;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (Symbol == Wpf.Ui.Common.SymbolRegular.Empty) return;
            double radius = Math.Min(ActualWidth, ActualHeight) / 3;
            drawingContext.DrawEllipse(Foreground, null, new Point(ActualWidth / 2, ActualHeight / 2), radius, radius);
        }
    }
}

namespace Wpf.Ui.Controls
{
    public enum ControlAppearance { Secondary }

    public class Button : System.Windows.Controls.Button
    {
        public static readonly DependencyProperty AppearanceProperty = DependencyProperty.Register(nameof(Appearance),
            typeof(ControlAppearance), typeof(Button));

        public ControlAppearance Appearance
        {
            get => (ControlAppearance)GetValue(AppearanceProperty);
            set => SetValue(AppearanceProperty, value);
        }
    }

    /// <summary>
    /// A link-styled button: its content drawn as text in the accent colour, underlined.
    /// </summary>
    public class Hyperlink : ButtonBase
    {
        public Hyperlink()
        {
            Cursor = System.Windows.Input.Cursors.Hand;
            Foreground = Brushes.RoyalBlue;
            var text = new FrameworkElementFactory(typeof(System.Windows.Controls.TextBlock));
            text.SetBinding(System.Windows.Controls.TextBlock.TextProperty, new System.Windows.Data.Binding(nameof(Content)) { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
            text.SetValue(System.Windows.Controls.TextBlock.TextDecorationsProperty, TextDecorations.Underline);
            Template = new ControlTemplate(typeof(Hyperlink)) { VisualTree = text };
        }
    }

    public class TextBox : System.Windows.Controls.TextBox { }

    public class TextBlock : System.Windows.Controls.TextBlock { }

    /// <summary>
    /// A bordered card: its icon, its header, and its content on the right.
    /// </summary>
    public class CardControl : ContentControl
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(nameof(Header), typeof(object), typeof(CardControl));
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(nameof(Icon), typeof(object), typeof(CardControl));
        public static readonly DependencyProperty IconForegroundProperty = DependencyProperty.Register(nameof(IconForeground), typeof(Brush), typeof(CardControl));

        public object? Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public object? Icon { get => GetValue(IconProperty); set => SetValue(IconProperty, value); }
        public Brush? IconForeground { get => (Brush?)GetValue(IconForegroundProperty); set => SetValue(IconForegroundProperty, value); }

        public CardControl()
        {
            BorderThickness = new Thickness(1);
            Padding = new Thickness(12);
            Template = CardTemplate.Create(typeof(CardControl), IconProperty, HeaderProperty, ContentProperty);
        }
    }

    public class CardAction : System.Windows.Controls.Button
    {
        public CardAction()
        {
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }
    }

    public class CardExpander : Expander
    {
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(nameof(Icon), typeof(object), typeof(CardExpander));

        public object? Icon { get => GetValue(IconProperty); set => SetValue(IconProperty, value); }
    }

    /// <summary>
    /// Shown while the menu waits for its first scan: an indeterminate progress bar.
    /// </summary>
    public class LoadingScreen : ContentControl
    {
        public LoadingScreen()
        {
            Content = new ProgressBar { IsIndeterminate = true, Height = 4, Margin = new Thickness(24), VerticalAlignment = VerticalAlignment.Center };
        }
    }

    public class ProgressRing : ProgressBar { }

    public class UiWindow : System.Windows.Window { }

    public class MessageBox : System.Windows.Window { }

    public class NavigationItem : FrameworkElement, Interfaces.INavigationControl { }

    /// <summary>
    /// The earlier navigation control, which nothing opens: it holds its members only.
    /// </summary>
    public class NavigationFluent : Control
    {
        public static readonly DependencyProperty FrameProperty = DependencyProperty.Register(nameof(Frame), typeof(Frame), typeof(NavigationFluent));

        public Frame? Frame { get => (Frame?)GetValue(FrameProperty); set => SetValue(FrameProperty, value); }

        public ObservableCollection<Interfaces.INavigationControl> Items { get; set; } = new();

        public void Navigate(int index, object? dataContext) { }
    }

    internal static class CardTemplate
    {
        /// <summary>
        /// A border holding, from left to right, the icon, the header and the content.
        /// </summary>
        internal static ControlTemplate Create(Type owner, DependencyProperty icon, DependencyProperty header, DependencyProperty content)
        {
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(Control.BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(Control.BorderThicknessProperty));
            border.SetValue(Border.PaddingProperty, new TemplateBindingExtension(Control.PaddingProperty));
            border.SetValue(Border.CornerRadiusProperty, new CornerRadius(4));
            var dock = new FrameworkElementFactory(typeof(DockPanel));
            border.AppendChild(dock);
            foreach (var (property, side) in new[] { (icon, Dock.Left), (content, Dock.Right), (header, Dock.Left) })
            {
                var presenter = new FrameworkElementFactory(typeof(ContentPresenter));
                presenter.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(property));
                presenter.SetValue(DockPanel.DockProperty, side);
                presenter.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
                presenter.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 0, 8, 0));
                dock.AppendChild(presenter);
            }
            return new ControlTemplate(owner) { VisualTree = border };
        }
    }
}

namespace Wpf.Ui.Controls.Navigation
{
    /// <summary>
    /// A menu item that opens the page of type TargetPageType; TargetPageTag names it.
    /// </summary>
    public class NavigationViewItem : System.Windows.Controls.Button
    {
        public static readonly DependencyProperty TargetPageTagProperty = DependencyProperty.Register(nameof(TargetPageTag), typeof(string), typeof(NavigationViewItem));
        public static readonly DependencyProperty TargetPageTypeProperty = DependencyProperty.Register(nameof(TargetPageType), typeof(Type), typeof(NavigationViewItem));

        public string? TargetPageTag { get => (string?)GetValue(TargetPageTagProperty); set => SetValue(TargetPageTagProperty, value); }
        public Type? TargetPageType { get => (Type?)GetValue(TargetPageTypeProperty); set => SetValue(TargetPageTypeProperty, value); }

        public NavigationViewItem()
        {
            HorizontalContentAlignment = HorizontalAlignment.Left;
            Margin = new Thickness(0, 0, 0, 4);
        }
    }

    /// <summary>
    /// Lists its MenuItems on the left and shows the chosen item's page in a frame on the right.
    /// </summary>
    public class NavigationView : ContentControl
    {
        private readonly StackPanel menu = new() { Width = 180, Margin = new Thickness(8) };
        private readonly Frame frame = new() { NavigationUIVisibility = System.Windows.Navigation.NavigationUIVisibility.Hidden };
        private readonly ObservableCollection<object> menuItems = new();
        private object? pageDataContext;

        public IList MenuItems => menuItems;

        public NavigationView()
        {
            var root = new DockPanel();
            DockPanel.SetDock(menu, Dock.Left);
            root.Children.Add(menu);
            root.Children.Add(frame);
            Content = root;
            menuItems.CollectionChanged += (sender, e) =>
            {
                // Only NavigationViewItem entries get a menu button, and only when they are added.
                // Removing an item from MenuItems leaves its button in the menu here, whereas the
                // library's menu drops it.
                foreach (var item in e.NewItems?.OfType<NavigationViewItem>() ?? Enumerable.Empty<NavigationViewItem>())
                {
                    menu.Children.Add(item);
                    item.Click += (s, a) => Open(item, pageDataContext);
                }
            };
        }

        /// <summary>
        /// Opens the item whose TargetPageTag is pageTag: creates its page, then gives it the data
        /// context, which later clicks on the menu pass on too.
        /// </summary>
        public bool Navigate(string pageTag, object? dataContext = null)
        {
            var item = menuItems.OfType<NavigationViewItem>().FirstOrDefault(i => i.TargetPageTag == pageTag);
            pageDataContext = dataContext;
            return item != null && Open(item, dataContext);
        }

        private bool Open(NavigationViewItem item, object? dataContext)
        {
            if (item.TargetPageType == null) return false;
            var page = (FrameworkElement)Activator.CreateInstance(item.TargetPageType)!;
            page.DataContext = dataContext;
            return frame.Navigate(page);
        }
    }
}
