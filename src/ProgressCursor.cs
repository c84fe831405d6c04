/*
 * Shows a busy cursor on an element while the progress state is Indeterminate or Normal. For any
 * other state it restores the cursor the element had when this monitor was created. Cursor reads
 * and writes go through the UI dispatcher.
 */
using System;
using Avalonia.Input;
using Avalonia.Threading;
using BradaVan.Desktop.Extensions;
using BradaVan.Threading.Tasks;

namespace BradaVan.Desktop;

public class ProgressCursor : IProgressMonitor, IDisposable {
    private ProgressState progressState;
    private readonly InputElement element;
    private readonly Cursor defaultCursor;
    private readonly Cursor progressCursor;

    public ProgressState ProgressState { 
        get => progressState;
        set {
            progressState = value;
            UpdateCursor();
        }
    }
    /// <summary>
    /// Stored only; it has no effect on the cursor.
    /// </summary>
    public double Progress { get; set; }

    public ProgressCursor(InputElement element) {
        this.element = element;
        defaultCursor = Dispatcher.UIThread.Execute(() => this.element.Cursor);
        progressCursor = Dispatcher.UIThread.Execute(() => new Cursor(StandardCursorType.AppStarting));
        progressState = ProgressState.NoProgress;
    }

    private void UpdateCursor() {
        Dispatcher.UIThread.Execute(
            () => element.Cursor = progressState is ProgressState.Indeterminate or ProgressState.Normal ? progressCursor : defaultCursor
        );
    }

    /// <summary>
    /// Only the busy cursor is disposed, since the default one was taken from the element rather
    /// than created here.
    /// </summary>
    public void Dispose() {
        progressCursor.Dispose();
        GC.SuppressFinalize(this);
    }
}
