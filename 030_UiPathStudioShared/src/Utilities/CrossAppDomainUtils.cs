/*
 * Sets up the WPF application, the Actipro theme, translated control strings and per-window
 * chrome, and positions dialogs over the process main window. Theme setup starts with
 * MakeSureApplicationExists and SetTheme. The Add…ThemeWindowLoadedEvent methods then hook the
 * Loaded event of every Window. The dark handler gives plain windows themed brushes and a
 * WindowChrome, and OnChromeWindowClosed removes that chrome when the window closes.
 * ShowDialogCenteredOnMainWindow owns the dialog by the main window, then uses user32 window
 * rectangles and the DPI transform to place it before showing it modally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using ActiproSoftware;
using ActiproSoftware.Products.Shared;
using ActiproSoftware.Products.Shell;
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting;
using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt.Implementation;
using ActiproSoftware.Windows.Themes;
using Microsoft.Win32;
using UiPath.Shared;
using UiPath.Studio.Shared.LocalizationResources;
using UiPath.Studio.Shared.Themes;
using Application = System.Windows.Application;
using Window = System.Windows.Window;

namespace UiPath.Studio.Shared.Utilities
{
    public class CrossAppDomainUtils
    {
        /// <summary>
        /// Maps the prefix of a resource property name to one Actipro product's string override
        /// setter, so a name such as Shell_Foo goes to the Shell setter. Lookup uses the default
        /// string comparer, so prefixes are case-sensitive.
        /// </summary>
        private static readonly  Dictionary<string, Action<string, string>> _actiproStringResourcesSetters = new Dictionary<string, Action<string, string>>
        {
            {"Docking", ActiproSoftware.Products.Docking.SR.SetCustomString},
            {"Editors", ActiproSoftware.Products.Editors.SR.SetCustomString},
            {"Grids", ActiproSoftware.Products.Grids.SR.SetCustomString},
            {"MicroCharts", ActiproSoftware.Products.MicroCharts.SR.SetCustomString},
            {"Navigation", ActiproSoftware.Products.Navigation.SR.SetCustomString},
            {"Shell", ActiproSoftware.Products.Shell.SR.SetCustomString},
            {"Ribbon", ActiproSoftware.Products.Ribbon.SR.SetCustomString},
            {"Shared", ActiproSoftware.Products.Shared.SR.SetCustomString},
            {"SyntaxEditor", ActiproSoftware.Products.SyntaxEditor.SR.SetCustomString},
            {"SyntaxEditorAddonsDotNet", ActiproSoftware.Products.SyntaxEditor.Addons.DotNet.SR.SetCustomString},
            {"SyntaxEditorAddonsXml", ActiproSoftware.Products.SyntaxEditor.Addons.Xml.SR.SetCustomString},
            {"Text", ActiproSoftware.Products.Text.SR.SetCustomString},
            {"TextAddonsDotNet", ActiproSoftware.Products.Text.Addons.DotNet.SR.SetCustomString},
            {"TextAddonsXml", ActiproSoftware.Products.Text.Addons.Xml.SR.SetCustomString},
            {"TextLLParser", ActiproSoftware.Products.Text.LLParser.SR.SetCustomString},
            {"Views", ActiproSoftware.Products.Views.SR.SetCustomString}
        };

        /// <summary>
        /// Retrieves the bounding rectangle of the specified window, in screen coordinates.
        /// </summary>
        /// <param name="hwnd">The window handle.</param>
        /// <param name="rect">The rectangle.</param>
        /// <returns>Nonzero on success, zero otherwise.</returns>
        [DllImport("user32.dll")]
        private static extern int GetWindowRect(IntPtr hwnd, out RECT rect);

        /// <summary>
        /// The MoveWindow function changes the position and dimensions of
        /// the specified window. For a top-level window, the position and
        /// dimensions are relative to the upper-left corner of the screen.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool bRepaint);

        /// <summary>
        /// Registers a class handler, so every Window that loads afterwards in this process gets
        /// the dark handling. Class handlers cannot be unregistered, so each call adds one more
        /// handler for the life of the process.
        /// </summary>
        public static void AddDarkThemeWindowLoadedEvent()
        {
            EventManager.RegisterClassHandler(typeof(Window), FrameworkElement.LoadedEvent, new RoutedEventHandler(OnWindowLoadedDarkTheme));
        }

        /// <summary>
        /// The light handler restyles nothing. Windows that already carry chrome only get the
        /// close-time cleanup.
        /// </summary>
        public static void AddLightThemeWindowLoadedEvent()
        {
            EventManager.RegisterClassHandler(typeof(Window), FrameworkElement.LoadedEvent, new RoutedEventHandler(OnWindowLoadedLightTheme));
        }
        
        private static void OnWindowLoadedLightTheme(object sender, RoutedEventArgs e)
        {
            CheckExistingWindowChrome(sender);
        }
        
        /// <summary>
        /// Returns true for ribbon windows and windows that already have a WindowChrome, after
        /// arranging for that chrome to be cleared on close. The dark handler leaves such windows
        /// as they are. Any exception is traced and reported as false.
        /// </summary>
        private static bool CheckExistingWindowChrome(object sender)
        {
            try
            {
                if (sender is Window window && (window is ActiproSoftware.Windows.Controls.Ribbon.RibbonWindow || WindowChrome.GetChrome(window) != null))
                {
                    AttachWindowClosedEvent(window);
                    // Invoking an empty delegate at DataBind priority returns only after the
                    // dispatcher has run the queued work at that priority or higher.
                    Application.Current.Dispatcher.Invoke(delegate { }, System.Windows.Threading.DispatcherPriority.DataBind);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
            return false;
        }

        private static void OnWindowLoadedDarkTheme(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender is Window window)
                {
                    // Windows that already have chrome need only the close handler that
                    // CheckExistingWindowChrome has just attached.
                    if (CheckExistingWindowChrome(sender))
                        return;
                    
                    // the window chrome attached to a window shadow causes an infinite loop when the shadow is resized in OnFrameReRender method
                    // which causes the window chrome to be resized and trigger the shadow resize again. should be handled by AP as a fix.
                    if (window.GetType().FullName.StartsWith("ActiproSoftware") && window.GetType().Name == "WindowChromeShadow")
                    {
                        return;
                    }

                    // This is a reference comparison, so only the shared Brushes.Transparent
                    // instance keeps its foreground. Any other brush is replaced by the theme's
                    // normal window foreground.
                    if (window.Foreground != Brushes.Transparent)
                    {
                        window.Foreground = Application.Current.TryFindResource(AssetResourceKeys.WindowForegroundNormalBrushKey) as SolidColorBrush;
                    }

                    // Windows with a transparent or null background keep their look and get no
                    // chrome.
                    if (window.Background == Brushes.Transparent || window.Background == null)
                    {
                        return;
                    }

                    window.Background = Application.Current.TryFindResource(AssetResourceKeys.WindowBackgroundNormalBrushKey) as SolidColorBrush;
                    // Windows whose type comes from the System.Activities.Presentation assembly
                    // also get a merged dictionary of system colour overrides from the workflow
                    // plugin's themes.
                    if (window.GetType().Assembly.FullName.Contains("System.Activities.Presentation"))
                    {
                        window.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/UiPath.Studio.Plugin.Workflow;component/Themes/SystemColors.xaml", UriKind.Relative) });
                    }

                    // Each window gets its own new WindowChrome. It is paired with
                    // AttachWindowClosedEvent, so the chrome is removed again when this window
                    // closes.
                    WindowChrome.SetChrome(window, new WindowChrome());
                    AttachWindowClosedEvent(window);
                    // Returns only after the dispatcher has drained the work queued at Loaded
                    // priority or above.
                    Application.Current.Dispatcher.Invoke(delegate { }, System.Windows.Threading.DispatcherPriority.Loaded);
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }

        /// <summary>
        /// The order matters. An Application must exist before the theme manager is used. Custom
        /// themes are registered before CurrentTheme is assigned, so themeName may name one of
        /// them.
        /// </summary>
        public static void SetTheme(string themeName)
        {
            MakeSureApplicationExists();
            ThemeDefinitions.RegisterCustomThemes();
            ThemeManager.AreNativeThemesEnabled = true;
            ThemeManager.CurrentTheme = themeName;
        }

        public static void LoadActiproStringResources()
        {
            // Each public property of ActiProResources names one override in the form
            // Product_StringId. For example, Shell_Foo sends the resource text stored under that
            // name to the Shell setter with the id Foo.
            var resourcePropertyNames = typeof(ActiProResources).GetProperties().Select(property => property.Name);

            if (resourcePropertyNames == null || resourcePropertyNames.Count() == 0)
                return;

            foreach (var resourcePropertyName in resourcePropertyNames)
            {
                var segments = resourcePropertyName.Split(new[] {'_'});
                // Names with no underscore are skipped, such as the class's own ResourceManager
                // property.
                if (segments.Count() < 2)
                    continue;

                // Unknown prefixes are ignored. Only the segment after the first underscore is
                // passed on as the string id.
                if (_actiproStringResourcesSetters.TryGetValue(segments[0], out var setter))
                {
                    var s = ActiProResources.ResourceManager.GetString(resourcePropertyName);
                    // When no text exists for a name, this code sets no override for it.
                    if(s != null)
                        setter(segments[1], s);
                }
                    
            }
        }

        public static void MakeSureApplicationExists()
        {
            // Creating an Application sets Application.Current, so repeated calls create only one
            // instance.
            if (Application.Current == null)
            {
                var application = new Application();
                // Closing windows never ends this Application. It lives until ShutdownApplication
                // or some other explicit Shutdown.
                application.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            }
        }

        public static void ShutdownApplication()
        {
            Application.Current?.Shutdown();
        }

        // This is here as a workaround for an issue occuring when using WPF windows of the main app inside of Studio's extension process
        // Without it, the application would no longer allow clicking elements of the main window, due to Studio's extension process thinking it's modal
        public static void SetMainWindowAsOwner(Window childWindow)
        {
            // EnsureHandle creates the native window without showing it, which setting Owner
            // needs. The current process's main window becomes the owner, so the child stays above
            // it.
            var interopHelper = new WindowInteropHelper(childWindow);
            interopHelper.EnsureHandle();
            interopHelper.Owner = Process.GetCurrentProcess().MainWindowHandle;
        }

        /// <summary>
        /// Shows a window, centered over the main window. For this to work, makes sure the STA COM thread issue mentioned
        /// in SetMainWindowAsOwner is fixed, by using `SetMainWindowAsOwner`.
        /// </summary>
        public static bool? ShowDialogCenteredOnMainWindow(Window childWindow)
        {
            // The child window must be owned by the parent one for the centering functionality to work, otherwise we don't have a "reference" window for the centering algorithm
            SetMainWindowAsOwner(childWindow);
            
            // A second helper reads back the owner handle that was just set. That window is the
            // reference for centering.
            var childHelper = new WindowInteropHelper(childWindow);
            childHelper.EnsureHandle();
            var childHandle = childHelper.Handle;
            var parentHandle = childHelper.Owner;

            // Reminder, screen coordinates may not start from 0,0 (upper left corner of screen)
            // As an example, in a dual screen setup where the screens have a horizontal arrangement, the screen on the right can have origin (0,0),
            // meanwhile, the screen on the left can have (-1920,0). x is negative for the top left position of the parent window, hence, the Left coordinate will be a negative number
            
            // Identify screen x,y coordinates of both the parent and child windows
            GetWindowRect(parentHandle, out var parentWindowRectInScreenCoordinates);
            GetWindowRect(childHandle, out var childWindowRectInScreenCoordinates);
            
            // Make sure to use the correct DPIs for the centering algorithm, as each screen can have different scaling values
            var childHwnd = HwndSource.FromHwnd(childHandle);
            // This is the child's device-to-DIP transform. At 150% scaling it divides pixel values
            // by 1.5.
            var matrix = childHwnd.CompositionTarget.TransformFromDevice;
            
            // Convert from device pixels to device independent units
            var deviceSizeOfParent = matrix.Transform(new Point(parentWindowRectInScreenCoordinates.Width, parentWindowRectInScreenCoordinates.Height));
            var deviceTopLeftPositionOfParent = matrix.Transform(new Point(parentWindowRectInScreenCoordinates.Left, parentWindowRectInScreenCoordinates.Top));

            // Manual startup lets the Left and Top values assigned below take effect. Example: a
            // parent at pixel Left -1920 with size 1920 x 1080 at 150% becomes Left -1280 with
            // size 1280 x 720 in DIPs. A child 400 wide then gets Left = -1280 + (1280 - 400) / 2
            // = -840.
            childWindow.WindowStartupLocation = WindowStartupLocation.Manual;

            // Using screen coordinates here, because the windows width/height returns values in screen coordinates not device coordinates
            var deviceSizeOfChild = matrix.Transform(new Point(childWindowRectInScreenCoordinates.Width, childWindowRectInScreenCoordinates.Height));
            var childWidth = double.IsNaN(childWindow.Width) ? deviceSizeOfChild.X : childWindow.Width;
            var childHeight = double.IsNaN(childWindow.Height) ? deviceSizeOfChild.Y : childWindow.Height;
            childWindow.Left = deviceTopLeftPositionOfParent.X + (deviceSizeOfParent.X - childWidth) / 2;
            // Width and Height are the requested sizes. An unset size is NaN, so the measured
            // window rectangle, converted to device independent units, is used instead.
            childWindow.Top = deviceTopLeftPositionOfParent.Y + (deviceSizeOfParent.Y - childHeight) / 2;
            
            // Showing it as a dialog serves two purposes:
            // 1) The .ShowDialog method locks the STA COM Thread, preventing any interaction at all
            // 2) Since this is a child window, it disallows any interaction with the second window
            var dialogResult = childWindow.ShowDialog();
            // ShowDialog returns after the window closes. It gives true or false from
            // DialogResult, or null when no result was set.
            return dialogResult;
        }

        /// <summary>
        /// Overrides WPF defaults for the whole process. Call it once, because OverrideMetadata
        /// throws when the same property is overridden again for the same type. The tooltip
        /// duration of int.MaxValue / 2 is 1073741823 ms, about 12.4 days. The default language is
        /// read from CurrentUICulture at the time of this call.
        /// </summary>
        public static void SetApplicationWideProperties()
        {
            // The default behaviour for tooltips is to hide them after a preset amount. Being a large application, this is a bad UX, the user might be more confused, and loses time on reading them.
            // This change disables this feature, only hiding tooltips when mouse is not over (default relative to hover). 
            ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(DependencyObject), new FrameworkPropertyMetadata(int.MaxValue / 2));
            
            // Just as above, disabled (grayed out) elements will still show tooltips
            ToolTipService.ShowOnDisabledProperty.OverrideMetadata(typeof(DependencyObject), new FrameworkPropertyMetadata(true));

            // Any elements created and included in the view VisualTreeHierarchy will not have their language set until they will dispatch events
            // https://stackoverflow.com/questions/66862545/a-frameworkelements-language-is-empty-in-wpf-until-it-dispatches-events
            // This workaround will define a new (ned) default language to any FrameworkElement item
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentUICulture.IetfLanguageTag)));
        }
        
        /// <summary>
        /// Pairs a chromed window with OnChromeWindowClosed, which clears its chrome when the
        /// window closes.
        /// </summary>
        private static void AttachWindowClosedEvent(Window window)
        {
            window.Closed += OnChromeWindowClosed;
        }

        /// <summary>
        /// Removes itself from the window before clearing the chrome. A failure to clear is traced
        /// and otherwise ignored.
        /// </summary>
        private static void OnChromeWindowClosed(object sender, EventArgs e)
        {
            var window = sender as Window;
            // There is a bug where the window is closed without null chrome. The chrome does not automatically reattach for the same window handle, which causes a crash.
            window.Closed -= OnChromeWindowClosed;
            try
            {
                WindowChrome.SetChrome(window, null);
            }
            catch (Exception e1)
            {
                e1.Trace();
            }
        }

        /// <summary>
        /// Matches the Win32 RECT layout of four ints filled by GetWindowRect. Width and Height are
        /// derived; for example, Left -1920 and Right 0 give Width 1920.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public int Width
            {
                get { return Right - Left; }
            }

            public int Height
            {
                get { return Bottom - Top; }
            }
        }
    }
}
