using Avalonia.Threading;
using System;
using System.Threading.Tasks;

namespace BradaVan.Desktop.Extensions;

/// <summary>
/// Contains extension methods for <see cref="Task"/>s.
/// </summary>
public static class TaskExtensions
{
    /// <summary>
    /// Continues another <see cref="Task"/> on a <see cref="Dispatcher"/>.
    /// </summary>
    /// <param name="task">The other <see cref="Task"/> to continue off of.</param>
    /// <param name="dispatcher">The <see cref="Dispatcher"/> where the continued <see cref="Task"/> will execute.</param>
    /// <param name="action">The <see cref="Action"/> that will be executed.</param>
    public static Task Then(this Task task, Dispatcher dispatcher, Action action)
    {
        // ContinueWith runs whatever the outcome, so the action also runs after a fault or a
        // cancellation. The returned task ends once the dispatcher call is queued, not when the
        // action has run.
        return task.ContinueWith(t => dispatcher.InvokeAsync(action));
    }

    /// <summary>
    /// Continues another <see cref="Task"/> on a <see cref="Dispatcher"/>.
    /// </summary>
    /// <param name="task">The other <see cref="Task"/> to continue off of.</param>
    /// <param name="dispatcher">The <see cref="Dispatcher"/> where the continued <see cref="Task"/> will execute.</param>
    /// <param name="action">The <see cref="Action"/> that will be executed.</param>
    public static Task Then<T>(this Task<T> task, Dispatcher dispatcher, Action<T> action)
    {
        // If the source task faulted, t.Result throws on the dispatcher thread, not to the caller.
        return task.ContinueWith(t => dispatcher.InvokeAsync(() => action(t.Result)));
    }

    /// <summary>
    /// Continues another <see cref="Task"/> on a <see cref="Dispatcher"/>.
    /// </summary>
    /// <typeparam name="R">The type of value to return.</typeparam>
    /// <param name="task">The other <see cref="Task"/> to continue off of.</param>
    /// <param name="dispatcher">The <see cref="Dispatcher"/> where the continued <see cref="Task"/> will execute.</param>
    /// <param name="func">The <see cref="Func{TResult}"/> that will be executed.</param>
    public static Task<R> Then<R>(this Task task, Dispatcher dispatcher, Func<R> func)
    {
        // Result blocks a thread-pool thread until the dispatcher has run func.
        return task.ContinueWith(t => dispatcher.InvokeAsync(func).Result);
    }

    /// <summary>
    /// Continues another <see cref="Task"/> on a <see cref="Dispatcher"/>.
    /// </summary>
    /// <typeparam name="R">The type of value to return.</typeparam>
    /// <param name="task">The other <see cref="Task"/> to continue off of.</param>
    /// <param name="dispatcher">The <see cref="Dispatcher"/> where the continued <see cref="Task"/> will execute.</param>
    /// <param name="func">The <see cref="Func{TResult}"/> that will be executed.</param>
    public static Task<R> Then<T, R>(this Task<T> task, Dispatcher dispatcher, Func<T, R> func)
    {
        // A fault in the source task surfaces through t.Result inside the dispatcher call and
        // reaches the returned task wrapped.
        return task.ContinueWith(t => dispatcher.InvokeAsync(() => func(t.Result)).Result);
    }
}
