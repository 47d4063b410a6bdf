using System;
using System.Drawing;
using System.Windows.Forms;

namespace VeldaNix
{
    /// <summary>
    /// A modal dialog that shows status and a moving bar while a worker talks to the device. The
    /// worker ends it with Finish or Cancel from its own thread, also before the dialog is shown.
    /// </summary>
    public class ProgressBarForm : Form
    {
        public string status;
        public int sleepMs;

        /// <summary>
        /// Set by the worker's thread; the dialog's timer closes it with this result.
        /// </summary>
        private volatile DialogResult endResult = DialogResult.None;

        private Label statusLabel;
        private ProgressBar progressBar;
        private Timer stepTimer;

        public ProgressBarForm()
        {
            InitializeComponent();
        }

        public void Finish()
        {
            endResult = DialogResult.OK;
        }

        public void Cancel()
        {
            endResult = DialogResult.Cancel;
        }

        private void ProgressBarForm_Shown(object sender, EventArgs e)
        {
            statusLabel.Text = status;
            progressBar.Value = 0;
            // sleepMs must be at least 1, since Timer.Interval refuses lower values.
            stepTimer.Interval = sleepMs;
            stepTimer.Start();
        }

        private void stepTimer_Tick(object sender, EventArgs e)
        {
            // A Finish or Cancel that came before the dialog was shown waits here and closes it at
            // the first tick.
            if (endResult != DialogResult.None)
            {
                stepTimer.Stop();
                this.DialogResult = endResult;
                // Cleared so a later ShowDialog of the same form runs its bar again instead of
                // closing at once.
                endResult = DialogResult.None;
                return;
            }
            // Counts 0 to Maximum and wraps: with Maximum 50, the step after 50 is 0.
            progressBar.Value = (progressBar.Value + 1) % (progressBar.Maximum + 1);
        }

        private void InitializeComponent()
        {
            this.statusLabel = new Label();
            this.progressBar = new ProgressBar();
            this.stepTimer = new Timer();
            this.SuspendLayout();
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new Point(12, 12);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new Size(336, 30);
            this.statusLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(12, 50);
            this.progressBar.Maximum = 50;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(336, 20);
            // 
            // stepTimer
            // 
            this.stepTimer.Tick += new EventHandler(this.stepTimer_Tick);
            // 
            // ProgressBarForm
            // 
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(360, 84);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.statusLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ProgressBarForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "RAID Manager";
            this.Shown += new EventHandler(this.ProgressBarForm_Shown);
            this.ResumeLayout(false);
        }
    }
}
