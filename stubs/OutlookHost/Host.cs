// Stand-in for Outlook, the host program: it loads the add-in as Outlook with VSTO does and plays Outlook's
// and the user's part through typed commands (see Help). It is no mail program: mails live in memory.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Application = Microsoft.Office.Interop.Outlook.Application;

namespace OutlookHost
{
    public class Host : IServiceProvider, Microsoft.Office.Tools.Outlook.Factory
    {
        public const string Help = "commands: compose html|plain ADDRESS..., to ADDRESS, ribbon, click CONTROL_ID, show, send, " +
            "dialog, set CONTROL VALUE, press BUTTON_TEXT, quit";

        private readonly IStartup _addIn;
        private readonly IRibbonExtensibility _ribbon;
        private readonly XElement[] _controls;
        private static readonly string[] DialogCommands = { "dialog", "set", "press" };
        private readonly Control _invoker = new Control();
        private readonly Timer _timer = new Timer { Interval = 50 };
        private readonly Queue<Tuple<string, Action<string>>> _pending = new Queue<Tuple<string, Action<string>>>();

        /// <summary>
        /// Loads the add-in dll like Outlook: constructs its [StartupObject] class, initializes it, loads its
        /// compose ribbon and finishes initialization, which raises Startup.
        /// </summary>
        public Host(string addInPath, string userName, string smtpAddress)
        {
            _invoker.CreateControl();
            _timer.Tick += RunPending;
            Application = new Application(new Recipient(userName, smtpAddress, EntryIdOf(smtpAddress)));
            // Office with VSTO finds the add-in's entry class through its deployment manifest.
            // This host instead scans the dll for a class marked [StartupObject], and Single
            // throws unless there is exactly one.
            var type = Assembly.LoadFrom(addInPath).GetTypes().Single(t => t.IsDefined(typeof(StartupObjectAttribute), false));
            _addIn = (IStartup)Activator.CreateInstance(type, this, this);
            _addIn.Initialize();
            _ribbon = (IRibbonExtensibility)_addIn.RequestService(typeof(IRibbonExtensibility).GUID);
            // Only the compose window's ribbon is ever requested, once at load. Outlook asks
            // GetCustomUI for each ribbon ID it needs, such as the explorer's or the reading
            // window's, and the controls of any other ribbon are never seen here.
            var ui = XDocument.Parse(_ribbon.GetCustomUI("Microsoft.Outlook.Mail.Compose")).Root;
            _controls = ui.Descendants().Where(e => e.Attribute("id") != null).ToArray();
            Call((string)ui.Attribute("onLoad"), new RibbonUI());
            _addIn.FinishInitialization();
        }

        public Application Application { get; }
        public bool Closed { get; private set; }
        private MailItem Mail => Application.ActiveInspector()?.CurrentItem as MailItem;

        /// <summary>
        /// Runs a command later on this thread, in whatever message loop (a dialog's too) runs then; a dialog
        /// command waits until a dialog is open to take it.
        /// </summary>
        public void Post(string command, Action<string> output)
        {
            _invoker.BeginInvoke(new Action(() =>
            {
                _pending.Enqueue(Tuple.Create(command, output));
                _timer.Start();
            }));
        }

        /// <summary>One command a tick, run outside the tick, so that a dialog it opens gets the next ones.</summary>
        private void RunPending(object sender, EventArgs e)
        {
            if (_pending.Count == 0 || DialogCommands.Contains(_pending.Peek().Item1.Split(' ')[0]) && Dialog() == null) return;
            var next = _pending.Dequeue();
            _invoker.BeginInvoke(new Action(() => next.Item2(Execute(next.Item1))));
        }

        public string Execute(string command)
        {
            var words = command.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var rest = string.Join(" ", words.Skip(1));
            try
            {
                switch (words.FirstOrDefault())
                {
                    case null:
                        return "";
                    case "compose":
                        var mail = new MailItem { Subject = "", Sender = Application.Session.CurrentUser.AddressEntry };
                        if (words.Length > 1 && words[1] == "html")
                        {
                            mail.BodyFormat = OlBodyFormat.olFormatHTML;
                            mail.HTMLBody = "<html><body><p>Hello</p></body></html>";
                        }
                        else mail.Body = "Hello\n";
                        foreach (var address in words.Skip(2)) mail.Recipients.Add(address);
                        Application.Inspector = new Inspector { CurrentItem = mail };
                        return "compose window open";
                    case "to":
                        Mail.Recipients.Add(rest);
                        return "recipient added";
                    case "ribbon":
                        return string.Join(Environment.NewLine, _controls.Select(DescribeControl).Where(s => s != null));
                    case "click":
                        Call((string)_controls.Single(e => (string)e.Attribute("id") == rest).Attribute("onAction"), new RibbonControl(rest));
                        return "clicked " + rest;
                    case "show":
                        var m = Mail;
                        return $"to: {string.Join(", ", m.Recipients.Cast<Recipient>().Select(r => r.Name))}{Environment.NewLine}" +
                            string.Concat(m.Attachments.Cast<Attachment>().Select(a => $"attachment: {a.FileName} ({a.DisplayName}){Environment.NewLine}")) +
                            $"body:{Environment.NewLine}{(m.BodyFormat == OlBodyFormat.olFormatHTML ? m.HTMLBody : m.Body)}";
                    case "send":
                        if (Application.Send(Mail)) return "send cancelled";
                        Application.Inspector = null;
                        return "sent";
                    case "dialog":
                        var form = OpenDialog();
                        // Mono draws a message box's text itself, so it is read from its field.
                        var message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);
                        return form.Text + Environment.NewLine + (message == null ? "" : message + Environment.NewLine) + string.Join(Environment.NewLine,
                            Controls(form).Where(c => c is TextBoxBase || c is ComboBox || c is Label).Select(c => $"  {c.Name}: {c.Text}"));
                    case "set":
                        var control = Controls(OpenDialog()).Single(c => c.Name == words[1]);
                        var value = string.Join(" ", words.Skip(2));
                        if (control is ComboBox box) box.SelectedIndex = box.FindStringExact(value);
                        else control.Text = value;
                        return $"{words[1]} = {control.Text}";
                    case "press":
                        Controls(OpenDialog()).OfType<Button>().Single(b => b.Text == rest).PerformClick();
                        return "pressed " + rest;
                    case "quit":
                        if (Closed) return "";
                        Application.RaiseQuit();
                        _addIn.OnShutdown();
                        Closed = true;
                        return "bye";
                    default:
                        return Help;
                }
            }
            catch (System.Exception ex) when (!(ex is TargetInvocationException))
            {
                return "error: " + ex.Message;
            }
        }

        private static Form OpenDialog()
        {
            return Dialog() ?? throw new InvalidOperationException("no dialog is open");
        }

        /// <summary>The newest dialog that is open and not yet answered.</summary>
        private static Form Dialog()
        {
            return System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && f.DialogResult == DialogResult.None);
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        private string DescribeControl(XElement element)
        {
            var id = (string)element.Attribute("id");
            var parts = new[] { "getLabel", "getImage", "getScreentip", "getSupertip" }
                .Where(a => element.Attribute(a) != null)
                .Select(a => a.Substring(3).ToLower() + ": " + Describe(Call((string)element.Attribute(a), new RibbonControl(id))))
                .ToArray();
            return parts.Length == 0 ? null : id + Environment.NewLine + string.Concat(parts.Select(p => "  " + p + Environment.NewLine)).TrimEnd();
        }

        private static string Describe(object value)
        {
            return value is Image image ? $"{image.Width}x{image.Height} image" : value?.ToString() ?? "(none)";
        }

        private object Call(string callback, object argument)
        {
            return _ribbon.GetType().GetMethod(callback).Invoke(_ribbon, new[] { argument });
        }

        /// <summary>The same address always gives the same EntryID, as the config's encryption needs.</summary>
        public static string EntryIdOf(string smtpAddress)
        {
            using (var sha = SHA1.Create())
            {
                return "00000000" + BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(smtpAddress.ToLowerInvariant()))).Replace("-", "");
            }
        }

        object IServiceProvider.GetService(Type serviceType)
        {
            // Only Outlook's Application is served. Any other type gives null, so an add-in asking
            // GetHostItem for something else gets null or a cast error.
            return serviceType == typeof(Application) ? Application : null;
        }

        CustomTaskPaneCollection Factory.CreateCustomTaskPaneCollection(IServiceProvider serviceProvider, IHostItemProvider hostItemProvider,
            string primaryCookie, string identifier, object containerComponent)
        {
            // The pane collection is created fresh on each call and holds nothing.
            return new CustomTaskPaneCollection();
        }

        private class RibbonControl : IRibbonControl
        {
            public RibbonControl(string id)
            {
                Id = id;
            }

            public string Id { get; }
        }

        /// <summary>Office would call the Get callbacks again; this host calls them whenever "ribbon" is typed.</summary>
        private class RibbonUI : IRibbonUI
        {
            public void Invalidate()
            {
            }
        }
    }
}
