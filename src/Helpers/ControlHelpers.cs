/*
 * Builds a Separator whose template is replaced by a DockPanel holding one small Montserrat label,
 * so the separator shows text instead of its usual line.
 */
using System.Windows;
using System.Windows.Controls;

namespace MelmeZo.Helpers;

internal class ControlHelpers {
    public static Separator LabeledSeparator(string label) {
        Separator separator = new();
        var separatorTemplate = new ControlTemplate();
        // FrameworkElementFactory describes the tree, so the template can build a fresh DockPanel
        // and Label for each control it is applied to.
        var separatorVisualTree = new FrameworkElementFactory(typeof(DockPanel));
        separatorTemplate.VisualTree = separatorVisualTree;

        var montserratFont = Application.Current.Resources["Montserrat"];

        var separatorLabel = new FrameworkElementFactory(typeof(Label));
        separatorLabel.SetValue(Label.ContentProperty, label);
        separatorLabel.SetValue(Label.FontSizeProperty, 10.0);
        separatorLabel.SetValue(Label.FontFamilyProperty, montserratFont);
        separatorVisualTree.AppendChild(separatorLabel);

        separator.Template = separatorTemplate;

        return separator;
    }
}
