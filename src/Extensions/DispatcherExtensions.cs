using Avalonia.Threading;
using System;

namespace BradaVan.Desktop.Extensions;

/// <summary>
/// Extension methods for teh <see cref="Dispatcher"/>.
/// </summary>
public static class DispatcherExtensions
{
    /// <summary>
    /// Executes an Action on this Dispatcher synchronously.
    /// </summary>
    /// <param name="dispatcher">THe dispatcher.</param>
    /// <param name="action">The <see cref="Action"/> to execute.</param>
    public static void Execute(this Dispatcher dispatcher, Action action)
    {
        // On the dispatcher thread the action runs inline; waiting on itself from that thread
        // would deadlock.
        if (dispatcher.CheckAccess())
        {
            action.Invoke();
        }
        else
        {
            var task = dispatcher.InvokeAsync(action);
            // Blocks the calling thread until the dispatcher runs the action; an exception comes
            // back wrapped in AggregateException.
            task.Wait();
        }
    }

    /// <summary>
    /// Executes a <see cref="Func{T}"/> on this Dispatcher synchronously.
    /// </summary>
    /// <typeparam name="T">The function return type.</typeparam>
    /// <param name="dispatcher">The dispatcher.</param>
    /// <param name="function">The <see cref="Func{T}"/> to execute.</param>
    /// <returns>The result of the function.</returns>
    public static T Execute<T>(this Dispatcher dispatcher, Func<T> function)
    {
        if (dispatcher.CheckAccess())
        {
            return function.Invoke();
        }
        else
        {
            var task = dispatcher.InvokeAsync(function);
            // Result blocks like Wait and wraps failures in AggregateException.
            return task.Result;
        }
    }

    /// <summary>
    /// Schedules an <see cref="Action"/> to run after the specified interval.
    /// </summary>
    /// <param name="dispatcher">The dispatcher.</param>
    /// <param name="action">The <see cref="Action"/></param>
    /// <param name="delay">The amount of time to wait before executing the <see cref="Action"/>.</param>
    /// <param name="priority">The dispatcher priority; null means Normal.</param>
    public static void Schedule(this Dispatcher dispatcher, Action action, TimeSpan? delay = null, DispatcherPriority? priority = null)
    {
        // A null delay becomes zero, which still defers the action to a later timer tick.
        delay ??= TimeSpan.Zero;
        // The timer is created on the dispatcher thread because DispatcherTimer is tied to the
        // thread that starts it.
        Execute(dispatcher, () =>
        {
            var timer = new DispatcherTimer(delay.Value, priority ?? DispatcherPriority.Normal, (sender, _) =>
            {
                // The timer stops before the action runs, so an action that throws is not run
                // again.
                if (sender is not DispatcherTimer t)
                    throw new InvalidCastException("Invalid timer object");

                t.Stop();
                action();
            });

            timer.Start();
        });
    }
}
