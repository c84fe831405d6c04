namespace CompiledAvaloniaXaml {
    using System;
    using Avalonia.Controls;
    using Avalonia.Controls.Primitives;
    using Avalonia.Data;
    using Avalonia.Markup.Xaml.MarkupExtensions;
    using Avalonia.Markup.Xaml.Templates;
    using Avalonia.Markup.Xaml.XamlIl.Runtime;
    using Avalonia.Media;
    using Avalonia.Styling;
    using BradaVan.Desktop.Controls;
    
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal partial class AppWindowStyles {
        public static void Populate(global::System.IServiceProvider serviceProvider, global::Avalonia.Styling.Styles styles) {
            Style style = new Style();
            style.Selector = Selectors.OfType(null, typeof(AppWindow));

            style.Setters.Add(new Setter(TemplatedControl.BackgroundProperty, Resource("SystemControlBackgroundAltHighBrush")));
            style.Setters.Add(new Setter(TopLevel.TransparencyBackgroundFallbackProperty, Resource("SystemControlBackgroundAltHighBrush")));
            style.Setters.Add(new Setter(TemplatedControl.ForegroundProperty, Resource("SystemControlForegroundBaseHighBrush")));
            style.Setters.Add(new Setter(TemplatedControl.FontSizeProperty, Resource("ControlContentThemeFontSize")));
            style.Setters.Add(new Setter(TemplatedControl.FontFamilyProperty, Resource("ContentControlThemeFontFamily")));
            style.Setters.Add(new Setter(AppWindow.ShowIconProperty, true));
            style.Setters.Add(new Setter(AppWindow.CanCloseProperty, true));
            style.Setters.Add(new Setter(AppWindow.CanMinimizeProperty, true));
            style.Setters.Add(new Setter(AppWindow.TitleForegroundProperty, ContrastBinding()));
            style.Setters.Add(new Setter(AppWindow.NonActiveTitleForegroundProperty, Resource("ModernTitleBarNonActiveForegroundBrush")));
            style.Setters.Add(new Setter(AppWindow.TitleBackgroundProperty, Resource("SystemAccentColor")));
            style.Setters.Add(new Setter(AppWindow.NonActiveTitleBackgroundProperty, Brush.Parse("Transparent")));
            style.Setters.Add(new Setter(AppWindow.CommandsForegroundProperty, ContrastBinding()));
            style.Setters.Add(new Setter(AppWindow.NonActiveCommandsForegroundProperty, Resource("ModernCaptionButtonsNonActiveForegroundBrush")));
            style.Setters.Add(new Setter(AppWindow.CommandsMouseOverBgProperty, LightOrDarkBinding("CommandsMouseOverBgLight", "CommandsMouseOverBgDark")));
            style.Setters.Add(new Setter(AppWindow.CommandsMouseOverBgLightProperty, Brush.Parse("#1A000000")));
            style.Setters.Add(new Setter(AppWindow.CommandsMouseOverBgDarkProperty, Brush.Parse("#1BF6FBFD")));
            style.Setters.Add(new Setter(AppWindow.NonActiveCommandsMouseOverBgProperty, Resource("ModernCaptionButtonsNonActiveMouseOverBackgroundBrush")));
            style.Setters.Add(new Setter(AppWindow.CommandsMouseOverFgProperty, ContrastBinding()));
            style.Setters.Add(new Setter(AppWindow.NonActiveCommandsMouseOverFgProperty, Resource("SystemControlBackgroundBaseHighBrush")));
            style.Setters.Add(new Setter(AppWindow.CommandsPressedBgProperty, LightOrDarkBinding("CommandsPressedBgLight", "CommandsPressedBgDark")));
            style.Setters.Add(new Setter(AppWindow.CommandsPressedBgLightProperty, Brush.Parse("#35000000")));
            style.Setters.Add(new Setter(AppWindow.CommandsPressedBgDarkProperty, Brush.Parse("#35FFFDFA")));
            style.Setters.Add(new Setter(Window.ExtendClientAreaToDecorationsHintProperty, true));
            style.Setters.Add(new Setter(TopLevel.TransparencyLevelHintProperty, WindowTransparencyLevel.AcrylicBlur));

            ControlTemplate template = new ControlTemplate();
            template.Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV2<IControl>(new Func<IServiceProvider, object>(XamlClosure_1.Build), serviceProvider);
            style.Setters.Add(new Setter(TemplatedControl.TemplateProperty, template));

            styles.Add(style);
        }

        private static DynamicResourceExtension Resource(string key) {
            return new DynamicResourceExtension(key);
        }

        private static Binding SelfBinding(string path) {
            return new Binding(path) {
                RelativeSource = new RelativeSource(RelativeSourceMode.Self)
            };
        }

        private static Binding ContrastBinding() {
            Binding binding = SelfBinding("TitleBackground");
            binding.Converter = global::BradaVan.Desktop.Converters.ColorTransform;
            binding.ConverterParameter = "#FFFFFF";
            return binding;
        }

        private static MultiBinding LightOrDarkBinding(string lightPath, string darkPath) {
            MultiBinding binding = new MultiBinding();
            binding.Converter = global::BradaVan.Desktop.Converters.LightOrDark;
            binding.Bindings.Add(SelfBinding("TitleBackground"));
            binding.Bindings.Add(SelfBinding(lightPath));
            binding.Bindings.Add(SelfBinding(darkPath));
            return binding;
        }
    }
}
