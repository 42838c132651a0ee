// Stand-in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android): it shows the app's
// pages as the platform would, on a 360 x 640 screen, without a device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        private static bool alertsAnswered;

        /// <summary>
        /// The activity given to Init.
        /// </summary>
        public static global::Android.Content.Context Context { get; private set; }

        /// <summary>
        /// The button the next alerts are answered with: accept (true) unless a test sets it.
        /// </summary>
        public static bool AlertAnswer { get; set; } = true;

        /// <summary>
        /// The last alert shown: title and message.
        /// </summary>
        public static string LastAlert { get; private set; }

        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, PropertyStore>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });

            if (!alertsAnswered)
            {
                alertsAnswered = true;
                MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Forms), Page.AlertSignalName, (page, args) =>
                {
                    LastAlert = args.Title + ": " + args.Message;
                    Console.WriteLine("Alert: " + LastAlert);
                    args.SetResult(AlertAnswer);
                });
            }
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>
        /// Keeps the saved Application.Properties while the process runs, so that they are
        /// there again when the app is launched anew.
        /// </summary>
        class PropertyStore : IDeserializer
        {
            static IDictionary<string, object> saved = new Dictionary<string, object>();

            public Task<IDictionary<string, object>> DeserializePropertiesAsync() => Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>(saved));

            public Task SerializePropertiesAsync(IDictionary<string, object> properties)
            {
                saved = new Dictionary<string, object>(properties);
                return Task.CompletedTask;
            }
        }
    }

    /// <summary>
    /// Registers a renderer for an element type; the platform's Registrar finds it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    class AndroidDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(Platform.Android.Platform.ScreenWidth * ScalingFactor, Platform.Android.Platform.ScreenHeight * ScalingFactor);
        public override Size ScaledScreenSize => new Size(Platform.Android.Platform.ScreenWidth, Platform.Android.Platform.ScreenHeight);
        public override double ScalingFactor => Forms.Context.Resources.DisplayMetrics.Density;
    }

    class AndroidPlatformServices : IPlatformServices
    {
        private readonly Thread mainThread = Thread.CurrentThread;

        public bool IsInvokeRequired => Thread.CurrentThread != mainThread;
        public string RuntimePlatform => Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        /// <summary>
        /// Runs at once on the main thread (the one that called Forms.Init); from another thread
        /// the action waits until the main thread runs Platform.RunPending.
        /// </summary>
        public void BeginInvokeOnMainThread(Action action)
        {
            if (IsInvokeRequired)
            {
                Platform.Android.Platform.Pending.Enqueue(action);
            }
            else
            {
                action();
            }
        }

        public Ticker CreateTicker() => new StandInTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        /// <summary>
        /// The app names no font sizes, so every named size is the default one.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        /// <summary>
        /// Prints the address and keeps it.
        /// </summary>
        public void OpenUriAction(Uri uri)
        {
            Platform.Android.Platform.OpenedUris.Add(uri);
            Console.WriteLine("open " + uri);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => { if (!callback()) timer.Dispose(); }, null, interval, interval);
        }

        public void QuitApplication() { }

        /// <summary>
        /// Every native view asks for a line of 40 units, at most 100 wide.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(Math.Min(widthConstraint, 100), 40));

        class StandInTicker : Ticker
        {
            protected override void EnableTimer() { }
            protected override void DisableTimer() { }
        }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    internal static class StandIn { }
}

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self) =>
            new global::Android.Graphics.Color((int)(self.R * 255), (int)(self.G * 255), (int)(self.B * 255), (int)(self.A * 255));
    }

    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }
        global::Android.Views.View View { get; }
        void SetElement(VisualElement element);
    }

    public class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        public VisualElementRenderer(global::Android.Content.Context context) : base(context) { }

        public TElement Element { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;
        global::Android.Views.View IVisualElementRenderer.View => this;

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = (TElement)element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }
    }

    public class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : global::Android.Views.View
    {
        public ViewRenderer(global::Android.Content.Context context) : base(context) { }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            AddView(control);
        }
    }

    public class ViewRenderer : ViewRenderer<View, global::Android.Views.View>
    {
        public ViewRenderer(global::Android.Content.Context context) : base(context) { }
    }

    public class BoxRenderer : VisualElementRenderer<BoxView>
    {
        public BoxRenderer(global::Android.Content.Context context) : base(context) { }
    }

    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        /// <summary>
        /// Shows the app's main page and takes its modal navigation.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            application.NavigationProxy.Inner = new ModalNavigation();
            Platform.Show(application.MainPage);
            application.SendStart();
            application.MainPage.SendAppearing();

            // Choosing a tab makes its page appear and the one before disappear.
            if (application.MainPage is TabbedPage tabs)
            {
                var shown = tabs.CurrentPage;
                tabs.CurrentPageChanged += (sender, e) =>
                {
                    shown.SendDisappearing();
                    shown = tabs.CurrentPage;
                    shown.SendAppearing();
                };
            }
        }
    }

    /// <summary>
    /// The modal stack above the main page: a pushed page is shown and appears, a popped one
    /// disappears and the page below is back.
    /// </summary>
    class ModalNavigation : INavigation
    {
        private readonly List<Page> modalStack = new List<Page>();

        public IReadOnlyList<Page> ModalStack => modalStack;
        public IReadOnlyList<Page> NavigationStack => new List<Page>();

        public Task PushModalAsync(Page modal) => PushModalAsync(modal, true);

        public Task PushModalAsync(Page modal, bool animated)
        {
            modalStack.Add(modal);
            Platform.Show(modal);
            modal.SendAppearing();
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);

        public Task<Page> PopModalAsync(bool animated)
        {
            var modal = modalStack.Last();
            modalStack.Remove(modal);
            modal.SendDisappearing();
            return Task.FromResult(modal);
        }

        const string NoNavigationPage = "PushAsync is not supported globally on Android, please use a NavigationPage.";
        public void InsertPageBefore(Page page, Page before) => throw new InvalidOperationException(NoNavigationPage);
        public void RemovePage(Page page) => throw new InvalidOperationException(NoNavigationPage);
        public Task<Page> PopAsync() => throw new InvalidOperationException(NoNavigationPage);
        public Task<Page> PopAsync(bool animated) => throw new InvalidOperationException(NoNavigationPage);
        public Task PopToRootAsync() => throw new InvalidOperationException(NoNavigationPage);
        public Task PopToRootAsync(bool animated) => throw new InvalidOperationException(NoNavigationPage);
        public Task PushAsync(Page page) => throw new InvalidOperationException(NoNavigationPage);
        public Task PushAsync(Page page, bool animated) => throw new InvalidOperationException(NoNavigationPage);
    }

    public static class Platform
    {
        public const double ScreenWidth = 360;
        public const double ScreenHeight = 640;

        static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> Renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();

        /// <summary>
        /// The addresses opened with Device.OpenUri.
        /// </summary>
        public static List<Uri> OpenedUris { get; } = new List<Uri>();

        /// <summary>
        /// The page shown on top: the last modal page, else the main page.
        /// </summary>
        public static Page CurrentPage => Application.Current.NavigationProxy.ModalStack.LastOrDefault() ?? Application.Current.MainPage;

        internal static readonly System.Collections.Concurrent.ConcurrentQueue<Action> Pending = new System.Collections.Concurrent.ConcurrentQueue<Action>();

        /// <summary>
        /// Runs, on the calling main thread, what other threads have handed to it, as Android's
        /// main loop does.
        /// </summary>
        public static void RunPending()
        {
            while (Pending.TryDequeue(out var action))
            {
                action();
            }
        }

        public static IVisualElementRenderer GetRenderer(VisualElement element) =>
            Renderers.TryGetValue(element, out var renderer) ? renderer : null;

        /// <summary>
        /// Makes the page and all its elements, also those added later, platform-enabled, lays
        /// it out on the screen and draws the elements that have a registered renderer.
        /// </summary>
        internal static void Show(Page page)
        {
            Enable(page);
            page.DescendantAdded += (sender, e) => Enable(e.Element);
            page.Layout(new Rectangle(0, 0, ScreenWidth, ScreenHeight));
            foreach (var element in page.Descendants().OfType<VisualElement>())
            {
                CreateRenderer(element);
            }
        }

        static void Enable(Element element)
        {
            foreach (var visual in new[] { element }.Concat(element.Descendants()).OfType<VisualElement>())
            {
                visual.IsPlatformEnabled = true;
            }
        }

        static void CreateRenderer(VisualElement element)
        {
            var rendererType = Registrar.Registered.GetHandlerTypeForObject(element);
            if (rendererType == null || Renderers.TryGetValue(element, out _))
            {
                return;
            }

            var renderer = (IVisualElementRenderer)Activator.CreateInstance(rendererType, Forms.Context);
            renderer.SetElement(element);
            var density = renderer.View.Resources.DisplayMetrics.Density;
            var bounds = element.Bounds;
            renderer.View.Layout((int)(bounds.X * density), (int)(bounds.Y * density), (int)(bounds.Right * density), (int)(bounds.Bottom * density));
            renderer.View.Draw(new global::Android.Graphics.Canvas());
            Renderers.Add(element, renderer);
        }
    }
}

namespace ModernHttpClient
{
    /// <summary>
    /// The native HTTP handler is .NET's own here.
    /// </summary>
    public class NativeMessageHandler : System.Net.Http.HttpClientHandler { }
}

namespace OxyPlot.Xamarin.Forms.Platform
{
    internal static class StandIn { }
}

namespace OxyPlot.Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// No plot is shown, so there is nothing to register.
    /// </summary>
    public static class PlotViewRenderer
    {
        public static void Init() { }
    }
}

namespace VKalkulator.Droid
{
    /// <summary>
    /// The ids that the Android build generates from src/Droid/Resources.
    /// </summary>
    public partial class Resource
    {
        public partial class Layout
        {
            public const int Tabbar = 0x7f030000;
            public const int Toolbar = 0x7f030001;
        }
    }
}
