using Avalonia;
using Avalonia.Controls.Primitives;
using System;

namespace BradaVan.Desktop.Extensions;

/// <summary>
/// Extension methods for the <see cref="RangeBase"/>.
/// </summary>
public static class RangeBaseExtensions
{
    /// <summary>
    /// Registers an action for when the value of the range base changes.
    /// </summary>
    /// <param name="control"></param>
    /// <param name="action"></param>
    public static void RegisterValueChanged(this RangeBase control, Action<double> action)
        => control.GetObservable(RangeBase.ValueProperty).Subscribe(action);
}
