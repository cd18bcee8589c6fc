/*
 * Extension lookups on the application's resources. TryFindResource returns null for a missing
 * key, so each method then yields null, but a resource of another type throws on the cast.
 */
using Hardcodet.Wpf.TaskbarNotification;
using System.Windows;
using System.Windows.Media;

namespace MelmeZo.Helpers;

internal static class ResourceHelper {
    internal static Color? FindColor(this Application app, string resourceName) {
        return (Color?)app.TryFindResource(resourceName);
    }

    internal static Style? FindStyle(this Application app, string resourceName) {
        return (Style?)app.TryFindResource(resourceName);
    }

    internal static TaskbarIcon? GetIcon(this Application app) {
        return (TaskbarIcon?)app.TryFindResource("DraridexIcon");
    }
}
