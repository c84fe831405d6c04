using Avalonia.Animation;
using Avalonia.Styling;
using Avalonia.Threading;
using System.Linq;
using System.Threading.Tasks;

namespace BradaVan.Desktop.Extensions;

/// <summary>
/// Extension methods for <see cref="Avalonia.Animation.Animation"/>.
/// </summary>
public static class AnimationExtension
{
    /// <summary>
    /// Applys the <see cref="Avalonia.Animation.Animation"/> to the specified control.
    /// </summary>
    /// <param name="animation">The <see cref="Avalonia.Animation.Animation"/>.</param>
    /// <param name="control">The control to animate.</param>
    /// <param name="persist">True to keep the animated properties after the animation has completed. Otherwise, false.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    public static Task ApplyTo(this Avalonia.Animation.Animation animation, Animatable control, bool persist = true)
    {
        // The end values are scheduled through the dispatcher with zero delay, so they are set on
        // a later dispatcher turn and not before the animation starts.
        if (persist)
        {
            Dispatcher.UIThread.Schedule(() =>
            {
                // Apply the values of the last keyframe so they persist
                foreach (var item in animation.Children.Last().Setters.OfType<Setter>())
                {
                    if (item.Property != null)
                        control.SetValue(item.Property, item.Value);
                }
            });
        }

        return animation.RunAsync(control);
    }
}
