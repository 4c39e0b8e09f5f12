using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The program keeps its state in the working folder and in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FirmwareUpgrade.Tests
{
    /// <summary>
    /// Runs a test as a user runs the program: a fresh working folder holding the program's db/
    /// and lang/, the main window shown on a UI thread of its own, messages pumped while waiting.
    /// </summary>
    static class Ui
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static readonly string Repo = FindRepo();

        static string FindRepo()
        {
            string dir = Path.GetDirectoryName(typeof(Ui).Assembly.Location);
            while (!File.Exists(Path.Combine(dir, "stubs", "lift_stub.py")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        // Mono's WinForms synchronization context stays with the first UI thread, so every
        // test runs on this one.
        static readonly BlockingCollection<Action> uiWork = StartUiThread();

        static BlockingCollection<Action> StartUiThread()
        {
            BlockingCollection<Action> queue = new BlockingCollection<Action>();
            Thread thread = new Thread(() =>
            {
                foreach (Action action in queue.GetConsumingEnumerable())
                    action();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return queue;
        }

        /// <summary>
        /// Runs body on the UI thread in a new working folder (db/, lang/ as installed).
        /// </summary>
        public static void Run(Action<string> body)
        {
            string bin = Path.GetDirectoryName(typeof(Ui).Assembly.Location);
            string work = Path.Combine(Path.GetTempPath(), "fwu-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(work, "db"));
            Directory.CreateDirectory(Path.Combine(work, "lang"));
            File.Copy(Path.Combine(bin, "db", "liftConf.db"), Path.Combine(work, "db", "liftConf.db"));
            foreach (string file in Directory.GetFiles(Path.Combine(bin, "lang")))
                File.Copy(file, Path.Combine(work, "lang", Path.GetFileName(file)));

            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            uiWork.Add(() =>
            {
                string old = Environment.CurrentDirectory;
                Environment.CurrentDirectory = work;
                try
                {
                    Program.fuLanguage.setLanguage(Language.Chinese);
                    body(work);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        form.Close();
                    Environment.CurrentDirectory = old;
                    done.Set();
                }
            });
            done.WaitOne();
            if (error != null)
                throw new TargetInvocationException(error.Message, error);
        }

        /// <summary>
        /// Starts the main window as Program.Main does and shows it.
        /// </summary>
        public static MainFrm Start()
        {
            MainFrm frm = new MainFrm();
            frm.Show();
            Pump(200);
            return frm;
        }

        public static void Pump(int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Pumps messages until done() holds; fails after timeoutMs.
        /// </summary>
        public static void WaitFor(Func<bool> done, string what, int timeoutMs = 15000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                    throw new TimeoutException("waited in vain for " + what);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Get<T>(this object target, string field)
        {
            return (T)FindField(target, field).GetValue(target);
        }

        public static void Set(this object target, string field, object value)
        {
            FindField(target, field).SetValue(target, value);
        }

        static FieldInfo FindField(object target, string field)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, All);
                if (info != null)
                    return info;
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static object Call(this object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, All).Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        public static void Press(this object form, string button)
        {
            form.Get<Button>(button).PerformClick();
        }

        public static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                    yield return grandChild;
            }
        }

        public static string Log(this MainFrm frm)
        {
            return frm.Get<RichTextBox>("richTextBox1").Text;
        }
    }

    /// <summary>
    /// Answers every modal window that opens while it lives: records its caption and texts, then
    /// runs answer on it (by default: closes it).
    /// </summary>
    sealed class Modals : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        private readonly HashSet<Form> seen = new HashSet<Form>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        public Modals(Action<Form> answer = null)
        {
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    if (!seen.Add(form))
                        continue;
                    // Mono's own MessageBox draws its text instead of using a label.
                    FieldInfo boxText = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Texts.Add(form.Text + ": " + (boxText != null ? boxText.GetValue(form) : "") +
                              string.Join(" ", Ui.AllControls(form).OfType<Label>().Select(l => l.Text)));
                    if (answer != null)
                        answer(form);
                    else
                        form.Close();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Answers a file dialog with path.
        /// </summary>
        public static Action<Form> ChooseFile(string path)
        {
            return form =>
            {
                Ui.AllControls(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Ui.AllControls(form).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            };
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    /// <summary>
    /// The lift-controller stand-in of stubs/ on a pseudo-terminal; its output lines are kept.
    /// </summary>
    sealed class LiftStub : IDisposable
    {
        public readonly string PortPath = "/tmp/ttyLIFT-test-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        public readonly List<string> Lines = new List<string>();
        private readonly Process process;

        public LiftStub(string version = "1.3")
        {
            ProcessStartInfo info = new ProcessStartInfo("python3", "\"" + Path.Combine(Ui.Repo, "stubs", "lift_stub.py") + "\" " + PortPath + " --version " + version);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            process = Process.Start(info);
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (Lines) Lines.Add(e.Data); };
            process.BeginOutputReadLine();
            Ui.WaitFor(() => File.Exists(PortPath), "the stand-in's port");
        }

        public bool Printed(string text)
        {
            lock (Lines)
                return Lines.Any(l => l.Contains(text));
        }

        /// <summary>
        /// Stops the stand-in (SIGSTOP, as Ctrl-Z does): its port stays, nothing answers.
        /// </summary>
        public void Pause()
        {
            Process.Start("kill", "-STOP " + process.Id).WaitForExit();
        }

        public void Dispose()
        {
            Process.Start("kill", "-CONT " + process.Id).WaitForExit();
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit();
            File.Delete(PortPath);
        }
    }
}
