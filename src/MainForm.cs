/*
 * Builds a controller page for every slot up front, but shows only the first currControllerCount
 * of them as tabs. Each update trims or appends tabs to match that count and passes the full
 * controller array to every shown page. Log entries are inserted at the top of the event list, and
 * closing this window also closes InitForm.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VeldaNix.View;

namespace VeldaNix
{
    /// <summary>
    /// The main window: a page for each present controller and the event list, newest on top.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Must be set before UpdateControllerInfo, which reads it to decide how many tabs to show
        /// and update.
        /// </summary>
        public byte currControllerCount;
        /// <summary>
        /// One per controller slot, whether the controller is present or not.
        /// </summary>
        public DiskFormFrame[] diskFormFrameArray = new DiskFormFrame[DllDefine.Macro.MAX_CONTROLLER];

        private InitForm initForm;
        private TabPage[] controllerTabPageArray = new TabPage[DllDefine.Macro.MAX_CONTROLLER];
        private TabControl controllerTabControl;
        private ListView eventListView;

        public MainForm(InitForm initForm)
        {
            this.initForm = initForm;
            InitializeComponent();
            this.eventListView.Columns.Add(LocalLanguage.DateString, 140);
            this.eventListView.Columns.Add(LocalLanguage.EventTypeString, 100);
            this.eventListView.Columns.Add(LocalLanguage.EventMessageString, 620);
            this.eventListView.Columns.Add(LocalLanguage.DeviceString, 140);
            for (int index = 0; index < diskFormFrameArray.Length; index++)
            {
                diskFormFrameArray[index] = new DiskFormFrame(initForm, index);
                controllerTabPageArray[index] = new TabPage(LocalLanguage.ControllerString + " " + Convert.ToString(index + 1));
                controllerTabPageArray[index].Controls.Add(diskFormFrameArray[index]);
            }
        }

        public DllDefine.Controller[] UpdateControllerInfo
        {
            set
            {
                // Present controllers are the first currControllerCount slots.
                while (controllerTabControl.TabPages.Count > currControllerCount)
                    controllerTabControl.TabPages.RemoveAt(controllerTabControl.TabPages.Count - 1);
                while (controllerTabControl.TabPages.Count < currControllerCount)
                    controllerTabControl.TabPages.Add(controllerTabPageArray[controllerTabControl.TabPages.Count]);
                // A page added just above is filled in this same call.
                for (int index = 0; index < currControllerCount; index++)
                {
                    diskFormFrameArray[index].UpdateAllControllersInfo = value;
                }
            }
        }

        public void UpdateLog(CommonFunction.LogInfo log)
        {
            // Inserting at 0 puts the newest entry first; the cells follow the column order set in
            // the constructor.
            eventListView.Items.Insert(0, new ListViewItem(new string[] { log.time, log.eventType, log.eventMessage, log.device }));
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // InitForm runs the program and stops the monitor as it closes; it closes first, while
            // this window can still take the monitor's last report.
            initForm.Close();
        }

        private void InitializeComponent()
        {
            this.controllerTabControl = new TabControl();
            this.eventListView = new ListView();
            this.SuspendLayout();
            // 
            // controllerTabControl
            // 
            this.controllerTabControl.Dock = DockStyle.Fill;
            this.controllerTabControl.Name = "controllerTabControl";
            // 
            // eventListView
            // 
            this.eventListView.Dock = DockStyle.Bottom;
            this.eventListView.FullRowSelect = true;
            this.eventListView.Height = 220;
            this.eventListView.Name = "eventListView";
            this.eventListView.View = System.Windows.Forms.View.Details;
            // 
            // MainForm
            // 
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(1060, 580);
            this.Controls.Add(this.controllerTabControl);
            this.Controls.Add(this.eventListView);
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "RAID Manager";
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
