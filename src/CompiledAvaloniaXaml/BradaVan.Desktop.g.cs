#pragma warning disable 1591

namespace CompiledAvaloniaXaml {
    using System;
    using System.Collections.Generic;
    
    
    internal partial class AvaloniaResources {
        public static void PopulateCaptionButtons(System.IServiceProvider serviceProvider, Avalonia.Styling.Styles styles) {
            Avalonia.Styling.Selector button = Avalonia.Styling.Selectors.OfType(null, typeof(global::Avalonia.Controls.Button));
            Avalonia.Styling.Selector captionButtons = Avalonia.Styling.Selectors.OfType(null, typeof(global::BradaVan.Desktop.ModernCaptionButtons));
            Avalonia.Styling.Selector commandButton = Avalonia.Styling.Selectors.Class(button, "windowCommand");
            Avalonia.Styling.Selector closeButton = Avalonia.Styling.Selectors.Class(button, "windowClose");

            Avalonia.Styling.Style captionButtonsStyle = new Avalonia.Styling.Style {
                        Selector = captionButtons,
                    };
            captionButtonsStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Layout.Layoutable.HeightProperty, 30.0));
            captionButtonsStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Controls.Primitives.TemplatedControl.TemplateProperty, new Avalonia.Markup.Xaml.Templates.ControlTemplate {
                        Content = Avalonia.Markup.Xaml.XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV2<global::Avalonia.Controls.IControl>(XamlClosure_4.Build, serviceProvider),
                    }));
            styles.Add(captionButtonsStyle);

            Avalonia.Styling.Style commandStyle = new Avalonia.Styling.Style {
                        Selector = commandButton,
                    };
            commandStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Controls.Primitives.TemplatedControl.BorderThicknessProperty, new Avalonia.Thickness(0, 0, 0, 0)));
            commandStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Controls.Primitives.TemplatedControl.BackgroundProperty, Avalonia.Media.Brush.Parse("Transparent")));
            commandStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Controls.Primitives.TemplatedControl.ForegroundProperty, WindowActiveBinding("CommandsForeground", "NonActiveCommandsForeground")));
            styles.Add(commandStyle);

            Avalonia.Styling.Style commandOverStyle = new Avalonia.Styling.Style {
                        Selector = Avalonia.Styling.Selectors.Class(commandButton, ":pointerover"),
                    };
            commandOverStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Controls.Primitives.TemplatedControl.ForegroundProperty, WindowActiveBinding("CommandsMouseOverFg", "NonActiveCommandsMouseOverFg")));
            styles.Add(commandOverStyle);

            Avalonia.Styling.Style commandOverPresenterStyle = new Avalonia.Styling.Style {
                        Selector = ContentPresenterOf(Avalonia.Styling.Selectors.Class(commandButton, ":pointerover")),
                    };
            commandOverPresenterStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Controls.Presenters.ContentPresenter.BackgroundProperty, WindowActiveBinding("CommandsMouseOverBg", "NonActiveCommandsMouseOverBg")));
            styles.Add(commandOverPresenterStyle);

            Avalonia.Styling.Style commandPressedPresenterStyle = new Avalonia.Styling.Style {
                        Selector = ContentPresenterOf(Avalonia.Styling.Selectors.Class(commandButton, ":pressed")),
                    };
            commandPressedPresenterStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Controls.Presenters.ContentPresenter.BackgroundProperty, WindowBinding("CommandsPressedBg", Avalonia.Data.BindingMode.Default)));
            styles.Add(commandPressedPresenterStyle);

            Avalonia.Styling.Style commandDisabledStyle = new Avalonia.Styling.Style {
                        Selector = Avalonia.Styling.Selectors.Class(commandButton, ":disabled"),
                    };
            commandDisabledStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Visual.OpacityProperty, 0.35));
            styles.Add(commandDisabledStyle);

            Avalonia.Styling.Style fullScreenStyle = new Avalonia.Styling.Style {
                        Selector = Avalonia.Styling.Selectors.Class(button, "windowFullScreen"),
                    };
            fullScreenStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Visual.IsVisibleProperty, false));
            styles.Add(fullScreenStyle);

            Avalonia.Styling.Style fullScreenPathStyle = new Avalonia.Styling.Style {
                        Selector = PathOf(Avalonia.Styling.Selectors.Class(button, "windowFullScreen")),
                    };
            fullScreenPathStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Controls.Shapes.Path.DataProperty, Avalonia.Media.Geometry.Parse("M2048 2048v-819h-205v469l-1493 -1493h469v-205h-819v819h205v-469l1493 1493h-469v205h819z")));
            styles.Add(fullScreenPathStyle);

            Avalonia.Styling.Style inFullScreenStyle = new Avalonia.Styling.Style {
                        Selector = Avalonia.Styling.Selectors.Class(ButtonInside(captionButtons, ":fullscreen"), "windowFullScreen"),
                    };
            inFullScreenStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Visual.IsVisibleProperty, true));
            styles.Add(inFullScreenStyle);

            Avalonia.Styling.Style inFullScreenPathStyle = new Avalonia.Styling.Style {
                        Selector = PathOf(Avalonia.Styling.Selectors.Class(ButtonInside(captionButtons, ":fullscreen"), "windowFullScreen")),
                    };
            inFullScreenPathStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Controls.Shapes.Path.DataProperty, Avalonia.Media.Geometry.Parse("M205 1024h819v-819h-205v469l-674 -674l-145 145l674 674h-469v205zM1374 1229h469v-205h-819v819h205v-469l674 674l145 -145z")));
            styles.Add(inFullScreenPathStyle);

            Avalonia.Styling.Style minimizePathStyle = new Avalonia.Styling.Style {
                        Selector = PathOf(Avalonia.Styling.Selectors.Class(button, "windowMinimize")),
                    };
            minimizePathStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Controls.Shapes.Path.DataProperty, Avalonia.Media.Geometry.Parse("M2048 1229v-205h-2048v205h2048z")));
            styles.Add(minimizePathStyle);

            Avalonia.Styling.Style restorePathStyle = new Avalonia.Styling.Style {
                        Selector = PathOf(Avalonia.Styling.Selectors.Class(button, "windowRestore")),
                    };
            restorePathStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Controls.Shapes.Path.DataProperty, Avalonia.Media.Geometry.Parse("M2048 2048v-2048h-2048v2048h2048zM1843 1843h-1638v-1638h1638v1638z")));
            styles.Add(restorePathStyle);

            Avalonia.Styling.Style maximizedRestorePathStyle = new Avalonia.Styling.Style {
                        Selector = PathOf(Avalonia.Styling.Selectors.Class(ButtonInside(captionButtons, ":maximized"), "windowRestore")),
                    };
            maximizedRestorePathStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Controls.Shapes.Path.DataProperty, Avalonia.Media.Geometry.Parse("M2048 410h-410v-410h-1638v1638h410v410h1638v-1638zM1434 1434h-1229v-1229h1229v1229zM1843 1843h-1229v-205h1024v-1024h205v1229z")));
            styles.Add(maximizedRestorePathStyle);

            Avalonia.Styling.Style fullScreenHiddenStyle = new Avalonia.Styling.Style {
                        Selector = Avalonia.Styling.Selectors.Or(new System.Collections.Generic.List<Avalonia.Styling.Selector>() {
                                    Avalonia.Styling.Selectors.Class(ButtonInside(captionButtons, ":fullscreen"), "windowMinimize"),
                                    Avalonia.Styling.Selectors.Class(ButtonInside(captionButtons, ":fullscreen"), "windowRestore"),
                                }),
                    };
            fullScreenHiddenStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Visual.IsVisibleProperty, false));
            styles.Add(fullScreenHiddenStyle);

            Avalonia.Styling.Style closeOverStyle = new Avalonia.Styling.Style {
                        Selector = Avalonia.Styling.Selectors.Class(closeButton, ":pointerover"),
                    };
            closeOverStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Controls.Primitives.TemplatedControl.ForegroundProperty, Avalonia.Media.Brush.Parse("White")));
            styles.Add(closeOverStyle);

            Avalonia.Styling.Style closeOverPresenterStyle = new Avalonia.Styling.Style {
                        Selector = ContentPresenterOf(Avalonia.Styling.Selectors.Class(closeButton, ":pointerover")),
                    };
            closeOverPresenterStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Controls.Presenters.ContentPresenter.BackgroundProperty, Avalonia.Media.Brush.Parse("#E81123")));
            styles.Add(closeOverPresenterStyle);

            Avalonia.Styling.Style closePressedPresenterStyle = new Avalonia.Styling.Style {
                        Selector = ContentPresenterOf(Avalonia.Styling.Selectors.Class(closeButton, ":pressed")),
                    };
            closePressedPresenterStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Controls.Presenters.ContentPresenter.BackgroundProperty, Avalonia.Media.Brush.Parse("#8BFF0A14")));
            styles.Add(closePressedPresenterStyle);

            Avalonia.Styling.Style closePathStyle = new Avalonia.Styling.Style {
                        Selector = PathOf(closeButton),
                    };
            closePathStyle.Setters.Add(new Avalonia.Styling.Setter(Avalonia.Controls.Shapes.Path.DataProperty, Avalonia.Media.Geometry.Parse("M1169 1024l879 -879l-145 -145l-879 879l-879 -879l-145 145l879 879l-879 879l145 145l879 -879l879 879l145 -145z")));
            styles.Add(closePathStyle);
        }

        private static Avalonia.Styling.Selector ContentPresenterOf(Avalonia.Styling.Selector owner) {
            return Avalonia.Styling.Selectors.Name(Avalonia.Styling.Selectors.OfType(Avalonia.Styling.Selectors.Template(owner), typeof(global::Avalonia.Controls.Presenters.ContentPresenter)), "PART_ContentPresenter");
        }

        private static Avalonia.Styling.Selector PathOf(Avalonia.Styling.Selector owner) {
            return Avalonia.Styling.Selectors.OfType(Avalonia.Styling.Selectors.Descendant(owner), typeof(global::Avalonia.Controls.Shapes.Path));
        }

        private static Avalonia.Styling.Selector ButtonInside(Avalonia.Styling.Selector captionButtons, string pseudoClass) {
            return Avalonia.Styling.Selectors.OfType(Avalonia.Styling.Selectors.Descendant(Avalonia.Styling.Selectors.Class(captionButtons, pseudoClass)), typeof(global::Avalonia.Controls.Button));
        }

        private static Avalonia.Data.MultiBinding WindowActiveBinding(string activePath, string inactivePath) {
            Avalonia.Data.MultiBinding binding = new Avalonia.Data.MultiBinding {
                        Converter = global::BradaVan.Desktop.Converters.WindowActive,
                    };
            binding.Bindings.Add(WindowBinding("IsActive", Avalonia.Data.BindingMode.OneWay));
            binding.Bindings.Add(WindowBinding(activePath, Avalonia.Data.BindingMode.OneWay));
            binding.Bindings.Add(WindowBinding(inactivePath, Avalonia.Data.BindingMode.OneWay));
            return binding;
        }

        private static Avalonia.Data.Binding WindowBinding(string path, Avalonia.Data.BindingMode mode) {
            return new Avalonia.Data.Binding(path, mode) {
                        RelativeSource = new Avalonia.Data.RelativeSource(Avalonia.Data.RelativeSourceMode.FindAncestor) {
                                    AncestorType = typeof(global::Avalonia.Controls.Window),
                                },
                    };
        }
    }
}
#pragma warning restore 1591
