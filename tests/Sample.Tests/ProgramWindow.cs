using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sample.Tests
{
    /// <summary>
    /// One program's MainForm, made from its own assembly as its Program makes it, on a camera list
    /// that the test writes and names through the stand-in's setting PSSDK_CAMERAS.
    /// </summary>
    sealed class ProgramWindow : IDisposable
    {
        public const string Compact = "sim-1;Compact;SN1;8";
        public const string Superzoom = "sim-2;Superzoom;SN2;35";

        public readonly Form Form;
        public readonly string Folder;
        public readonly string CameraList;

        public ProgramWindow(string program, params string[] cameras)
        {
            CameraList = WriteCameraList(cameras);
            Folder = Path.GetDirectoryName(CameraList);
            Form = NewMainForm(program, CameraList);
            Form.Show();
        }

        /// <summary>Writes a camera list in a folder of its own and returns its path.</summary>
        public static string WriteCameraList(params string[] cameras)
        {
            string folder = Path.Combine(Path.GetTempPath(), "pssdk-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string list = Path.Combine(folder, "cameras.txt");
            File.WriteAllLines(list, cameras);
            return list;
        }

        /// <summary>Makes the program's MainForm as its Program does, on the given camera list.</summary>
        public static Form NewMainForm(string program, string cameraList)
        {
            Environment.SetEnvironmentVariable("PSSDK_CAMERAS", cameraList);
            return (Form)Activator.CreateInstance(Assembly.Load(program).GetType("Sample.MainForm"));
        }

        /// <summary>
        /// Makes the program's MainForm on the camera list, answers the message box that it shows and
        /// returns the box's text once the window has closed itself.
        /// </summary>
        public static string StartAndClose(string program, string cameraList)
        {
            string message = null;
            Answer("MessageBoxForm", box =>
            {
                message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.Controls.OfType<Button>().Single().PerformClick();
            });
            var form = NewMainForm(program, cameraList);
            form.Show();
            WaitFor(() => form.IsDisposed || !form.Visible, "the window to close");
            form.Dispose();
            return message;
        }

        public string Log { get { return Get<TextBox>("tbMsgs").Text; } }

        public PSSDK.Session Session
        {
            get { return (PSSDK.Session)Form.GetType().GetField("session", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form); }
        }

        public T Get<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true).Single();
        }

        public void Click(string button)
        {
            Get<Button>(button).PerformClick();
        }

        /// <summary>Raises a control's event as a person's input would, through its On... method.</summary>
        public static void Raise(Control control, string onEvent, EventArgs args)
        {
            typeof(Control).GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });
        }

        /// <summary>Pumps the message loop, through which the stand-in's events arrive, until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition, string what)
        {
            var end = DateTime.UtcNow.AddSeconds(10);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "timed out waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void WaitForLog(string text)
        {
            WaitFor(() => Log.Contains(text), text);
        }

        /// <summary>Pumps for a while, for what must not happen.</summary>
        public static void Pump(int milliseconds)
        {
            var end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (DateTime.UtcNow < end) { Application.DoEvents(); Thread.Sleep(10); }
        }

        /// <summary>Answers the next modal form of the given type from a timer started before it opens.</summary>
        public static void Answer(string formType, Action<Form> answer)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == formType && f.Visible);
                if (modal == null) { return; }
                timer.Dispose();
                answer(modal);
            };
            timer.Start();
        }

        /// <summary>Clicks "Open session..." and chooses a camera, or cancels with -1.</summary>
        public void OpenSession(int cameraIndex)
        {
            Answer("OpenSessionDlg", dlg =>
            {
                var buttons = dlg.Controls.OfType<Button>().ToList();
                if (cameraIndex < 0) { buttons.Single(b => b.Text == "Cancel").PerformClick(); return; }
                dlg.Controls.OfType<ListBox>().Single().SelectedIndex = cameraIndex;
                buttons.Single(b => b.Text == "OK").PerformClick();
            });
            Click("btnOpenSession");
        }

        public void Choose(string comboBox, string item)
        {
            var box = Get<ComboBox>(comboBox);
            box.SelectedIndex = box.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf(item);
        }

        public void Dispose()
        {
            if (Session != null) { Session.Close(); }
            Form.Dispose();
            // The camera list stays: the stand-in watches it for the rest of the run, and a list
            // that vanished would send a disconnect to this disposed window.
        }

        /// <summary>Runs a test on the one thread that all the windows live on, and rethrows its failure.</summary>
        public static void OnUiThread(Action test)
        {
            Exception failure = null;
            var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try { test(); }
                catch (Exception e) { failure = e; }
                finally { done.Set(); }
            });
            Assert.True(done.Wait(TimeSpan.FromMinutes(1)), "the test hung on the window's thread");
            if (failure != null) { ExceptionDispatchInfo.Capture(failure).Throw(); }
        }

        static readonly BlockingCollection<Action> work = StartUiThread();

        static BlockingCollection<Action> StartUiThread()
        {
            var queue = new BlockingCollection<Action>();
            var thread = new Thread(() => { foreach (var test in queue.GetConsumingEnumerable()) { test(); } });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            return queue;
        }
    }
}
