/*
 * Hosts a list of entries in a StackPanel loaded from XAML and places a top container according to
 * Orientation. A class handler reruns the placement on every Orientation change. The selection
 * brush comes from a theme resource reference.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using BradaVan.Desktop.Extensions;

namespace BradaVan.Desktop.Controls
{
    public class ListPanel : UserControl
    {
        public static readonly AvaloniaProperty<Orientation> OrientationProperty =
            AvaloniaProperty.Register<ListPanel, Orientation>("Orientation", defaultValue: Avalonia.Layout.Orientation.Vertical);

        public static readonly AvaloniaProperty<IBrush> SelectionBackgroundProperty =
            AvaloniaProperty.Register<ListPanel, IBrush>("SelectionBackground");

        internal Grid Panel;
        internal StackPanel EntriesPanel;
        internal Panel TopContainer;

        public Orientation? Orientation
        {
            get => (Orientation?)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        public Brush SelectionBackground
        {
            get => (Brush)GetValue(SelectionBackgroundProperty);
            set => SetValue(SelectionBackgroundProperty, value);
        }

        /// <summary>
        /// Exposes the StackPanel's own child collection, so adding to Entries adds to the panel;
        /// EntriesPanel is set by InitializeComponent.
        /// </summary>
        public Avalonia.Controls.Controls Entries => EntriesPanel.Children;

        /// <summary>
        /// A class handler applies to every ListPanel, including values set from XAML or styles.
        /// </summary>
        static ListPanel()
        {
            OrientationProperty.Changed.AddClassHandler<ListPanel>((panel, _) => panel.InitializeTopContainer());
        }

        public ListPanel()
        {
            InitializeComponent(true);
            this.SetResourceReference(SelectionBackgroundProperty, "SystemAccentBrush4");
            // Needed once here because the default Vertical is never reported as a change, so the
            // handler alone would leave the container unplaced.
            InitializeTopContainer();
        }

        /// <summary>
        /// Runs whenever Orientation is set. Horizontal centres the top container along the
        /// top, vertical puts it at the left and centres it vertically. Other values leave it
        /// unchanged.
        /// </summary>
        internal void InitializeTopContainer()
        {
            if (Orientation == Avalonia.Layout.Orientation.Horizontal)
            {
                TopContainer.VerticalAlignment = VerticalAlignment.Top;
                TopContainer.HorizontalAlignment = HorizontalAlignment.Center;
            }
            else if (Orientation == Avalonia.Layout.Orientation.Vertical)
            {
                TopContainer.VerticalAlignment = VerticalAlignment.Center;
                TopContainer.HorizontalAlignment = HorizontalAlignment.Left;
            }
        }

        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
                AvaloniaXamlLoader.Load(this);
            Panel = this.FindControl<Grid>("Panel");
            EntriesPanel = this.FindControl<StackPanel>("EntriesPanel");
            TopContainer = this.FindControl<Panel>("TopContainer");
        }
    }
}
