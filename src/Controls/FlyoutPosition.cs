namespace BradaVan.Desktop.Controls
{
    /// <summary>
    /// The side of the window a flyout stands at.
    /// </summary>
    public enum FlyoutPosition
    {
        Left,
        Top,
        Right,
        Bottom
    }
}
