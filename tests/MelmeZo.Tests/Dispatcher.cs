namespace System.Windows.Threading;

/// <summary>
/// Test helper: stands in for WPF's dispatcher, which cannot run here. It runs each action at once,
/// so the program's events are raised before the service call that raised them returns.
/// </summary>
public class Dispatcher
{
    public void InvokeAsync(Action action) => action();
}
