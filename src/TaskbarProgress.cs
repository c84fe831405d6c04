/*
 * Forwards progress state and value to the taskbar entry of a window through the current desktop
 * platform, looking up the window handle on every set. Getters return the last value set without
 * asking the platform.
 */
using Avalonia.Controls;
using BradaVan.Desktop.Extensions;
using BradaVan.Threading.Tasks;

namespace BradaVan.Desktop;

public class TaskBarProgress : IProgressMonitor {
    private ProgressState state;
    private double progress;
    private readonly Window window;

    public ProgressState ProgressState {
        get => state;
        set {
            state = value;
            DesktopPlatform.CurrentPlatform.SetTaskBarProgressState(window.GetHandle(), value);
        }
    }

    public double Progress {
        get => progress;
        set {
            progress = value;
            DesktopPlatform.CurrentPlatform.SetTaskBarProgressValue(window.GetHandle(), value);
        }
    }

    public TaskBarProgress(Window window) {
        this.window = window;
    }
}
