using Avalonia.Controls.Chrome;
using Avalonia.Interactivity;

namespace BradaVan.Desktop;

/// <summary>
/// A <see cref="CaptionButtons" /> with modern design.
/// </summary>
public partial class ModernCaptionButtons : CaptionButtons {
    public ModernCaptionButtons() {
        InitializeComponent();
    }
    
    private void OnCloseUpdated(object sender, RoutedEventArgs e) {
        OnClose();
    }
        
    private void OnRestoreUpdated(object sender, RoutedEventArgs e) {
        OnRestore();
    }
        
    private void OnMinimizeUpdated(object sender, RoutedEventArgs e) {
        OnMinimize();
    }
        
    /// <summary>
    /// The maximize/restore button toggles full screen through the base caption logic rather than
    /// plain maximize, so any change here alters what that button does.
    /// </summary>
    private void OnMaxrestoreUpdated(object sender, RoutedEventArgs e) {
        OnToggleFullScreen();
    }
}
