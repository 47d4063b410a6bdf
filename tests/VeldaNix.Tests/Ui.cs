using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VeldaNix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VeldaNix.Tests
{
    /// <summary>
    /// The program as a user starts it, on a working copy of a device file: the waiting window,
    /// its monitor and, once the stand-in reports a controller with disks, the main window.
    /// </summary>
    public sealed class Session : IDisposable
    {
        public const string RaidOneOnFirstTwoDisks =
            "controller | 512\n" +
            "disk | 0 | Sample Disk 1TB | SD1T0001 | 29802 | 512 | 2 | 2 | 0 | 0 | Volume 1 | SERIAL1\n" +
            "disk | 1 | Sample Disk 1TB | SD1T0002 | 29802 | 512 | 2 | 2 | 0 | 1 | Volume 1 | SERIAL1\n" +
            "disk | 2 | Sample Disk 1TB | SD1T0003 | 29802 | 512 | 1 | 2\n" +
            "disk | 3 | Sample Disk 500GB | SD5H0004 | 14901 | 512 | 1 | 2\n" +
            "raid | 0 | Volume 1 | SERIAL1 | 29801 | 1 | 1 | 3 | 1 | | 0:29801,1:29801 | 0 | 0\n";

        public readonly string DevicePath = Path.GetTempFileName();
        public readonly InitForm InitForm;
        public readonly MainForm MainForm;

        /// <param name="device">The device file's text; null starts from the sample device.</param>
        public Session(string device = null, bool waitForMainWindow = true)
        {
            if (device == null)
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.txt"), DevicePath, true);
            else
                File.WriteAllText(DevicePath, device);
            Environment.SetEnvironmentVariable("RAIDSDK_DEVICE", DevicePath);
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());

            InitForm = new InitForm();
            InitForm.Show();
            MainForm = (MainForm)typeof(InitForm).GetField("mainForm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(InitForm);
            if (waitForMainWindow)
                Ui.WaitFor(() => MainForm.Visible);
        }

        public string Device
        {
            get { return File.ReadAllText(DevicePath); }
            set
            {
                // The stand-in reads the file on every poll: the new text takes its place whole.
                File.WriteAllText(DevicePath + ".new", value);
                File.Replace(DevicePath + ".new", DevicePath, null);
            }
        }

        public DiskFormFrame Frame
        {
            get { return MainForm.diskFormFrameArray[0]; }
        }

        /// <summary>
        /// The event list's rows, newest first: time, type, message, device.
        /// </summary>
        public List<string[]> Events()
        {
            ListView list = Ui.Find<ListView>(MainForm, "eventListView");
            return list.Items.Cast<ListViewItem>()
                       .Select(item => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text).ToArray())
                       .ToList();
        }

        public string[] WaitForEvent(string message)
        {
            string[] found = null;
            Ui.WaitFor(() => (found = Events().FirstOrDefault(row => row[2] == message)) != null);
            return found;
        }

        public void Dispose()
        {
            if (!InitForm.IsDisposed)
                InitForm.Close();
            MainForm.Dispose();
            File.Delete(DevicePath);
        }
    }

    public static class Ui
    {
        public static void WaitFor(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// A user's click: nothing happens on a control that is hidden or disabled.
        /// </summary>
        public static void Click(Control control)
        {
            if (control.Visible && control.Enabled)
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        public static T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault(form => form.Visible);
        }

        /// <summary>
        /// Runs start, which opens modal dialogs, while a timer plays the steps in them one by one:
        /// a step returns false until what it waits for is open. Returns the texts of the message
        /// boxes that the steps answered.
        /// </summary>
        public static List<string> Drive(Action start, params Func<bool>[] steps)
        {
            int next = 0;
            // Mono fires no timer again while its Tick runs, and a step that opens a modal dialog
            // runs on inside it: each step has a timer of its own and is counted before it runs.
            List<System.Windows.Forms.Timer> timers = steps.Select((step, index) =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 100;
                timer.Tick += (sender, e) =>
                {
                    if (next == index && !steps[next++]())
                        next--;
                };
                return timer;
            }).ToList();
            // Steps that never find their dialog end in a failure, not a test that waits forever.
            System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer();
            watchdog.Interval = 60000;
            watchdog.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList()
                                                       .ForEach(form => form.DialogResult = DialogResult.Cancel);
            timers.Add(watchdog);
            answered.Clear();
            timers.ForEach(timer => timer.Start());
            try
            {
                start();
                WaitFor(() => next == steps.Length);
            }
            finally
            {
                timers.ForEach(timer => timer.Dispose());
            }
            return new List<string>(answered);
        }

        private static readonly List<string> answered = new List<string>();

        /// <summary>
        /// A step that answers the open message box. Mono shows a message box as a form of its
        /// own, with its text in the field msgbox_text.
        /// </summary>
        public static Func<bool> Answer(DialogResult result)
        {
            return () =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Visible && form.GetType().Name == "MessageBoxForm");
                if (box == null)
                    return false;
                answered.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                box.DialogResult = result;
                return true;
            };
        }

        /// <summary>
        /// A step that acts on the open dialog of type T.
        /// </summary>
        public static Func<bool> In<T>(Action<T> action) where T : Form
        {
            return () =>
            {
                T dialog = Open<T>();
                if (dialog == null)
                    return false;
                action(dialog);
                return true;
            };
        }

        public static DiskForm Tile(Control dialog, int diskNumber)
        {
            return dialog.Controls.Find("availableDiskFrame", true).Single().Controls.OfType<DiskForm>().Single(tile => tile.DiskNumber == diskNumber);
        }
    }
}
