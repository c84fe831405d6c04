/*
 * Builds Avalonia style sheets in code for a set of controls and windows. Each fill method takes
 * an existing Styles root. It creates a XamlIlContext around the root, adds one or more Style
 * objects with their setters, and completes the name scope. Each wrapper method creates an empty
 * Styles, passes it to one fill method with the caller's service provider, and returns it. The
 * root is shared state: every style in a fill method is added to that same instance, and markup
 * extensions read from the context built for it.
 */
namespace CompiledAvaloniaXaml
{
    internal partial class av
    {
        /// <summary>
        /// Creates an empty Styles root, passes it with the service provider to hw, and returns
        /// that same instance, so the caller receives whatever hw added.
        /// </summary>
        public static global::Avalonia.Styling.Styles hx(global::System.IServiceProvider sp)
        {
            global::Avalonia.Styling.Styles __rootInstance = new global::Avalonia.Styling.Styles();
            hw(sp, __rootInstance);
            return __rootInstance;
        }

        /// <summary>
        /// Creates an empty Styles root, passes it with the service provider to hy, and returns
        /// that same instance.
        /// </summary>
        public static global::Avalonia.Styling.Styles hz(global::System.IServiceProvider sp)
        {
            global::Avalonia.Styling.Styles __rootInstance = new global::Avalonia.Styling.Styles();
            hy(sp, __rootInstance);
            return __rootInstance;
        }

        /// <summary>
        /// Fills the given root with one style for the Dialog control that replaces its control
        /// template. The root must not be null, because the context, the parent aliases and the
        /// final Add all go through it.
        /// </summary>
        public static void ia(global::System.IServiceProvider sp, global::Avalonia.Styling.Styles __rootInstance)
        {
            // The context carries the service provider and the markup file's resource URI, so
            // lookups made later through this context resolve against that file.
            global::XamlIlContext.Context<global::Avalonia.Styling.Styles> __context = new global::XamlIlContext.Context<global::Avalonia.Styling.Styles>(sp, new object[]{
                bo.Singleton}, "avares://BradaVan.Desktop/Resources/Controls/Dialog.axaml");
            // RootObject and IntermediateRoot are set before any style is built, so anything that
            // later receives this context sees the finished root rather than null.
            __context.RootObject = __rootInstance;
            __context.IntermediateRoot = __rootInstance;
            global::Avalonia.Styling.Styles __parent0 = __rootInstance;
            // __parent1 is the same Styles instance as __parent0, so adding to either one adds to
            // the caller's root.
            global::Avalonia.Styling.Styles __parent1 = __parent0;
            global::Avalonia.Styling.Style __w2 = new global::Avalonia.Styling.Style
            {
                // Is matches Dialog and any type derived from it, so subclasses of Dialog also get
                // this template.
                Selector = global::Avalonia.Styling.Selectors.Is(null, typeof(global::BradaVan.Desktop.Dialogs.Dialog))
            };
            global::Avalonia.Styling.Style __parent3 = __w2;
            global::Avalonia.Styling.Setter __w4 = new global::Avalonia.Styling.Setter
            {
                Property = global::Avalonia.Controls.Primitives.TemplatedControl.TemplateProperty,
                Value = new global::Avalonia.Markup.Xaml.Templates.ControlTemplate
                {
                    // The template content is not built here. The closure's Build method is
                    // captured together with __context and runs only when the template is applied.
                    // Each control then gets its own visual tree instead of sharing one instance.
                    Content = global::Avalonia.Markup.Xaml.XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV2<global::Avalonia.Controls.IControl>(global::CompiledAvaloniaXaml.av.XamlClosure_6.Build, __context)
                }
            };
            {
                // The setter joins the style before the style goes into the root, so the style is
                // complete when it becomes visible in the collection.
                __parent3.Setters.Add(__w4);
            }
            {
                // Appends the style to the caller's root. Styles added later take precedence over
                // earlier ones when both match with equal specificity.
                __parent1.Add(__w2);
            }

            // The name scope is attached only when the root is a StyledElement; for any other root
            // this step is skipped.
            if (__parent0 is global::Avalonia.StyledElement __topLevelParent) {
                global::Avalonia.Controls.NameScope.SetNameScope(__topLevelParent, __context.AvaloniaNameScope);
            }

            // Complete seals the name scope, so no names can be registered after this call. It
            // must run last, after every object that might register a name has been created.
            __context.AvaloniaNameScope.Complete();
        }

        /// <summary>
        /// Creates an empty Styles root, fills it through ia with the Dialog template style, and
        /// returns it.
        /// </summary>
        public static global::Avalonia.Styling.Styles ib(global::System.IServiceProvider sp)
        {
            global::Avalonia.Styling.Styles __rootInstance = new global::Avalonia.Styling.Styles();
            ia(sp, __rootInstance);
            return __rootInstance;
        }

        /// <summary>
        /// Fills the given root with one style for DialogOverlay. The style sets its alignment and
        /// the open and close animations that ModalOverlay exposes as properties. The caller must
        /// supply a non-null root.
        /// </summary>
        public static void ic(global::System.IServiceProvider sp, global::Avalonia.Styling.Styles __rootInstance)
        {
            global::XamlIlContext.Context<global::Avalonia.Styling.Styles> __context = new global::XamlIlContext.Context<global::Avalonia.Styling.Styles>(sp, new object[]{
                bp.Singleton}, "avares://BradaVan.Desktop/Resources/Controls/DialogOverlay.axaml");
            __context.RootObject = __rootInstance;
            __context.IntermediateRoot = __rootInstance;
            global::Avalonia.Styling.Styles __parent0 = __rootInstance;
            global::Avalonia.Styling.Styles __parent1 = __parent0;
            global::Avalonia.Styling.Style __w2 = new global::Avalonia.Styling.Style
            {
                // Is matches DialogOverlay and its subclasses.
                Selector = global::Avalonia.Styling.Selectors.Is(null, typeof(global::BradaVan.Desktop.Dialogs.DialogOverlay))
            };
            global::Avalonia.Styling.Style __parent3 = __w2;
            // Stretch makes the overlay take the full width it is given.
            global::Avalonia.Styling.Setter __w6 = new global::Avalonia.Styling.Setter
            {
                Property = global::Avalonia.Layout.Layoutable.HorizontalAlignmentProperty,
                Value = global::Avalonia.Layout.HorizontalAlignment.Stretch
            };
            {
                __parent3.Setters.Add(__w6);
            }

            // Center keeps the overlay at its natural height and places it in the middle
            // vertically, instead of stretching it.
            global::Avalonia.Styling.Setter __w9 = new global::Avalonia.Styling.Setter
            {
                Property = global::Avalonia.Layout.Layoutable.VerticalAlignmentProperty,
                Value = global::Avalonia.Layout.VerticalAlignment.Center
            };
            {
                __parent3.Setters.Add(__w9);
            }

            global::Avalonia.Styling.Setter __w12 = new global::Avalonia.Styling.Setter
            {
                // The value is an Animation object stored in the property. These setters only
                // supply it; running it is left to whatever reads OpenAnimationProperty.
                Property = global::BradaVan.Desktop.Controls.ModalOverlay.OpenAnimationProperty,
                Value = new global::Avalonia.Animation.Animation
                {
                    // One tick is 100 nanoseconds, so 5,000,000 ticks is 0.5 seconds. CubicEaseOut
                    // makes the change fast at the start and slow at the end.
                    Duration = global::System.TimeSpan.FromTicks((long)((decimal)5000000)),
                    Easing = global::Avalonia.Animation.Easings.Easing.Parse(@"CubicEaseOut"),
                    Children = 
                    {
                        new global::Avalonia.Animation.KeyFrame
                        {
                            // The cue is parsed with the invariant culture, so the percent text
                            // reads the same on any system locale.
                            Cue = global::Avalonia.Animation.Cue.Parse(@"0%", (global::System.Globalization.CultureInfo)global::System.Globalization.CultureInfo.InvariantCulture),
                            Setters = 
                            {
                                new global::Avalonia.Styling.Setter
                                {
                                    // At the start the scale is 0.95 on both axes and opacity is
                                    // 0: the element begins slightly shrunk and fully transparent.
                                    Property = global::Avalonia.Media.ScaleTransform.ScaleXProperty,
                                    Value = (object)((double)(0.95))
                                }
                                ,
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Media.ScaleTransform.ScaleYProperty,
                                    Value = (object)((double)(0.95))
                                }
                                ,
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Visual.OpacityProperty,
                                    Value = (object)((double)(0))
                                }

                            }
                        }
,
                        new global::Avalonia.Animation.KeyFrame
                        {
                            // By 0.25 seconds, half of the 0.5 second duration, the scale has
                            // reached 1 while opacity is only 0.5.
                            Cue = global::Avalonia.Animation.Cue.Parse(@"50%", (global::System.Globalization.CultureInfo)global::System.Globalization.CultureInfo.InvariantCulture),
                            Setters = 
                            {
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Media.ScaleTransform.ScaleXProperty,
                                    Value = (object)((double)(1))
                                }
                                ,
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Media.ScaleTransform.ScaleYProperty,
                                    Value = (object)((double)(1))
                                }
                                ,
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Visual.OpacityProperty,
                                    Value = (object)((double)(0.5))
                                }

                            }
                        }
,
                        new global::Avalonia.Animation.KeyFrame
                        {
                            // This frame sits at the same 50% cue with the same scale of 1 and
                            // opacity of 0.5 as the previous frame.
                            Cue = global::Avalonia.Animation.Cue.Parse(@"50%", (global::System.Globalization.CultureInfo)global::System.Globalization.CultureInfo.InvariantCulture),
                            Setters = 
                            {
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Media.ScaleTransform.ScaleXProperty,
                                    Value = (object)((double)(1))
                                }
                                ,
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Media.ScaleTransform.ScaleYProperty,
                                    Value = (object)((double)(1))
                                }
                                ,
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Visual.OpacityProperty,
                                    Value = (object)((double)(0.5))
                                }

                            }
                        }
,
                        new global::Avalonia.Animation.KeyFrame
                        {
                            // From 50% to 100% only opacity still changes, rising from 0.5 to 1,
                            // so the second half of the animation is a pure fade-in at full size.
                            Cue = global::Avalonia.Animation.Cue.Parse(@"100%", (global::System.Globalization.CultureInfo)global::System.Globalization.CultureInfo.InvariantCulture),
                            Setters = 
                            {
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Media.ScaleTransform.ScaleXProperty,
                                    Value = (object)((double)(1))
                                }
                                ,
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Media.ScaleTransform.ScaleYProperty,
                                    Value = (object)((double)(1))
                                }
                                ,
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Visual.OpacityProperty,
                                    Value = (object)((double)(1))
                                }

                            }
                        }

                    }
                }
            };
            {
                __parent3.Setters.Add(__w12);
            }

            // The close animation also lasts 0.5 seconds with CubicEaseOut, but has no 0% frame.
            // Its first key frame is at 50%.
            global::Avalonia.Styling.Setter __w15 = new global::Avalonia.Styling.Setter
            {
                // The value is the animation for closing; these setters only supply it through
                // ModalOverlay.CloseAnimationProperty.
                Property = global::BradaVan.Desktop.Controls.ModalOverlay.CloseAnimationProperty,
                Value = new global::Avalonia.Animation.Animation
                {
                    Duration = global::System.TimeSpan.FromTicks((long)((decimal)5000000)),
                    Easing = global::Avalonia.Animation.Easings.Easing.Parse(@"CubicEaseOut"),
                    Children = 
                    {
                        new global::Avalonia.Animation.KeyFrame
                        {
                            // This frame sets a scale of 0.95 and opacity 0 at the 50% cue.
                            Cue = global::Avalonia.Animation.Cue.Parse(@"50%", (global::System.Globalization.CultureInfo)global::System.Globalization.CultureInfo.InvariantCulture),
                            Setters = 
                            {
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Media.ScaleTransform.ScaleXProperty,
                                    Value = (object)((double)(0.95))
                                }
                                ,
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Media.ScaleTransform.ScaleYProperty,
                                    Value = (object)((double)(0.95))
                                }
                                ,
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Visual.OpacityProperty,
                                    Value = (object)((double)(0))
                                }

                            }
                        }
,
                        new global::Avalonia.Animation.KeyFrame
                        {
                            // A second frame at the same 50% cue sets the scale to 0 with opacity
                            // 0.
                            Cue = global::Avalonia.Animation.Cue.Parse(@"50%", (global::System.Globalization.CultureInfo)global::System.Globalization.CultureInfo.InvariantCulture),
                            Setters = 
                            {
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Media.ScaleTransform.ScaleXProperty,
                                    Value = (object)((double)(0))
                                }
                                ,
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Media.ScaleTransform.ScaleYProperty,
                                    Value = (object)((double)(0))
                                }
                                ,
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Visual.OpacityProperty,
                                    Value = (object)((double)(0))
                                }

                            }
                        }
,
                        new global::Avalonia.Animation.KeyFrame
                        {
                            // At 100% the scale stays 0 and opacity stays 0, so the element ends
                            // invisible and collapsed to no size.
                            Cue = global::Avalonia.Animation.Cue.Parse(@"100%", (global::System.Globalization.CultureInfo)global::System.Globalization.CultureInfo.InvariantCulture),
                            Setters = 
                            {
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Media.ScaleTransform.ScaleXProperty,
                                    Value = (object)((double)(0))
                                }
                                ,
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Media.ScaleTransform.ScaleYProperty,
                                    Value = (object)((double)(0))
                                }
                                ,
                                new global::Avalonia.Styling.Setter
                                {
                                    Property = global::Avalonia.Visual.OpacityProperty,
                                    Value = (object)((double)(0))
                                }

                            }
                        }

                    }
                }
            };
            {
                // Both animation setters go into the same DialogOverlay style, next to the
                // alignment setters.
                __parent3.Setters.Add(__w15);
            }

            {
                // The single DialogOverlay style is appended to the caller's root once all four of
                // its setters are in place.
                __parent1.Add(__w2);
            }

            if (__parent0 is global::Avalonia.StyledElement __topLevelParent) {
                global::Avalonia.Controls.NameScope.SetNameScope(__topLevelParent, __context.AvaloniaNameScope);
            }

            __context.AvaloniaNameScope.Complete();
        }

        /// <summary>
        /// Creates an empty Styles root, fills it through ic with the DialogOverlay style, and
        /// returns it.
        /// </summary>
        public static global::Avalonia.Styling.Styles ie(global::System.IServiceProvider sp)
        {
            global::Avalonia.Styling.Styles __rootInstance = new global::Avalonia.Styling.Styles();
            ic(sp, __rootInstance);
            return __rootInstance;
        }

        /// <summary>
        /// Fills the given root with one style that turns an AppWindow into a fixed, content-sized
        /// dialog window. The style applies only while the window carries the Dialog class.
        /// </summary>
        public static void ig(global::System.IServiceProvider sp, global::Avalonia.Styling.Styles __rootInstance)
        {
            global::XamlIlContext.Context<global::Avalonia.Styling.Styles> __context = new global::XamlIlContext.Context<global::Avalonia.Styling.Styles>(sp, new object[]{
                bq.Singleton}, "avares://BradaVan.Desktop/Resources/Controls/DialogWindow.axaml");
            __context.RootObject = __rootInstance;
            __context.IntermediateRoot = __rootInstance;
            global::Avalonia.Styling.Styles __parent0 = __rootInstance;
            global::Avalonia.Styling.Styles __parent1 = __parent0;
            global::Avalonia.Styling.Style __w2 = new global::Avalonia.Styling.Style
            {
                // OfType matches only the exact AppWindow type, not subclasses, and Class further
                // requires the Dialog style class. A plain AppWindow without that class is left
                // untouched.
                Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.OfType(null, typeof(global::BradaVan.Desktop.Controls.AppWindow)), @"Dialog")
            };
            global::Avalonia.Styling.Style __parent3 = __w2;
            global::Avalonia.Styling.Setter __w6 = new global::Avalonia.Styling.Setter
            {
                // Keeps the dialog out of the taskbar.
                Property = global::Avalonia.Controls.Window.ShowInTaskbarProperty,
                Value = (object)((bool)(false))
            };
            {
                __parent3.Setters.Add(__w6);
            }

            global::Avalonia.Styling.Setter __w9 = new global::Avalonia.Styling.Setter
            {
                // WidthAndHeight sizes the window to its content on both axes.
                Property = global::Avalonia.Controls.Window.SizeToContentProperty,
                Value = global::Avalonia.Controls.SizeToContent.WidthAndHeight
            };
            {
                __parent3.Setters.Add(__w9);
            }

            global::Avalonia.Styling.Setter __w12 = new global::Avalonia.Styling.Setter
            {
                // ShowIconProperty is declared on AppWindow. Setting it false hides the window's
                // icon for dialogs.
                Property = global::BradaVan.Desktop.Controls.AppWindow.ShowIconProperty,
                Value = (object)((bool)(false))
            };
            {
                __parent3.Setters.Add(__w12);
            }

            global::Avalonia.Styling.Setter __w15 = new global::Avalonia.Styling.Setter
            {
                // Turns off user resizing, which matches the window's size following its content.
                Property = global::Avalonia.Controls.Window.CanResizeProperty,
                Value = (object)((bool)(false))
            };
            {
                __parent3.Setters.Add(__w15);
            }
            global::Avalonia.Styling.Setter __w16 = new global::Avalonia.Styling.Setter
            {
                // CanMinimizeProperty is declared on AppWindow; false here stops the dialog from
                // being minimized.
                Property = global::BradaVan.Desktop.Controls.AppWindow.CanMinimizeProperty,
                Value = (object)((bool)(false))
            };
            {
                __parent3.Setters.Add(__w16);
            }

            {
                // The one style, with all five setters, is appended to the caller's root.
                __parent1.Add(__w2);
            }

            if (__parent0 is global::Avalonia.StyledElement __topLevelParent) {
                global::Avalonia.Controls.NameScope.SetNameScope(__topLevelParent, __context.AvaloniaNameScope);
            }

            __context.AvaloniaNameScope.Complete();
        }

        /// <summary>
        /// Creates an empty Styles root, fills it through ig with the dialog window style, and
        /// returns it.
        /// </summary>
        public static global::Avalonia.Styling.Styles ih(global::System.IServiceProvider sp)
        {
            global::Avalonia.Styling.Styles __rootInstance = new global::Avalonia.Styling.Styles();
            ig(sp, __rootInstance);
            return __rootInstance;
        }

        /// <summary>
        /// Creates an empty Styles root, passes it with the service provider to ii, and returns
        /// that same instance.
        /// </summary>
        public static global::Avalonia.Styling.Styles ij(global::System.IServiceProvider sp)
        {
            global::Avalonia.Styling.Styles __rootInstance = new global::Avalonia.Styling.Styles();
            ii(sp, __rootInstance);
            return __rootInstance;
        }

        /// <summary>
        /// Creates an empty Styles root, passes it with the service provider to ik, and returns
        /// that same instance.
        /// </summary>
        public static global::Avalonia.Styling.Styles il(global::System.IServiceProvider sp)
        {
            global::Avalonia.Styling.Styles __rootInstance = new global::Avalonia.Styling.Styles();
            ik(sp, __rootInstance);
            return __rootInstance;
        }

        /// <summary>
        /// Fills the given root with three GridSplitter styles. One sets the background for every
        /// GridSplitter. The other two replace the template when the splitter carries the Vertical
        /// or Horizontal class.
        /// </summary>
        public static void im(global::System.IServiceProvider sp, global::Avalonia.Styling.Styles __rootInstance)
        {
            global::XamlIlContext.Context<global::Avalonia.Styling.Styles> __context = new global::XamlIlContext.Context<global::Avalonia.Styling.Styles>(sp, new object[]{
                bt.Singleton}, "avares://BradaVan.Desktop/Resources/Controls/GridSplitter.axaml");
            __context.RootObject = __rootInstance;
            __context.IntermediateRoot = __rootInstance;
            global::Avalonia.Styling.Styles __parent0 = __rootInstance;
            global::Avalonia.Styling.Styles __parent1 = __parent0;
            // __parent1, __parent2 and __parent3 all alias the caller's root. Styles added through
            // any of them go into the same collection in the order of the calls.
            global::Avalonia.Styling.Styles __parent2 = __parent1;
            global::Avalonia.Styling.Styles __parent3 = __parent2;
            global::Avalonia.Styling.Style __parent4;
            global::Avalonia.Styling.Style __w5 = new global::Avalonia.Styling.Style()
            {
                // OfType matches only the exact GridSplitter type; subclasses are not matched by
                // this selector.
                Selector = global::Avalonia.Styling.Selectors.OfType(null, typeof(global::Avalonia.Controls.GridSplitter))
            };
            __parent4 = __w5;
            global::Avalonia.Styling.Setter __w6 = new global::Avalonia.Styling.Setter()
            {
                // DynamicResource looks up the Gray6Brush key through the context when the style
                // is applied. If the resource changes later, the background follows the change
                // instead of keeping the first value.
                Property = global::Avalonia.Controls.Primitives.TemplatedControl.BackgroundProperty,
                Value = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension(@"Gray6Brush").ProvideValue(__context)
            };
            // The background style is added first. The class styles added after it can override
            // it, but they set only Template.
            __parent4.Setters.Add(__w6);
            __parent3.Add(__w5);
            global::Avalonia.Styling.Style __w7 = new global::Avalonia.Styling.Style()
            {
                // Matches a GridSplitter that has the Vertical class. It is added after the base
                // style, so a splitter with this class gets both the background and this template.
                Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.OfType(null, typeof(global::Avalonia.Controls.GridSplitter)), @"Vertical")
            };
            global::Avalonia.Styling.Style __parent6 = __w7;
            global::Avalonia.Styling.Setter __w8 = new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Controls.Primitives.TemplatedControl.TemplateProperty,
                Value = new global::Avalonia.Markup.Xaml.Templates.ControlTemplate()
                {
                    // Defers the vertical template content to XamlClosure_8.Build, which runs with
                    // this context each time the template is applied.
                    Content = global::Avalonia.Markup.Xaml.XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV2<global::Avalonia.Controls.IControl>(global::CompiledAvaloniaXaml.av.XamlClosure_8.Build, __context)
                }
            };
            __parent6.Setters.Add(__w8);
            __parent1.Add(__w7);
            global::Avalonia.Styling.Style __w9 = new global::Avalonia.Styling.Style()
            {
                // Matches a GridSplitter that has the Horizontal class, with its own deferred
                // template.
                Selector = global::Avalonia.Styling.Selectors.Class(global::Avalonia.Styling.Selectors.OfType(null, typeof(global::Avalonia.Controls.GridSplitter)), @"Horizontal")
            };
            global::Avalonia.Styling.Style __parent8 = __w9;
            global::Avalonia.Styling.Setter __w10 = new global::Avalonia.Styling.Setter()
            {
                Property = global::Avalonia.Controls.Primitives.TemplatedControl.TemplateProperty,
                Value = new global::Avalonia.Markup.Xaml.Templates.ControlTemplate()
                {
                    // Defers the horizontal template content to XamlClosure_9.Build, which runs
                    // with the same captured context.
                    Content = global::Avalonia.Markup.Xaml.XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV2<global::Avalonia.Controls.IControl>(global::CompiledAvaloniaXaml.av.XamlClosure_9.Build, __context)
                }
            };
            __parent8.Setters.Add(__w10);
            // If a splitter carries both classes, this Horizontal style is added after the
            // Vertical one and wins when both set Template.
            __parent1.Add(__w9);
            if (__parent0 is global::Avalonia.StyledElement __topLevelParent) {
                global::Avalonia.Controls.NameScope.SetNameScope(__topLevelParent, __context.AvaloniaNameScope);
            }

            __context.AvaloniaNameScope.Complete();
        }

        /// <summary>
        /// Creates an empty Styles root, fills it through im with the GridSplitter styles, and
        /// returns it.
        /// </summary>
        public static global::Avalonia.Styling.Styles io(global::System.IServiceProvider sp)
        {
            global::Avalonia.Styling.Styles __rootInstance = new global::Avalonia.Styling.Styles();
            im(sp, __rootInstance);
            return __rootInstance;
        }

        /// <summary>
        /// Creates an empty Styles root, passes it with the service provider to ip, and returns
        /// that same instance.
        /// </summary>
        public static global::Avalonia.Styling.Styles iq(global::System.IServiceProvider sp)
        {
            global::Avalonia.Styling.Styles __rootInstance = new global::Avalonia.Styling.Styles();
            ip(sp, __rootInstance);
            return __rootInstance;
        }

        /// <summary>
        /// Fills the given root with one ProgressRing style that gives the ring a width of 80 and
        /// keeps its height equal to its width.
        /// </summary>
        public static void ir(global::System.IServiceProvider sp, global::Avalonia.Styling.Styles __rootInstance)
        {
            global::XamlIlContext.Context<global::Avalonia.Styling.Styles> __context = new global::XamlIlContext.Context<global::Avalonia.Styling.Styles>(sp, new object[]{
                bv.Singleton}, "avares://BradaVan.Desktop/Resources/Controls/ProgressRing.axaml");
            __context.RootObject = __rootInstance;
            __context.IntermediateRoot = __rootInstance;
            global::Avalonia.Styling.Styles __parent0 = __rootInstance;
            global::Avalonia.Styling.Styles __parent1 = __parent0;
            global::Avalonia.Styling.Style __parent2;
            global::Avalonia.Styling.Style __w3 = new global::Avalonia.Styling.Style()
            {
                // OfType matches only the exact ProgressRing type.
                Selector = global::Avalonia.Styling.Selectors.OfType(null, typeof(global::AvaloniaProgressRing.ProgressRing))
            };
            __parent2 = __w3;
            // The property and value go straight to the Setter constructor. The result matches
            // setting Property and Value, and the boxed double 80 is the default width.
            global::Avalonia.Styling.Setter __w4 = new global::Avalonia.Styling.Setter(
                global::Avalonia.Layout.Layoutable.WidthProperty,
                (object)((double)(80))
            );
            __parent2.Setters.Add(__w4);
            global::Avalonia.Styling.Setter __w5 = new global::Avalonia.Styling.Setter()
            {
                // Height is bound rather than fixed. A RelativeSource of Self makes the binding
                // read the ring's own Width property, so the ring stays square.
                Property = global::Avalonia.Layout.Layoutable.HeightProperty,
                Value = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension()
                {
                    // The RelativeSource and the binding are both resolved through __context,
                    // which needs RootObject set beforehand. Example: with the style's width of 80
                    // the height is 80. If a ring sets a local Width of 120, the binding follows
                    // and the height becomes 120.
                    RelativeSource = new global::Avalonia.Markup.Xaml.MarkupExtensions.RelativeSourceExtension(global::Avalonia.Data.RelativeSourceMode.Self).ProvideValue(__context),
                    Path = @"Width"
                }.ProvideValue(__context)
            };
            __parent2.Setters.Add(__w5);
            __parent1.Add(__w3);
            if (__parent0 is global::Avalonia.StyledElement __topLevelParent) {
                global::Avalonia.Controls.NameScope.SetNameScope(__topLevelParent, __context.AvaloniaNameScope);
            }

            __context.AvaloniaNameScope.Complete();
        }

        /// <summary>
        /// Creates an empty Styles root, fills it through ir with the ProgressRing style, and
        /// returns it.
        /// </summary>
        public static global::Avalonia.Styling.Styles it(global::System.IServiceProvider sp)
        {
            global::Avalonia.Styling.Styles __rootInstance = new global::Avalonia.Styling.Styles();
            ir(sp, __rootInstance);
            return __rootInstance;
        }

        /// <summary>
        /// Creates an empty Styles root, passes it with the service provider to iu, and returns
        /// that same instance.
        /// </summary>
        public static global::Avalonia.Styling.Styles iv(global::System.IServiceProvider sp)
        {
            global::Avalonia.Styling.Styles __rootInstance = new global::Avalonia.Styling.Styles();
            iu(sp, __rootInstance);
            return __rootInstance;
        }

        /// <summary>
        /// Fills the given root with one style whose only content is four resources, each set to
        /// zero. The style has no setters.
        /// </summary>
        public static void iw(global::System.IServiceProvider sp, global::Avalonia.Styling.Styles __rootInstance)
        {
            global::XamlIlContext.Context<global::Avalonia.Styling.Styles> __context = new global::XamlIlContext.Context<global::Avalonia.Styling.Styles>(sp, new object[]{
                bx.Singleton}, "avares://BradaVan.Desktop/Resources/Controls/Slider.axaml");
            __context.RootObject = __rootInstance;
            __context.IntermediateRoot = __rootInstance;
            global::Avalonia.Styling.Styles __parent0 = __rootInstance;
            global::Avalonia.Styling.Styles __parent1 = __parent0;
            global::Avalonia.Styling.Style __w2 = new global::Avalonia.Styling.Style
            {
                // Matches only the exact TextBox type. The resources below belong to this style
                // rather than to the root's own resource dictionary.
                Selector = global::Avalonia.Styling.Selectors.OfType(null, typeof(global::Avalonia.Controls.TextBox))
            };
            global::Avalonia.Styling.Style __parent2 = __w2;
            // The two size keys are stored as doubles of 0. A lookup of these keys that reaches
            // this style's resources gets 0.
            __parent2.Resources.Add((object)@"SliderHorizontalHeight", (object)(double)(0));
            __parent2.Resources.Add((object)@"SliderVerticalWidth", (object)(double)(0));
            // The two margin keys are stored as GridLength values of 0 pixels, not as doubles.
            // Anything that reads them must expect a GridLength.
            __parent2.Resources.Add((object)@"SliderPreContentMargin", (object)new global::Avalonia.Controls.GridLength(0, global::Avalonia.Controls.GridUnitType.Pixel));
            __parent2.Resources.Add((object)@"SliderPostContentMargin", (object)new global::Avalonia.Controls.GridLength(0, global::Avalonia.Controls.GridUnitType.Pixel));
            {
                // The style is added to the root only after its four resources are in place.
                __parent1.Add(__w2);
            }

            if (__parent0 is global::Avalonia.StyledElement __topLevelParent) {
                global::Avalonia.Controls.NameScope.SetNameScope(__topLevelParent, __context.AvaloniaNameScope);
            }

            __context.AvaloniaNameScope.Complete();
        }

        /// <summary>
        /// Creates an empty Styles root, fills it through iw with the TextBox resource style, and
        /// returns it.
        /// </summary>
        public static global::Avalonia.Styling.Styles ix(global::System.IServiceProvider sp)
        {
            global::Avalonia.Styling.Styles __rootInstance = new global::Avalonia.Styling.Styles();
            iw(sp, __rootInstance);
            return __rootInstance;
        }

        /// <summary>
        /// Creates an empty Styles root, passes it with the service provider to iy, and returns
        /// that same instance.
        /// </summary>
        public static global::Avalonia.Styling.Styles iz(global::System.IServiceProvider sp)
        {
            global::Avalonia.Styling.Styles __rootInstance = new global::Avalonia.Styling.Styles();
            iy(sp, __rootInstance);
            return __rootInstance;
        }

        /// <summary>
        /// Creates an empty Styles root, passes it with the service provider to ja, and returns
        /// that same instance.
        /// </summary>
        public static global::Avalonia.Styling.Styles jb(global::System.IServiceProvider sp)
        {
            global::Avalonia.Styling.Styles __rootInstance = new global::Avalonia.Styling.Styles();
            ja(sp, __rootInstance);
            return __rootInstance;
        }
    }
}
