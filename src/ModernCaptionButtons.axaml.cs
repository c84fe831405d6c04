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
    /// The full-screen button toggles full screen through the base caption logic; shown only in
    /// full screen, it takes the window back to the state it had before.
    /// </summary>
    private void OnMaxrestoreUpdated(object sender, RoutedEventArgs e) {
        OnToggleFullScreen();
    }
}
