// Namespaces that files import and that hold nothing yet.
namespace MelmeZo.Models.Activation { }
namespace MelmeZo.Models.Common { }
namespace MelmeZo.UI.MainMenu.Pages { }
