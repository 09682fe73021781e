// Stand-in for Silverlight, the browser plug-in that hosts and renders Silverlight apps, which can't be
// had here: the System.Windows types the apps and their XAML use, as plain objects holding the values
// that the XAML sets and the code reads and writes. Nothing is rendered; Host.cs does the plug-in's part.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Threading;

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }

    public class RoutedEventArgs : EventArgs { }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class StartupEventArgs : EventArgs
    {
        public IDictionary<string, string> InitParams { get; internal set; }
    }

    public class SilverlightHost
    {
        public Uri Source { get; internal set; }
    }

    public class UIElement
    {
        public Dispatcher Dispatcher { get { return Dispatcher.UI; } }
        public Visibility Visibility { get; set; }
    }

    public class FrameworkElement : UIElement
    {
        internal Dictionary<string, object> NameScope;
        public string Name { get; set; }
        /// <summary>
        /// Always 0 in this stub because nothing is laid out, whereas Silverlight reports the
        /// rendered height.
        /// </summary>
        public double ActualHeight { get { return 0; } }

        public object FindName(string name)
        {
            object found = null;
            if (NameScope != null) NameScope.TryGetValue(name, out found);
            return found;
        }
    }

    public class Application
    {
        public static Application Current { get; private set; }
        public SilverlightHost Host { get; private set; }
        public UIElement RootVisual { get; set; }
        public event EventHandler<StartupEventArgs> Startup;

        public Application()
        {
            Current = this;
            Host = new SilverlightHost();
        }

        internal void Start(Uri source, IDictionary<string, string> initParams)
        {
            Host.Source = source;
            if (Startup != null) Startup(this, new StartupEventArgs { InitParams = initParams });
        }

        /// <summary>Reads the component's XAML, embedded in its assembly, into the component.</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString.Split(new[] { ";component/" }, StringSplitOptions.None)[1];
            using (Stream xaml = component.GetType().Assembly.GetManifestResourceStream(path))
                XamlReader.Load((FrameworkElement)component, xaml);
        }
    }

    public enum MessageBoxButton { OK, OKCancel }

    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2 }

    public static class MessageBox
    {
        /// <summary>Asks on the host's input: a line starting with "o" or "y" is OK.</summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            string answer = SilverlightStandIn.Host.Ask(caption + ": " + messageBoxText + (button == MessageBoxButton.OKCancel ? " [OK/Cancel]" : " [OK]"));
            return button == MessageBoxButton.OK || answer.StartsWith("o", StringComparison.OrdinalIgnoreCase) || answer.StartsWith("y", StringComparison.OrdinalIgnoreCase)
                ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }
}

namespace System.Windows.Threading
{
    /// <summary>The one UI thread's queue: what is queued runs on the thread that pumps it.</summary>
    public class Dispatcher
    {
        internal static readonly Dispatcher UI = new Dispatcher();
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();

        public void BeginInvoke(Action a)
        {
            // Queued actions run only when the host pumps RunOne. Silverlight's dispatcher runs
            // them on the UI thread by itself, and its BeginInvoke returns a DispatcherOperation,
            // which this one does not.
            _queue.Add(a);
        }

        internal bool RunOne(TimeSpan timeout)
        {
            Action action;
            if (!_queue.TryTake(out action, timeout)) return false;
            action();
            return true;
        }
    }
}

namespace System.Windows.Browser
{
    public class HtmlDocument
    {
        public Uri DocumentUri { get; internal set; }
    }

    public static class HtmlPage
    {
        public static HtmlDocument Document { get; } = new HtmlDocument();
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class UserControl : ContentControl { }

    public class ScrollViewer : ContentControl
    {
        public double VerticalOffset { get; private set; }

        public void ScrollToVerticalOffset(double offset)
        {
            VerticalOffset = offset;
        }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void OnClick()
        {
            if (Click != null) Click(this, new RoutedEventArgs());
        }
    }

    public class CheckBox : ContentControl
    {
        public bool? IsChecked { get; set; } = false;
    }

    public class ComboBoxItem : ContentControl { }

    public class ComboBox : Control
    {
        public List<object> Items { get; } = new List<object>();
        public int SelectedIndex { get; set; } = -1;
        /// <summary>
        /// Read-only in this stub, so code can select only through SelectedIndex. Silverlight's
        /// SelectedItem can also be set.
        /// </summary>
        public object SelectedItem { get { return SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex] : null; } }
    }

    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class StackPanel : Panel { }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class TextBox : Control
    {
        public string Text { get; set; } = "";
        public bool IsReadOnly { get; set; }
    }

    public class ProgressBar : Control
    {
        public double Minimum { get; set; }
        public double Maximum { get; set; } = 100;
        public double Value { get; set; }
    }

    /// <summary>Asks for the file path(s) on the host's input, several separated by '|'; an empty line cancels.</summary>
    public class OpenFileDialog
    {
        public bool Multiselect { get; set; }
        /// <summary>
        /// The filter only appears in the prompt and any path is accepted. Silverlight's dialog
        /// lists only the files that match it.
        /// </summary>
        public string Filter { get; set; }
        public FileInfo File { get { return Files.FirstOrDefault(); } }
        public IEnumerable<FileInfo> Files { get; private set; } = new FileInfo[0];

        public bool? ShowDialog()
        {
            string answer = SilverlightStandIn.Host.Ask("Open file" + (Multiselect ? "s (separate with |)" : "") + (string.IsNullOrEmpty(Filter) ? "" : " [" + Filter + "]") + ":");
            // Paths are taken as typed, without checking that the files exist.
            Files = answer.Split('|').Where(p => p.Trim().Length > 0).Select(p => new FileInfo(p.Trim())).ToArray();
            return Files.Any();
        }
    }
}
