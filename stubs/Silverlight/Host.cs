// Part of the Silverlight stand-in: the host program that does the plug-in's part. It loads an app
// assembly, runs its Startup with the .xap URL and init params, then takes the user's actions from
// standard input, one a line, on the one UI thread:
//   click NAME | type NAME TEXT | select NAME INDEX | check NAME true|false | wait SECONDS | show | quit
// Dialogs (OpenFileDialog, MessageBox) ask for their answer on the next input line.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Threading;

namespace SilverlightStandIn
{
    public class Host
    {
        /// <summary>The user's input lines: commands, and the answers dialogs ask for.</summary>
        public static readonly BlockingCollection<string> Input = new BlockingCollection<string>();

        public Application App { get; private set; }

        public Host(Assembly appAssembly, Uri xapUri, IDictionary<string, string> initParams, Uri documentUri)
        {
            HtmlPage.Document.DocumentUri = documentUri;
            App = (Application)Activator.CreateInstance(appAssembly.GetTypes().Single(t => t.IsSubclassOf(typeof(Application))));
            App.Start(xapUri, initParams);
        }

        /// <summary>Usage: SilverlightHost APP.dll XAP-URL [key=value,key=value] [PAGE-URL]</summary>
        public static void Main(string[] args)
        {
            var initParams = (args.Length > 2 ? args[2] : "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "");
            var host = new Host(Assembly.LoadFrom(args[0]), new Uri(args[1]), initParams, new Uri(args.Length > 3 ? args[3] : args[1]));
            new Thread(() => { string line; while ((line = Console.ReadLine()) != null) Input.Add(line); Input.CompleteAdding(); }) { IsBackground = true }.Start();
            Console.WriteLine("Ready. Commands: click NAME | type NAME TEXT | select NAME INDEX | check NAME true|false | wait SECONDS | show | quit");
            while (!Input.IsCompleted)
            {
                string command;
                if (Dispatcher.UI.RunOne(TimeSpan.FromMilliseconds(50)) || !Input.TryTake(out command)) continue;
                if (command.Trim() == "quit") break;
                string said = host.Execute(command);
                if (said.Length > 0) Console.WriteLine(said);
            }
        }

        internal static string Ask(string prompt)
        {
            Console.WriteLine(prompt);
            string answer;
            return Input.TryTake(out answer, Timeout.Infinite) ? answer : "";
        }

        /// <summary>Runs one user action on this, the UI thread, then what it queued; returns what the host says of it.</summary>
        public string Execute(string command)
        {
            string[] words = command.Trim().Split(new[] { ' ' }, 3);
            string verb = words[0];
            if (verb == "wait")
            {
                DateTime until = DateTime.Now.AddSeconds(double.Parse(words[1], CultureInfo.InvariantCulture));
                while (DateTime.Now < until) Dispatcher.UI.RunOne(until - DateTime.Now);
                return "";
            }
            if (verb == "show")
                return Show();
            var element = ((FrameworkElement)App.RootVisual).FindName(words.Length > 1 ? words[1] : "") as Control;
            if (element == null)
                return "No element " + (words.Length > 1 ? words[1] : "");
            if (!element.IsEnabled || element.Visibility != Visibility.Visible)
                return words[1] + " is not enabled";
            if (verb == "click") ((Button)element).OnClick();
            else if (verb == "type") ((TextBox)element).Text = words.Length > 2 ? words[2] : "";
            else if (verb == "select") ((ComboBox)element).SelectedIndex = int.Parse(words[2]);
            else if (verb == "check") ((CheckBox)element).IsChecked = bool.Parse(words[2]);
            else return "Unknown command " + verb;
            while (Dispatcher.UI.RunOne(TimeSpan.Zero)) { }
            return "";
        }

        string Show()
        {
            return string.Join(Environment.NewLine, ((FrameworkElement)App.RootVisual).NameScope.Select(named =>
            {
                object e = named.Value;
                string value = e is TextBlock ? ((TextBlock)e).Text : e is TextBox ? ((TextBox)e).Text
                    : e is CheckBox ? ((CheckBox)e).IsChecked.ToString() : e is ProgressBar ? ((ProgressBar)e).Value.ToString(CultureInfo.InvariantCulture)
                    : e is ComboBox ? (((ComboBox)e).SelectedItem as ContentControl)?.Content as string : e is ContentControl ? ((ContentControl)e).Content as string : "";
                var control = e as Control;
                return named.Key + ": " + value + (control != null && !control.IsEnabled ? " (disabled)" : "")
                    + (((UIElement)e).Visibility != Visibility.Visible ? " (hidden)" : "");
            }));
        }
    }
}
