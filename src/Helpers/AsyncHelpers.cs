/*
 * Runs an async action at once, then again after each timer tick; the loop ends only when the
 * action throws or the wait is cancelled and throws.
 */
namespace MelmeZo.Helpers;

public static class AsyncHelpers {
    public static async Task PeriodicAsync(Func<Task> action, TimeSpan interval, CancellationToken cancellationToken = default) {
        using PeriodicTimer timer = new PeriodicTimer(interval);
        while (true) {
            await action();
            await timer.WaitForNextTickAsync(cancellationToken);
        }
    }
}
