// Test harness: starts LanceRing's Form1 as Program.Main does, in a working folder of its own,
// closes the message boxes it shows (keeping their texts) and runs a test's steps in its dialogs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Kolokolchik;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanceRing.Tests
{
    public sealed class App : IDisposable
    {
        public static readonly string BaseDir = AppDomain.CurrentDomain.BaseDirectory;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "lancering-" + Guid.NewGuid().ToString("N"));
        public readonly Form1 Form;
        public readonly List<string> Messages = new List<string>();
        readonly Queue<KeyValuePair<Type, Action<Form>>> steps = new Queue<KeyValuePair<Type, Action<Form>>>();
        readonly System.Windows.Forms.Timer boxCloser = new System.Windows.Forms.Timer { Interval = 50 };
        readonly System.Windows.Forms.Timer stepRunner = new System.Windows.Forms.Timer { Interval = 50 };
        Exception stepError;

        public App(string sources = null, string settings = null)
        {
            Directory.CreateDirectory(Folder);
            File.Copy(Path.Combine(BaseDir, "icon.ico"), Path.Combine(Folder, "icon.ico"));
            if (sources != null)
                File.WriteAllText(Path.Combine(Folder, "sources.xml"), sources);
            if (settings != null)
                File.WriteAllText(Path.Combine(Folder, "settings.xml"), settings);
            Directory.SetCurrentDirectory(Folder);
            boxCloser.Tick += CloseMessageBoxes;
            stepRunner.Tick += RunStep;
            boxCloser.Start();
            stepRunner.Start();
            Form = new Form1();
            Form.Show();
            Pump(() => Form.Visible);
        }

        // Runs a test on a thread of its own: Application.Exit leaves its thread's message queue quitting.
        public static void OnOwnThread(Action test)
        {
            Exception error = null;
            Thread thread = new Thread(() => { try { test(); } catch (Exception e) { error = e; } });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            Application.DoEvents(); // the quit that Application.Exit posted to the first thread's queue
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static string Sources(params string[] targets)
        {
            return "<?xml version=\"1.0\"?><Targets>" + string.Concat(targets) + "</Targets>";
        }

        public static string Target(string name, string url, string regex = "<b>item</b>", string frequency = "10",
            string state = "Pause", string lastLaunch = "", string lastFound = "")
        {
            return "<Target><name>" + name + "</name><URL>" + url + "</URL><regexpr>" + System.Security.SecurityElement.Escape(regex)
                + "</regexpr><frequency>" + frequency + "</frequency><state>" + state + "</state><lastLaunchTime>" + lastLaunch
                + "</lastLaunchTime><lastTimeFoundEntries>" + lastFound + "</lastTimeFoundEntries></Target>";
        }

        public static string Page(int matches)
        {
            return "<html><body>" + string.Concat(Enumerable.Repeat("<p><b>item</b></p>", matches)) + "</body></html>";
        }

        // A private field of an object (a control of Form1 or of a dialog).
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            Type type = owner as Type ?? owner.GetType();
            return type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(owner is Type ? null : owner, args);
        }

        public DataGridView Targets { get { return Field<DataGridView>(Form, "dataGridView_table"); } }
        public DataGridView Results { get { return Field<DataGridView>(Form, "dataGridView1"); } }
        public string Log { get { return Field<RichTextBox>(Form, "richTextBox_Logs").Text; } }
        public int Working { get { return Field<int>(Form, "numberOfWorkingThreads"); } }

        // A menu item clicked, as the mouse does.
        public void Click(string menuItem)
        {
            Field<ToolStripMenuItem>(Form, menuItem).PerformClick();
            Pump(() => Working == 0);
        }

        // A shortcut key, through the form's command keys (the menu's shortcuts).
        public void Shortcut(Keys keys)
        {
            Message message = Message.Create(Form.Handle, 0x100 /* WM_KEYDOWN */, (IntPtr)(keys & Keys.KeyCode), IntPtr.Zero);
            Call(Form, "ProcessCmdKey", message, keys);
            Pump(() => Working == 0);
        }

        // A key that Form1 handles itself (it previews the keys of its panes).
        public void Key(Keys keys)
        {
            Call(Form, "OnKeyDown", new KeyEventArgs(keys));
            Pump(() => Working == 0);
        }

        // Runs the action on a dialog of type T when it shows; the action closes it.
        public void When<T>(Action<T> action) where T : Form
        {
            steps.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), form => action((T)form)));
        }

        public string TargetValue(string name, string element)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(Folder, "sources.xml"));
            XmlNode node = doc.SelectSingleNode("//Target[name='" + name + "']/" + element);
            return node == null ? null : node.InnerText;
        }

        public bool Pump(Func<bool> until, int milliseconds = 15000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!until())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            if (stepError != null)
                throw new Exception("a dialog step failed", stepError);
            return true;
        }

        void CloseMessageBoxes(object sender, EventArgs e)
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
            {
                Messages.Add(Field<string>(box, "msgbox_text"));
                box.Close();
            }
        }

        void RunStep(object sender, EventArgs e)
        {
            stepRunner.Stop();
            try
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && f.GetType().Name != "MessageBoxForm").ToList())
                {
                    if (steps.Count > 0 && steps.Peek().Key == dialog.GetType())
                    {
                        try { steps.Dequeue().Value(dialog); }
                        catch (Exception ex) { stepError = ex; }
                    }
                    else
                        Messages.Add("unexpected " + dialog.GetType().Name);
                    dialog.Close();
                }
            }
            finally
            {
                stepRunner.Start();
            }
        }

        public void Dispose()
        {
            boxCloser.Stop();
            stepRunner.Stop();
            Pump(() => Working == 0, 12000);
            NotifyIcon tray = Field<NotifyIcon>(Form, "notifyIcon1");
            tray.Visible = false;
            tray.Dispose();
            Form.Dispose();
            Directory.SetCurrentDirectory(BaseDir);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
