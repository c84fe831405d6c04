/*
 * A blank ContentPresenter fixed to a given size, or to another control's bounds as they stand
 * when it is built.
 */
using Avalonia.Controls;
using Avalonia.Controls.Presenters;

namespace BradaVan.Desktop.Controls.Internal
{
    public class Filler : ContentPresenter
    {
        public Filler(Control from) : this(from.Bounds.Width, from.Bounds.Height)
        {
        }

        public Filler(double width, double height)
        {
            Width = width;
            Height = height;
        }
    }
}
