// Plain stand-in for the Silverlight plug-in runtime: only the members that the app's files call.
// Elements render themselves as text in place of the browser's drawing.
namespace System.Windows
{
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;

    public class StartupEventArgs : EventArgs { }
    public class RoutedEventArgs : EventArgs { }
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class Application
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;
        public FrameworkElement RootVisual { get; set; }

        // The plug-in's part: runs an event, hands what escapes it to UnhandledException, then runs the dispatcher's queue.
        public void Deliver(Action run)
        {
            try { run(); }
            catch (Exception ex)
            {
                var e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = ex };
                UnhandledException?.Invoke(this, e);
                if (!e.Handled) throw;
            }
            Deployment.Current.Dispatcher.Run();
        }

        public void Start() => Deliver(() => Startup?.Invoke(this, new StartupEventArgs()));
        public void Stop() => Deliver(() => Exit?.Invoke(this, EventArgs.Empty));

        /// <summary>
        /// Handles only plain attributes, x:Name, attached setters, named event handlers and child
        /// elements; a markup extension such as {Binding} reaches Parse as text, where Silverlight
        /// evaluates it.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            using var stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]);
            Fill(component, XElement.Load(stream), component);
        }

        /// <summary>
        /// Matches elements by local name among the public types of this assembly, ignoring their
        /// XML namespace, unlike Silverlight's namespace mapping.
        /// </summary>
        static Type Find(string name) => typeof(Application).Assembly.GetExportedTypes().First(t => t.Name == name);

        static object Parse(string text, Type type) =>
            type.IsAssignableFrom(typeof(string)) ? text : type.GetMethod("Parse", new[] { typeof(string) }).Invoke(null, new object[] { text });

        static object Create(XElement element, object component)
        {
            var created = Activator.CreateInstance(Find(element.Name.LocalName));
            Fill(created, element, component);
            return created;
        }

        static void Fill(object target, XElement element, object component)
        {
            var type = target.GetType();
            foreach (var a in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                var name = a.Name.LocalName.Split('.');
                if (a.Name == X + "Name") ((FrameworkElement)target).Name = a.Value;
                else if (a.Name.Namespace == X) continue;
                else if (name.Length == 2)
                {
                    var setter = Find(name[0]).GetMethod("Set" + name[1]);
                    setter.Invoke(null, new[] { target, Parse(a.Value, setter.GetParameters()[1].ParameterType) });
                }
                else if (type.GetEvent(name[0]) is EventInfo ev)
                    ev.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType, component, a.Value));
                else
                {
                    var property = type.GetProperty(name[0]);
                    property.SetValue(target, Parse(a.Value, property.PropertyType));
                }
            }
            foreach (var child in element.Elements())
            {
                var name = child.Name.LocalName.Split('.');
                if (name.Length == 2)
                    foreach (var item in child.Elements()) ((IList)type.GetProperty(name[1]).GetValue(target)).Add(Create(item, component));
                else if (type.GetProperty("Children") is PropertyInfo children) ((IList)children.GetValue(target)).Add(Create(child, component));
                else type.GetProperty("Content").SetValue(target, Create(child, component));
            }
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class Dispatcher
    {
        readonly Queue<Action> queue = new Queue<Action>();
        /// <summary>
        /// Queues work for Deliver to drain after the current event and returns nothing, where
        /// Silverlight returns a DispatcherOperation.
        /// </summary>
        public void BeginInvoke(Action action) => queue.Enqueue(action);
        internal void Run() { while (queue.TryDequeue(out var action)) action(); }
    }

    public static class MessageBox
    {
        /// <summary>
        /// Prints the text and returns at once; Silverlight shows a modal box and returns a
        /// MessageBoxResult.
        /// </summary>
        public static void Show(string messageBoxText) => Console.WriteLine(messageBoxText);
    }

    public record GridLength(string Value)
    {
        public static GridLength Parse(string text) => new GridLength(text);
    }

    public class FrameworkElement
    {
        internal int Row;
        public string Name { get; set; }
        protected virtual IEnumerable<FrameworkElement> Held => Enumerable.Empty<FrameworkElement>();
        public object FindName(string name) => Name == name ? this : Held.Select(e => e?.FindName(name)).FirstOrDefault(e => e != null);
        public virtual void Render(TextWriter writer) { }
    }
}

namespace System.Windows.Controls
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public class UserControl : FrameworkElement
    {
        public FrameworkElement Content { get; set; }
        protected override IEnumerable<FrameworkElement> Held => new[] { Content };
        public override void Render(TextWriter writer) => Content?.Render(writer);
    }

    public class RowDefinition
    {
        public GridLength Height { get; set; }
    }

    public class Grid : FrameworkElement
    {
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
        public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();
        protected override IEnumerable<FrameworkElement> Held => Children;
        public static void SetRow(FrameworkElement element, int value) => element.Row = value;
        public override void Render(TextWriter writer) { foreach (var child in Children.OrderBy(c => c.Row)) child.Render(writer); }
    }

    public class SaveFileDialog
    {
        string fileName;
        public string DefaultExt { get; set; }
        public string Filter { get; set; }

        /// <summary>
        /// Reads the path from the console, with no check that a user action started it, which
        /// Silverlight requires.
        /// </summary>
        public bool? ShowDialog()
        {
            Console.Write("Save as ({0}), empty to cancel: ", Filter);
            fileName = Console.ReadLine();
            if (string.IsNullOrEmpty(fileName)) return false;
            if (!Path.HasExtension(fileName)) fileName += "." + DefaultExt;
            return true;
        }

        public Stream OpenFile() => File.Create(fileName);
    }
}

namespace System.Windows.Controls.Primitives
{
    using System.IO;

    public class ButtonBase : FrameworkElement
    {
        public object Content { get; set; }
        public event RoutedEventHandler Click;
        public void OnClick() => Click?.Invoke(this, new RoutedEventArgs());
        public override void Render(TextWriter writer) => writer.WriteLine("[{0}]", Content);
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        /// <summary>
        /// Prints the script to standard error and returns null instead of running it in the page.
        /// </summary>
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }
}

namespace System.Windows.Media
{
    public record struct Color(byte A, byte R, byte G, byte B);

    public static class Colors
    {
        public static Color White => new Color(255, 255, 255, 255);
        public static Color Black => new Color(255, 0, 0, 0);
    }
}
