/*
 * Tests for the window chrome and overlay controls on the headless UI thread. Each test builds a
 * control and shows it in a window so its template and layout apply. It then drives the control
 * through properties, raised Click events or calls such as Open and Hide, and checks visibility,
 * classes, state and bounds. Caption buttons and template parts are looked up in the visual tree
 * only after Show, once the template exists.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Avalonia;
using Avalonia.Animation;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using Avalonia.Styling;
using Avalonia.VisualTree;
using BradaVan.Desktop.Controls;
using Xunit;

namespace BradaVan.Desktop.Tests;

public class ControlTests
{
    /// <summary>
    /// Single throws when no button or several buttons carry the class, so a template that drops or
    /// duplicates a caption button fails here.
    /// </summary>
    private static Button CaptionButton(Window window, string cls) =>
        window.GetVisualDescendants().OfType<Button>().Single(b => b.Classes.Contains(cls));

    [AvaloniaFact]
    public void AppWindowDrawsItsTitleBarAndCaptionButtons()
    {
        // A blank 16 by 16 bitmap is enough, since the test only checks that this same instance
        // reaches the PART_Icon image.
        var icon = new WriteableBitmap(new PixelSize(16, 16), new Vector(96, 96), PixelFormat.Bgra8888);
        var window = new AppWindow { Title = "Editor", WindowIcon = icon, CanMinimize = false, StartupLocation = WindowStartupLocation.CenterScreen };
        window.Show();
        var parts = window.GetVisualDescendants().OfType<Control>().ToList();

        Assert.Equal(WindowStartupLocation.CenterScreen, window.WindowStartupLocation);
        Assert.NotNull(window.Icon);
        Assert.Equal("Editor", parts.OfType<TextBlock>().Single(t => t.Name == "PART_Title").Text);
        var image = parts.OfType<Image>().Single(i => i.Name == "PART_Icon");
        Assert.Same(icon, image.Source);
        Assert.True(image.IsVisible);
        // IsEffectivelyVisible also counts hidden ancestors, so with CanMinimize false the
        // minimize button must be hidden as the user would see it, while close stays shown.
        Assert.False(CaptionButton(window, "windowMinimize").IsEffectivelyVisible);
        Assert.True(CaptionButton(window, "windowClose").IsEffectivelyVisible);
        window.ShowIcon = false;
        Assert.False(image.IsVisible);

        bool closed = false;
        window.Closed += (_, _) => closed = true;
        // Raising Click directly runs the button's handler without pointer input; the Closed event
        // firing shows the button closed the window.
        CaptionButton(window, "windowClose").RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.True(closed);
    }

    [AvaloniaFact]
    public void CaptionButtonsMaximizeRestoreAndLeaveFullScreen()
    {
        var window = new AppWindow();
        window.Show();
        var restore = CaptionButton(window, "windowRestore");
        var fullScreen = CaptionButton(window, "windowFullScreen");

        // The restore button toggles: the first click maximizes from Normal, the second returns to
        // Normal.
        restore.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.Equal(WindowState.Maximized, window.WindowState);
        restore.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.Equal(WindowState.Normal, window.WindowState);

        // The full-screen button stays hidden until the window is full screen, where it takes the
        // place of restore; clicking it leaves full screen for Normal.
        Assert.False(fullScreen.IsVisible);
        window.WindowState = WindowState.FullScreen;
        Assert.True(fullScreen.IsEffectivelyVisible);
        Assert.False(restore.IsVisible);
        fullScreen.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.Equal(WindowState.Normal, window.WindowState);
        Assert.False(fullScreen.IsVisible);

        // With CanResize false the restore button stays in place but is disabled.
        window.CanResize = false;
        Assert.False(restore.IsEnabled);
        window.Close();
    }

    [AvaloniaFact]
    public void ModalOverlayOpensClosesAndLetsClosingCancel()
    {
        var overlay = new ModalOverlay();
        var window = new Window { Content = overlay };
        window.Show();
        Assert.False(overlay.IsVisible);
        int opened = 0, closed = 0;
        overlay.Opened += (_, _) => opened++;
        overlay.Closed += (_, _) => closed++;

        // Opening twice raises Opened once, so Open on an already open overlay does nothing
        // further.
        overlay.Open();
        overlay.Open();
        Assert.True(overlay.IsVisible);
        Assert.Equal(1, opened);

        // A Closing handler that sets Cancel keeps the overlay open; once it is removed, Hide
        // closes the overlay and Closed fires exactly once.
        EventHandler<CancelEventArgs> keep = (_, e) => e.Cancel = true;
        overlay.Closing += keep;
        overlay.Hide();
        Assert.True(overlay.IsVisible);
        overlay.Closing -= keep;
        overlay.Hide();
        Assert.False(overlay.IsVisible);
        Assert.Equal(1, closed);
    }

    [AvaloniaFact]
    public void OverlayPanelGathersTheStateOfItsOverlays()
    {
        var first = new ModalOverlay();
        var second = new ModalOverlay();
        // The panel takes ModalOverlay children; adding any other control throws, as checked
        // below.
        var panel = new OverlayPanel { Children = { first, second } };
        var window = new Window { Content = panel };
        window.Show();
        int changes = 0;
        panel.StateChanged += (_, _) => changes++;
        Assert.False(panel.IsVisible);

        first.Open();
        Assert.True(panel.IsVisible);
        // The panel is hidden while none of its overlays is open, and StateChanged fires once when
        // the first one opens.
        Assert.Equal(1, changes);
        first.Hide();
        Assert.False(panel.IsVisible);
        Assert.Throws<InvalidOperationException>(() => panel.Children.Add(new Border()));

        // A close animation keeps the panel visible and :closing only until it ends.
        first.CloseAnimation = second.CloseAnimation = new Animation
        {
            Duration = TimeSpan.FromMilliseconds(10),
            Children = { new KeyFrame { Cue = new Cue(1), Setters = { new Setter(Avalonia.Visual.OpacityProperty, 1.0) } } }
        };
        // Both overlays open, then both hide; with the 10 ms close animation the panel keeps
        // IsVisible and the ClosingState class until WaitFor has pumped the UI loop long enough
        // for the animations to end.
        first.Open();
        second.Open();
        first.Hide();
        second.Hide();
        Assert.True(panel.IsVisible);
        Assert.Contains(OverlayPanel.ClosingState, panel.Classes);
        Assert.True(TestApp.WaitFor(() => !panel.IsVisible));
        Assert.DoesNotContain(OverlayPanel.ClosingState, panel.Classes);
    }

    /// <summary>
    /// Adds no members to ModalFlyout; the test places an instance through an OverlayManager.
    /// </summary>
    private class SideFlyout : ModalFlyout
    {
    }

    [AvaloniaFact]
    public void AFlyoutStandsAtTheSideItsPositionNames()
    {
        var manager = new OverlayManager();
        var flyout = new SideFlyout { Position = FlyoutPosition.Right, Content = new Border { Width = 100 } };
        manager.Flyouts.Add(flyout);
        var window = new Window { Width = 600, Height = 300, Content = manager };
        window.Show();

        flyout.Open();
        window.UpdateLayout();

        // Position Right puts the 100 wide content against the right edge of the 600 by 300
        // window: x = 600 - 100 = 500, y = 0, full height 300.
        Assert.Equal(new Rect(500, 0, 100, 300), flyout.Bounds);
    }

    [AvaloniaFact]
    public void ListPanelTopContainerFollowsOrientation()
    {
        var list = new ListPanel();
        var window = new Window { Content = list };
        window.Show();
        // With the default vertical orientation, the top container is centered vertically and
        // aligned left.
        Assert.Equal((VerticalAlignment.Center, HorizontalAlignment.Left), (list.TopContainer.VerticalAlignment, list.TopContainer.HorizontalAlignment));
        Assert.Equal(Orientation.Vertical, list.EntriesPanel.Orientation);

        // Switching to horizontal swaps these alignments to top and centered, and the entries
        // panel takes the same orientation; entries added to Entries become its children.
        list.Orientation = Orientation.Horizontal;
        list.Entries.Add(new Button());

        Assert.Equal((VerticalAlignment.Top, HorizontalAlignment.Center), (list.TopContainer.VerticalAlignment, list.TopContainer.HorizontalAlignment));
        Assert.Equal(Orientation.Horizontal, list.EntriesPanel.Orientation);
        Assert.Single(list.EntriesPanel.Children);
    }
}
