using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace TDIDemo.Tests
{
    /// <summary>A file name (and filter index, 1-based; 0 keeps the dialog's) typed into a file dialog.</summary>
    class FileAnswer
    {
        public string Path;
        public int Filter;
        public FileAnswer(string path, int filter = 0) { Path = path; Filter = filter; }
    }

    /// <summary>
    /// Form1 run as Program.cs runs it: created and passed to Application.Run on a UI thread of
    /// its own (Form1_Load on show), closed on Dispose (Form1_FormClosed). Do runs a test's steps
    /// on that thread. Modal dialogs are answered from a queue by a timer that ticks inside their
    /// modal loop; message box texts are kept in Messages. In peripheral mode TDIPERICON.DLL is
    /// put beside the runner; with devices, stubs/devices.py serves the serial ports (COMn in the
    /// working directory) and its log is read by DeviceLog.
    /// </summary>
    class App : IDisposable
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        public static readonly string Dir = Path.GetDirectoryName(Application.ExecutablePath);
        public readonly List<string> Messages = new List<string>();
        readonly Queue<object> answers = new Queue<object>();
        readonly Thread thread;
        readonly ManualResetEvent loaded = new ManualResetEvent(false);
        readonly string dll = Path.Combine(Dir, "TDIPERICON.DLL");
        Process devices;
        readonly System.Text.StringBuilder deviceLog = new System.Text.StringBuilder();
        Exception startError;
        readonly List<Exception> uiErrors = new List<Exception>();
        static App current;
        public Form1 Form;

        static readonly string temp = Path.Combine(Path.GetTempPath(), "tdidemo-tests-" + Process.GetCurrentProcess().Id);

        static App()
        {
            Application.ThreadException += (s, e) => { lock (current.uiErrors) current.uiErrors.Add(e.Exception); };
            // the program's user settings go to a folder of this run, apart from any other run's
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", temp);
            // Mono's file dialogs refuse a typed path while their start folder, the desktop, is missing
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            // Mono binds a DllImport when it first compiles a caller and keeps a failure: the
            // controller library stays loadable under a name Form1_Load does not probe, so a run
            // without it does not leave the later peripheral runs unbound.
            string lib = Path.Combine(Dir, "libTDIPERICON.DLL.so");
            File.Copy(Path.Combine(Dir, "tdipericon.so"), lib, true);
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                if (current != null && current.devices != null && !current.devices.HasExited)
                    current.devices.Kill();
                File.Delete(lib);
                if (Directory.Exists(temp))
                    Directory.Delete(temp, true);
            };
        }

        [DllImport("__Internal")]
        static extern int mono_runtime_set_main_args(int argc, string[] argv);

        /// <summary>Starts the program; debug starts it as with the -debug argument, fresh from the default settings.</summary>
        public App(bool peri = false, bool devices = false, bool debug = false, bool fresh = true)
        {
            current = this;
            File.Delete(dll);
            if (peri)
                File.Copy(Path.Combine(Dir, "tdipericon.so"), dll);
            if (fresh)
            {
                Setting("bUpgrade");   // Mono's Reset takes effect on loaded settings only
                Settings("Reset");
                Setting("bUpgrade", true);   // as an earlier exit saved it: the start loads the defaults
            }
            if (devices || peri)
                StartDevices();
            string[] args = Environment.GetCommandLineArgs();
            if (debug)
                mono_runtime_set_main_args(2, new[] { args[0], "-debug" });
            thread = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => AnswerDialogs();
                timer.Start();
                try
                {
                    Form = new Form1();
                    Form.Shown += (s, e) => loaded.Set();
                    Application.Run(Form);
                }
                catch (Exception e) { startError = e; }
                timer.Dispose();
                loaded.Set();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            loaded.WaitOne(120000);
            if (debug)
                mono_runtime_set_main_args(args.Length, args);
            if (startError == null && uiErrors.Count > 0)
                startError = uiErrors[0];
            if (startError == null && (Form == null || !Form.IsHandleCreated))
                startError = new InvalidOperationException("Form1 closed while starting: " + string.Join(" / ", Messages));
            if (startError != null)
            {
                Dispose();
                ExceptionDispatchInfo.Capture(startError).Throw();
            }
        }

        /// <summary>Runs steps on the UI thread, as a handler runs; their exception is rethrown here.</summary>
        public void Do(Action<Form1> steps)
        {
            Exception error = null;
            Form.Invoke((MethodInvoker)(() =>
            {
                try { steps(Form); }
                catch (Exception e) { error = e; }
            }));
            lock (uiErrors)
                if (error == null && uiErrors.Count > 0)
                    error = uiErrors[0];
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public T Get<T>(Func<Form1, T> read)
        {
            T v = default(T);
            Do(f => v = read(f));
            return v;
        }

        /// <summary>Closes the program as the user does (Form1_FormClosed runs), then stops the devices.</summary>
        public void Dispose()
        {
            if (Form != null && !Form.IsDisposed && thread.IsAlive)
            {
                try { Form.Invoke((MethodInvoker)(() => Form.Close())); }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
            }
            thread.Join(60000);
            if (startError != null)
                Cam.Release();
            if (devices != null)
            {
                devices.Kill();
                devices.WaitForExit();
                devices.Dispose();
                for (int i = 1; i <= 5; i++)
                    File.Delete(Path.Combine(Environment.CurrentDirectory, "COM" + i));
            }
            File.Delete(dll);
        }

        /// <summary>Queues answers: a DialogResult for a message box, a FileAnswer or a Color for a file or colour dialog.</summary>
        public void Answer(params object[] a)
        {
            lock (answers)
                foreach (object o in a)
                    answers.Enqueue(o);
        }

        /// <summary>What devices.py has logged so far (one line per command it served).</summary>
        public string DeviceLog
        {
            get { lock (deviceLog) return deviceLog.ToString(); }
        }

        /// <summary>The log once the devices have served what was sent (the drivers do not answer a set).</summary>
        public string SettledLog()
        {
            Thread.Sleep(300);
            return DeviceLog;
        }

        public static string Temp(string name)
        {
            Directory.CreateDirectory(temp);
            string s = Path.Combine(temp, name);
            File.Delete(s);
            return s;
        }

        /// <summary>Calls a method of the program's user settings (Reset, Save, Reload).</summary>
        public static object Settings(string method)
        {
            Type t = typeof(Form1).Assembly.GetType("TDIDemo.Properties.Settings");
            object s = t.GetProperty("Default").GetValue(null, null);
            return t.GetMethod(method).Invoke(s, null);
        }

        public static object Setting(string name, object value = null)
        {
            Type t = typeof(Form1).Assembly.GetType("TDIDemo.Properties.Settings");
            object s = t.GetProperty("Default").GetValue(null, null);
            if (value != null)
                t.GetProperty(name).SetValue(s, value, null);
            return t.GetProperty(name).GetValue(s, null);
        }

        void StartDevices()
        {
            // Its output comes through pipes of this process: no other pipe is held open if this
            // process dies, and a write after that ends it.
            string script = Path.GetFullPath(Path.Combine(Dir, "..", "..", "stubs", "devices.py"));
            devices = new Process { StartInfo = new ProcessStartInfo("python3", "\"" + script + "\" .")
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            } };
            devices.ErrorDataReceived += (s, e) => { lock (deviceLog) deviceLog.Append(e.Data).Append('\n'); };
            devices.Start();
            devices.BeginErrorReadLine();
            for (int i = 0; i < 100 && !File.Exists(Path.Combine(Environment.CurrentDirectory, "COM5")); i++)
                Thread.Sleep(50);
        }

        /// <summary>On the UI thread: lets it work (Invoke calls, timers, paints) until done() or the time is up.</summary>
        public static bool Pump(int ms, Func<bool> done = null)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                if (done != null && done())
                    return true;
                Thread.Sleep(10);
            }
            return done == null;
        }

        void AnswerDialogs()
        {
            answering.RemoveWhere(f => !f.Visible);
            var open = new List<Form>();
            foreach (Form f in Application.OpenForms)
                open.Add(f);
            foreach (Form f in open)
            {
                if (!f.Modal || !f.Visible || answering.Contains(f))
                    continue;
                object next;
                lock (answers)
                    next = answers.Count > 0 ? answers.Peek() : null;
                FieldInfo owner = f.GetType().GetField("owner", All);
                if (owner == null)
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", All);
                    lock (Messages)
                        Messages.Add(text == null ? f.Text : (string)text.GetValue(f));
                    f.DialogResult = next is DialogResult ? (DialogResult)Take() : DialogResult.Cancel;
                    continue;
                }
                object d = owner.GetValue(f);
                Type t = d is FileDialog ? typeof(FileDialog) : d.GetType();
                if (d is FileDialog && next is FileAnswer)
                {
                    var a = (FileAnswer)Take();
                    if (a.Filter > 0)
                        ((ComboBox)t.GetField("fileTypeComboBox", All).GetValue(d)).SelectedIndex = a.Filter - 1;
                    ((ComboBox)t.GetField("fileNameComboBox", All).GetValue(d)).Text = a.Path;
                    Press(f, d, t, "OnClickOpenSaveButton");
                }
                else if (d is ColorDialog && next is Color)
                {
                    ((Panel)t.GetField("selectedColorPanel", All).GetValue(d)).BackColor = (Color)Take();
                    Press(f, d, t, "OnClickOkButton");
                }
                else
                    Press(f, d, t, "OnClickCancelButton");
            }
        }

        readonly HashSet<Form> answering = new HashSet<Form>();

        /// <summary>
        /// Presses a dialog's button after this tick, so that a message box the dialog opens in
        /// turn is answered by a later tick; the dialog is not answered again while it shows.
        /// </summary>
        void Press(Form f, object dialog, Type t, string button)
        {
            answering.Add(f);
            f.BeginInvoke((MethodInvoker)(() =>
            {
                t.GetMethod(button, All).Invoke(dialog, new object[] { null, EventArgs.Empty });
            }));
        }

        object Take()
        {
            lock (answers)
                return answers.Dequeue();
        }
    }
}
