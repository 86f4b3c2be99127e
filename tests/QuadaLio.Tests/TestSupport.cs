/*
 * Shared test helpers. Private reaches non-public fields and handlers by reflection.
 * DialogAnswerer polls for modal dialogs, records their texts and dismisses them. WorkFolder
 * provides a unique temporary current directory holding the shipped files. Bench runs the
 * simulator process and queries its voltage source over TCP. Parallel test runs are turned off for
 * the whole assembly, because these tests share the process-wide current directory,
 * Application.OpenForms and the bench's fixed port.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuadaLio.Tests
{
    /// <summary>
    /// Reaches the program's private controls and handlers the way the designer wiring does.
    /// </summary>
    internal static class Private
    {
        /// <summary>
        /// Covers instance and static members, both public and non-public.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Walks up the base types, because GetField finds no private field declared on a base
        /// class; if no type in the chain has the name, Owner becomes null and the next lookup
        /// throws. Value-type fields such as bool must match T exactly to unbox.
        /// </summary>
        public static T Get<T>(object Target, string strName)
        {
            Type Owner = Target.GetType();

            while (Owner.GetField(strName, Any) == null)
            {
                Owner = Owner.BaseType;
            }
            return (T)Owner.GetField(strName, Any).GetValue(Target);
        }

        public static object Call(object Target, string strName, params object[] Args)
        {
            // Takes the first method with that name and argument count on the runtime type, so
            // overloads with the same count are not told apart.
            MethodInfo Method = Target.GetType().GetMethods(Any).First(m => m.Name == strName && m.GetParameters().Length == Args.Length);

            try
            {
                return Method.Invoke(Target, Args);
            }
            catch (TargetInvocationException e)
            {
                // Unwraps reflection's wrapper so the test fails with the handler's own exception.
                throw e.InnerException;
            }
        }

        public static void Click(object Target, string strHandler)
        {
            // Passes the target as sender and EventArgs.Empty, which is what a designer-wired
            // click handler receives.
            Call(Target, strHandler, Target, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Answers the modal dialogs (message boxes and forms) that open on the test's thread while it
    /// lives: each open modal form is handed to the answer, which clicks a button or closes it.
    /// Every message box text seen is kept.
    /// </summary>
    internal sealed class DialogAnswerer : IDisposable
    {
        /// <summary>
        /// This is a Windows Forms timer, so its ticks run on the test thread's message loop; that
        /// loop turns while a modal dialog is pumping messages, which is exactly when a dialog
        /// needs answering.
        /// </summary>
        private Timer m_Timer = new Timer();
        private Func<Form, bool> m_Answer;
        public List<string> Texts = new List<string>();

        public DialogAnswerer(Func<Form, bool> Answer = null)
        {
            // The default answer presses OK, or else Yes; when neither button is found it returns
            // false and the dialog is closed instead.
            m_Answer = Answer ?? (f => PressButton(f, "OK") || PressButton(f, "Yes"));
            m_Timer.Interval = 50;
            m_Timer.Tick += Timer_Tick;
            m_Timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // The list is copied first, because closing a dialog changes Application.OpenForms
            // during the loop.
            foreach (Form Dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
            {
                // When the dialog type has a private msgbox_text field, its value is recorded
                // instead of the window caption.
                FieldInfo MessageText = Dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);

                // Label texts are recorded too, so asserts can match the body text as well as the
                // caption.
                Texts.AddRange(AllControls(Dialog).OfType<Label>().Select(l => l.Text));
                Texts.Add(MessageText != null ? (string)MessageText.GetValue(Dialog) : Dialog.Text);
                if (!m_Answer(Dialog))
                {
                    Dialog.Close();
                }
            }
        }

        /// <summary>
        /// Depth-first and lazy, yielding each control before its children.
        /// </summary>
        public static IEnumerable<Control> AllControls(Control Parent)
        {
            foreach (Control Child in Parent.Controls)
            {
                yield return Child;
                foreach (Control Grandchild in AllControls(Child))
                {
                    yield return Grandchild;
                }
            }
        }

        public static bool PressButton(Form Dialog, string strText)
        {
            // Ampersands are removed so that mnemonic captions such as "&OK" still match, and
            // hidden buttons are skipped.
            Button Pressed = AllControls(Dialog).OfType<Button>().FirstOrDefault(b => b.Visible && b.Text.Replace("&", "") == strText);

            if (Pressed != null)
            {
                Pressed.PerformClick();
            }
            return Pressed != null;
        }

        public void Dispose()
        {
            m_Timer.Dispose();
        }
    }

    /// <summary>
    /// A fresh working folder holding the shipped settings.xml, made the current directory as
    /// the program expects.
    /// </summary>
    internal sealed class WorkFolder : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the directory in
        /// effect before the switch, and Dispose restores it.
        /// </summary>
        private string m_strPrevious = Environment.CurrentDirectory;
        /// <summary>
        /// The GUID in "N" format makes each instance's folder name unique.
        /// </summary>
        public string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "QuadaLioTest" + Guid.NewGuid().ToString("N"));

        public WorkFolder(bool bWithSettings = true)
        {
            Directory.CreateDirectory(Path);
            // The files are copied from the test assembly's output folder; File.Copy throws when
            // they are not there.
            string strOutput = System.IO.Path.GetDirectoryName(typeof(WorkFolder).Assembly.Location);
            foreach (string strFile in new[] { "settings.xml", "errors.txt" })
            {
                // With bWithSettings false only errors.txt is copied, so the program starts with
                // no settings.xml.
                if (bWithSettings || strFile != "settings.xml")
                {
                    File.Copy(System.IO.Path.Combine(strOutput, strFile), System.IO.Path.Combine(Path, strFile));
                }
            }
            Environment.CurrentDirectory = Path;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = m_strPrevious;
            try
            {
                // A delete that fails with an IOException, for instance on a file still open, is
                // ignored and leaves the folder in the temp directory.
                Directory.Delete(Path, true);
            }
            catch (IOException)
            {
            }
        }
    }
}

namespace QuadaLio.Tests
{
    /// <summary>
    /// The bench stand-in, started for one test with the given options and killed after it.
    /// </summary>
    internal sealed class Bench : IDisposable
    {
        private System.Diagnostics.Process m_Process;

        /// <summary>
        /// Runs the simulator under mono, with the options appended after the quoted path. Reading
        /// its first output line blocks until it has started, and that line must begin with
        /// "BenchSimulator".
        /// </summary>
        public Bench(string strOptions = "")
        {
            string strExe = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(Bench).Assembly.Location), "BenchSimulator.exe");
            System.Diagnostics.ProcessStartInfo Start = new System.Diagnostics.ProcessStartInfo("mono", String.Format("\"{0}\" {1}", strExe, strOptions));

            Start.UseShellExecute = false;
            Start.RedirectStandardOutput = true;
            m_Process = System.Diagnostics.Process.Start(Start);
            string strLine = m_Process.StandardOutput.ReadLine();
            Assert.StartsWith("BenchSimulator", strLine);
        }

        /// <summary>
        /// Asks the voltage source for its present output, as the GPIB tool's query does.
        /// </summary>
        public static double SourceOutput()
        {
            // Setting commands get no reply, so give the last one time to arrive first.
            System.Threading.Thread.Sleep(200);
            // Opens a new loopback connection on each call, so no connection state carries over
            // between queries.
            using (System.Net.Sockets.TcpClient Client = new System.Net.Sockets.TcpClient("127.0.0.1", 1234))
            {
                byte[] Query = System.Text.Encoding.ASCII.GetBytes("OUTPUT?\n");
                byte[] Reply = new byte[128];

                Client.ReceiveTimeout = 2000;
                Client.GetStream().Write(Query, 0, Query.Length);
                // Reads once, up to 128 bytes, and parses what arrived with the invariant culture,
                // so "-3.5" parses in any locale.
                int iCount = Client.GetStream().Read(Reply, 0, Reply.Length);
                return Double.Parse(System.Text.Encoding.ASCII.GetString(Reply, 0, iCount), System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public void Dispose()
        {
            // Waits after the kill so the process has ended before the next test starts its own.
            m_Process.Kill();
            m_Process.WaitForExit();
        }
    }
}
