/*
 * An abstract ModalOverlay that adds a Position property, Left by default, and takes all opening,
 * closing and theming behaviour from its base.
 */
using Avalonia;

namespace BradaVan.Desktop.Controls
{
    public abstract class ModalFlyout : ModalOverlay
    {
        public static readonly AvaloniaProperty<FlyoutPosition> PositionProperty = AvaloniaProperty.Register<ModalOverlay, FlyoutPosition>("Position", defaultValue: FlyoutPosition.Left);

        public FlyoutPosition Position
        {
            get => (GetValue(PositionProperty) as FlyoutPosition?) ?? default;
            set => SetValue(PositionProperty, value);
        }

        protected ModalFlyout() : base() { }
    }
}
