/*
 * Shows one RAID group as a borderless tile and runs two actions on it: adding spare disks and
 * deleting the group. A caller pushes controller snapshots, indices, model name and capacity into
 * the setters, and then sets State, whose setter rebuilds the label text and picks the warning
 * icon. Both actions follow the same path. A modal dialog collects the choice, the InitForm
 * monitor is stopped, and a BackgroundWorker waits for that monitor, calls RaidDllAPI and waits
 * for a relink before it finishes or cancels the shared progress dialog; the monitor restarts
 * after that dialog closes. CommonFunction counts disks and groups, turns capacity fields into GB,
 * matches disks to groups and sorts ports into the categories held in the DiskInfoForGUI array
 * this form passes on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using VeldaNix.Properties;
using System.Text;
using System.Linq;

namespace VeldaNix
{
    public class GroupForm : Form
    {
        string modelNameString = string.Empty;
        /// <summary>
        /// Reused scratch buffer for the ModelName setter, sized to DllDefine.MODELNAME_LEN.
        /// </summary>
        byte[] modelNameByteArray = new byte[DllDefine.MODELNAME_LEN];

        string capacityString = string.Empty;
        string stateString = string.Empty;
        uint percentage = 0;
        int rebuildingDisk = 0;

        /// <summary>
        /// Index into the selected controller's RAID array; it is used in the label text and is
        /// also passed to the dialogs and, cast to byte, to RaidDllAPI.
        /// </summary>
        int targetGroupIndex = 0;
        /// <summary>
        /// Index into controllers; it is cast to byte for the DLL calls, so it must fit in 0..255.
        /// </summary>
        int targetControllerIndex = 0;

        /// <summary>
        /// When true, the tile shows only the capacity and hides the manage icon.
        /// </summary>
        bool isManagerRaid = false;
        /// <summary>
        /// Local snapshot filled by UpdateAllControllersInfo; the label text and both worker calls
        /// read it through the two target indices.
        /// </summary>
        DllDefine.Controller[] controllers = new DllDefine.Controller[DllDefine.Macro.MAX_CONTROLLER];
        CommonFunction.DiskInfoForGUI[] diskInfoForGUI = new CommonFunction.DiskInfoForGUI[DllDefine.Macro.MAX_PORT];

        /// <summary>
        /// Created once in the constructor and reused on every manage click; backgroundWorker1
        /// later reads its raidVolume.
        /// </summary>
        public ManagerRaidForm managerRaidForm;
        CommonFunction commonFunction = new CommonFunction();
        InitForm initForm;
        View.AddSpareForm addSpareForm;

        /// <summary>
        /// One progress dialog is shared by both actions; the workers end it with Finish on success
        /// or Cancel on any failure.
        /// </summary>
        ProgressBarForm progress = new ProgressBarForm();
        StringMapping getStringFunctions = new StringMapping();

        private IContainer components = null;
        private Label manageGroupLabel;
        private Label warnIconLabel;
        private Label groupInfoLabel;
        private BackgroundWorker backgroundWorker1;
        private BackgroundWorker backgroundWorker2;
        private Button addSpareBtn;

        /// <summary>
        /// InitForm supplies the monitor stop/start/wait calls that both actions depend on.
        /// </summary>
        public GroupForm(InitForm initForm)
        {
            this.initForm = initForm;
            this.managerRaidForm = new ManagerRaidForm(this.initForm);

            InitializeComponent();
            InitLocalLanguage();
        }

        private void InitLocalLanguage()
        {
            this.addSpareBtn.Text = View.LocalLanguage.AddSpareString;
        }

        /// <summary>
        /// Write-only; it also toggles the manage icon, so set it before State for the label to use
        /// the right layout.
        /// </summary>
        public bool IsManagerRaid
        {
            set
            {
                isManagerRaid = value;
                if (isManagerRaid)
                {
                    manageGroupLabel.Hide();
                }
                else
                {
                    manageGroupLabel.Show();
                }
            }
        }

        public int UpdateGroupIndex
        {
            set
            {
                targetGroupIndex = value;
            }
        }

        public int UpdateControllerIndex
        {
            set
            {
                targetControllerIndex = value;
            }
        }

        /// <summary>
        /// Copies controllers.Length entries, so the source must hold at least MAX_CONTROLLER
        /// elements or Array.Copy throws.
        /// </summary>
        public DllDefine.Controller[] UpdateAllControllersInfo
        {
            set
            {
                Array.Copy(value, controllers, controllers.Length);
            }
        }

        public CommonFunction.DiskInfoForGUI[] UpdateDiskInfoForGUI
        {
            set
            {
                // The source must hold at least MAX_PORT entries; the copy is later handed to both
                // dialogs.
                Array.Copy(value, diskInfoForGUI, diskInfoForGUI.Length);
            }
        }

        public bool EnableAddSpare
        {
            set
            {
                this.addSpareBtn.Visible = value;
            }
        }
        
        /// <summary>
        /// Read only by UpdateRebuildPercent, as is RebuildDisk.
        /// </summary>
        public uint Percentage
        {
            set
            {
                percentage = value;
            }
        }

        public int RebuildDisk
        {
            set
            {
                rebuildingDisk = value;
            }
        }

        /// <summary>
        /// Set this last: the setter calls GroupInfoSetting, which reads the model name, capacity,
        /// controllers and both indices, so those must already be up to date.
        /// </summary>
        public byte State
        {
            set
            {
                // Four states map to localized strings, three use fixed text, and any other value
                // becomes a single space so the label line keeps its dash.
                switch (value)
                {
                    case (byte)DllDefine.EnumRaidPortState.RaidStateBroken:
                        stateString = View.LocalLanguage.BrokenString;
                        break;
                    case (byte)DllDefine.EnumRaidPortState.RaidStateDegrade:
                        stateString = View.LocalLanguage.DegradeString;
                        break;
                    case (byte)DllDefine.EnumRaidPortState.RaidStateRebuilding:
                        stateString = View.LocalLanguage.RebuildingString;
                        break;
                    case (byte)DllDefine.EnumRaidPortState.RaidStateNormal:
                        stateString = View.LocalLanguage.NormalString;
                        break;
                    case (byte)DllDefine.EnumRaidPortState.RaidStateDamage:
                        stateString = "Demage";
                        break;
                    case (byte)DllDefine.EnumRaidPortState.RaidStateExpansion:
                        stateString = "Expansion";
                        break;
                    case (byte)DllDefine.EnumRaidPortState.RaidStateBackup:
                        stateString = "Backup";
                        break;
                    default:
                        stateString = " ";
                        break;
                }
                GroupInfoSetting(value);

                // The warning icon is hidden only for Normal; every other value, unknown ones
                // included, shows it.
                if (value == (byte)DllDefine.EnumRaidPortState.RaidStateNormal)
                {
                    warnIconLabel.Hide();
                }
                else
                {
                    warnIconLabel.Show();
                }

                // Degrade and Rebuilding get the alert icon; Broken, the fixed-text states and
                // unknown values get the error icon.
                if ((value == (byte)DllDefine.EnumRaidPortState.RaidStateDegrade) ||
                    (value == (byte)DllDefine.EnumRaidPortState.RaidStateRebuilding))
                {
                    warnIconLabel.Image = Resources.icon_noti_alart;
                }
                else
                {
                    warnIconLabel.Image = Resources.icon_error_s;
                }

            }
        }
        public byte[] ModelName
        {
            set
            {
                // The incoming name must be at least 40 bytes. Trailing spaces are cut off before
                // copying into the emptied buffer. An all-space name leaves it empty.
                int stringLength = DllDefine.MODELNAME_LEN;
                while (stringLength > 0 && value[stringLength - 1] == ' ') stringLength--;
                // Clearing first keeps bytes of a longer previous name from surviving past the new
                // length; for "ABC" followed only by spaces, stringLength ends at 3 and the name
                // becomes "ABC".
                Array.Clear(modelNameByteArray, 0, modelNameByteArray.Length);
                Array.Copy(value, modelNameByteArray, stringLength);
                // NUL bytes are removed and the text trimmed after decoding, so padding inside the
                // copied part does not show.
                modelNameString = System.Text.Encoding.UTF8.GetString(modelNameByteArray).Replace("\0", "").Trim();
            }
        }
        public ulong Capacity
        {
            set
            {
                // For example, 500 becomes "500 GB"; the value is written as given and not
                // converted here.
                capacityString = Convert.ToString(value) + " GB";
            }
        }
        /// <summary>
        /// Rebuilds the full label with a progress suffix; rebuildingDisk is shown one-based, so
        /// disk 2 at 45 percent reads DiskString followed by "3: 45%".
        /// </summary>
        public void UpdateRebuildPercent()
        {
            string portLevelString = getStringFunctions.GetRaidPortLevelString(controllers[targetControllerIndex].RAID[targetGroupIndex]);
            string rebuildPercent = " (" + View.LocalLanguage.DiskString + Convert.ToString(rebuildingDisk + 1) + ": " + Convert.ToString(percentage) + "%)";
            groupInfoLabel.Text = modelNameString + "\n" + portLevelString + "–" + stateString + rebuildPercent + "\n" + capacityString;
        }
        /// <summary>
        /// The state parameter is not read; the text comes from the fields, so stateString must
        /// already be set, as the State setter does.
        /// </summary>
        private void GroupInfoSetting(byte state)
        {
            // In manager mode the tile shows only the capacity line.
            if (isManagerRaid)
            {
                groupInfoLabel.Text = capacityString;
                return;
            }
            else
            {
                string portLevelString = getStringFunctions.GetRaidPortLevelString(controllers[targetControllerIndex].RAID[targetGroupIndex]);
                groupInfoLabel.Text = modelNameString + "\n" + portLevelString + "–" + stateString + "\n" + capacityString;
            }
        }

        /// <summary>
        /// Runs on a worker thread for the add-spare action; it first waits for the stopped
        /// monitor, then sends the picked spares and waits for the controllers to relink.
        /// </summary>
        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            // If the monitor does not stop, nothing is sent to the controller; the progress dialog
            // is cancelled and a restart warning is shown.
            if (!initForm.WaitMonitor())
            {
                progress.Cancel();
                MessageBox.Show("Warning! Please restart the application", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            DllDefine.SPARE_DISK_INFO[] spareDisk = addSpareForm.spareDiskInfo;
            // The count sent is the length of the dialog's array, cast to byte, together with the
            // target controller and group.
            RaidDllAPI.AddSpareDisk((byte)targetControllerIndex, (byte)spareDisk.Length, (byte)targetGroupIndex, spareDisk);
            if (!initForm.WaitRelink(controllers))
            {
                progress.Cancel();
                MessageBox.Show(View.LocalLanguage.ConfigTimeoutString, "",
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
                return;
            }
            // Finish is reached only when both waits succeed.
            progress.Finish();
        }

        /// <summary>
        /// A new AddSpareForm is built on each click and filled with the current snapshot for the
        /// target controller and group.
        /// </summary>
        private void addSpareBtn_Click(object sender, EventArgs e)
        {
            addSpareForm = new View.AddSpareForm();
            addSpareForm.UpdateControllerIndex = targetControllerIndex;
            addSpareForm.UpdateControllerInfo = controllers[targetControllerIndex];
            addSpareForm.UpdateGroupIndex = targetGroupIndex;
            addSpareForm.UpdateDiskInfoForGUI = diskInfoForGUI;
            DialogResult dr = addSpareForm.ShowDialog();
            
            if (dr == DialogResult.Yes)
            {
                // The monitor is stopped before the worker starts because the worker's first step
                // waits for it.
                initForm.StopMonitor();
                this.backgroundWorker2.RunWorkerAsync();
                progress.status = View.LocalLanguage.AddSpareDiskString;
                progress.sleepMs = 100;
                // The modal progress dialog blocks this handler; the monitor is restarted only
                // after it closes, whichever way the worker ended.
                progress.ShowDialog();
                initForm.StartMonitor();
            }
            // The worker has read the picked disks by now, so the dialog is released.
            addSpareForm.Dispose();
        }

        /// <summary>
        /// Reuses the single managerRaidForm and refreshes its inputs before each display.
        /// </summary>
        private void manageGroupLabel_Click(object sender, EventArgs e)
        {
            
            managerRaidForm.UpdateControllerIndex = targetControllerIndex;
            managerRaidForm.UpdateGroupIndex = targetGroupIndex;
            managerRaidForm.UpdateAllControllersInfo = controllers;
            managerRaidForm.UpdateDiskInfoForGUI = diskInfoForGUI;
            // A Yes result means the group is to be deleted; any other result does nothing.
            DialogResult dr = managerRaidForm.ShowDialog();

            if (DialogResult.Yes == dr)
            {
                initForm.StopMonitor();
                this.backgroundWorker1.RunWorkerAsync();
                // The status shows the group's model name decoded as UTF-8, with NULs stripped and
                // trimmed, inside corner brackets after the localized deleting text.
                progress.status = string.Format("{0}「{1}」", View.LocalLanguage.DeletingRaidString, Encoding.UTF8.GetString(controllers[targetControllerIndex].RAID[targetGroupIndex].ModelName).Replace("\0", "").Trim());
                progress.sleepMs = 100;
                progress.ShowDialog();
                initForm.StartMonitor();
            }
        }

        /// <summary>
        /// Same sequence as the add-spare worker, but it deletes the volume that the manager dialog
        /// chose.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!initForm.WaitMonitor())
            {
                progress.Cancel();
                MessageBox.Show("Warning! Please restart the application", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            DllDefine.RaidVolume[] raidVolume = managerRaidForm.raidVolume;
            // The count passed is fixed at 1; controllers is passed along with the volume array.
            RaidDllAPI.DeleteRAID((byte)targetControllerIndex, 1, raidVolume, controllers);
            if (!initForm.WaitRelink(controllers))
            {
                progress.Cancel();
                MessageBox.Show(View.LocalLanguage.ConfigTimeoutString, "",
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
                return;
            }

            progress.Finish();
        }

        /// <summary>
        /// Standard designer cleanup of the components container before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tile layout. The manage icon and the spare button start hidden until
        /// IsManagerRaid or EnableAddSpare shows them. groupInfoLabel, docked to fill, is added
        /// last, so the icon labels and the button added before it sit above it in z-order.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GroupForm));
            this.manageGroupLabel = new Label();
            this.warnIconLabel = new Label();
            this.groupInfoLabel = new Label();
            this.backgroundWorker1 = new BackgroundWorker();
            this.backgroundWorker2 = new BackgroundWorker();
            this.addSpareBtn = new Button();
            this.SuspendLayout();
            // 
            // manageGroupLabel
            // 
            this.manageGroupLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.manageGroupLabel.Enabled = true;
            this.manageGroupLabel.Image = (Image)resources.GetObject("manageGroupLabel.Image");
            this.manageGroupLabel.Location = new Point(166, 11);
            this.manageGroupLabel.Name = "manageGroupLabel";
            this.manageGroupLabel.Size = new Size(28, 23);
            this.manageGroupLabel.TabIndex = 2;
            this.manageGroupLabel.Visible = false;
            this.manageGroupLabel.Click += new EventHandler(this.manageGroupLabel_Click);
            // 
            // warnIconLabel
            // 
            this.warnIconLabel.Image = (Image)resources.GetObject("warnIconLabel.Image");
            this.warnIconLabel.Location = new Point(4, 11);
            this.warnIconLabel.Name = "warnIconLabel";
            this.warnIconLabel.Size = new Size(28, 23);
            this.warnIconLabel.TabIndex = 3;
            // 
            // groupInfoLabel
            // 
            this.groupInfoLabel.Dock = DockStyle.Fill;
            this.groupInfoLabel.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.groupInfoLabel.ForeColor = SystemColors.Control;
            this.groupInfoLabel.Location = new Point(0, 0);
            this.groupInfoLabel.Name = "groupInfoLabel";
            this.groupInfoLabel.Size = new Size(206, 79);
            this.groupInfoLabel.TabIndex = 0;
            this.groupInfoLabel.Text = "diskGroup";
            this.groupInfoLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.DoWork += new DoWorkEventHandler(this.backgroundWorker2_DoWork);
            // 
            // addSpareBtn
            // 
            this.addSpareBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.addSpareBtn.AutoSize = true;
            this.addSpareBtn.Location = new Point(119, 52);
            this.addSpareBtn.Name = "addSpareBtn";
            this.addSpareBtn.Size = new Size(75, 23);
            this.addSpareBtn.TabIndex = 5;
            this.addSpareBtn.Text = "Add Spare";
            this.addSpareBtn.UseVisualStyleBackColor = true;
            this.addSpareBtn.Visible = false;
            this.addSpareBtn.Click += new EventHandler(this.addSpareBtn_Click);
            // 
            // GroupForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.DimGray;
            this.ClientSize = new Size(206, 79);
            this.Controls.Add(this.addSpareBtn);
            this.Controls.Add(this.warnIconLabel);
            this.Controls.Add(this.manageGroupLabel);
            this.Controls.Add(this.groupInfoLabel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "GroupForm";
            this.Text = "GroupForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Holds stateless helpers over the DLL's disk and RAID port structures; most loops run to
    /// MAX_PORT or MAX_RAID, so the arrays passed in must be at least that long.
    /// </summary>
    public class CommonFunction
    {
        /// <summary>
        /// Categories that ClassifyDiskForGUI writes into DiskInfoForGUI.diskType.
        /// </summary>
        public enum EnumDiskTypeForGUI
        {
            Empty = 0,
            Raid = 1,
            LocalSpare = 2,
            GlobalSpare = 3,
            SingleRaid = 4,
            Pure = 5,
            Bad = 6,
            Other = 7
        }
        /// <summary>
        /// One entry per port: diskIndex is the port number, groupIndex the related group when one
        /// applies, and capacity the raw DiskPort.Capacity value, not GB. The selected field is not
        /// set by the code here.
        /// </summary>
        public struct DiskInfoForGUI
        {
            public byte diskType;
            public int diskIndex;
            public byte groupIndex;
            public bool selected;
            public ulong capacity;
        }

        /// <summary>
        /// Windows INI reader from kernel32 with Unicode strings; it fills the StringBuilder up to
        /// size characters and returns the count copied.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Unicode)]
        private static extern UInt32 GetPrivateProfileString(string section,
        string key, string def, System.Text.StringBuilder value,
        int size, string path);


        /// <summary>
        /// Plain container of four text fields for one log entry.
        /// </summary>
        public struct LogInfo
        {
            public string eventType;
            public string eventMessage;
            public string device;
            public string time;
        }

        /// <summary>
        /// Sleeps in 100 ms steps and checks for cancellation before each step. For 3 seconds it
        /// makes at most 30 sleeps, and a cancel request is seen within about 100 ms. It does not
        /// set a cancelled result itself, and zero or negative seconds return at once.
        /// </summary>
        public static void SleepAllowBreak(int second, ref System.ComponentModel.BackgroundWorker bw)
        {
            int msec = 1000 * second;
            int step = 100;
            int elapsedMs = 0;
            while (elapsedMs < msec)
            {
                if (bw.CancellationPending)
                {
                    break;
                }
                System.Threading.Thread.Sleep(step);
                elapsedMs = elapsedMs + step;
            }
        }

        /// <summary>
        /// Counts ports classified as Pure, SingleRaid or GlobalSpare, which are the categories
        /// counted as available here.
        /// </summary>
        public int GetAvailableDiskCount(DiskInfoForGUI[] diskInfoForGUI)
        {
            int i = 0;
            int count = 0;
            for (i = 0; i < DllDefine.Macro.MAX_PORT; i++)
            {
                if ((diskInfoForGUI[i].diskType == (int)EnumDiskTypeForGUI.Pure)
                    || (diskInfoForGUI[i].diskType == (int)EnumDiskTypeForGUI.SingleRaid)
                    || (diskInfoForGUI[i].diskType == (int)EnumDiskTypeForGUI.GlobalSpare)
                    )

                {
                    count++;
                }
            }
            return count;
        }
        /// <summary>
        /// A port counts when it is an HDD or RAID type and its first state byte is not the null
        /// state; the count is a byte.
        /// </summary>
        public byte GetDiskCount(DllDefine.DiskPort[] disks)
        {
            int i = 0;
            byte count = 0;
            for (i = 0; i < DllDefine.Macro.MAX_PORT; i++)
            {
                DllDefine.DiskPort disk = disks[i];
                if (((byte)DllDefine.EnumDiskPortType.DiskPortTypeHdd == disk.PortType) ||
                    ((byte)DllDefine.EnumDiskPortType.DiskPortTypeRaid == disk.PortType))
                {
                    if ((byte)DllDefine.EnumDiskPortState.DiskPortStateNull != disk.State[0])
                    {
                        count++;
                    }
                }
            }
            return count;
        }
        public bool IsExistDisk(DllDefine.DiskPort disk)
        {
            if (((byte)DllDefine.EnumDiskPortType.DiskPortTypeHdd == disk.PortType) ||
                ((byte)DllDefine.EnumDiskPortType.DiskPortTypeRaid == disk.PortType))
            {
                if ((byte)DllDefine.EnumDiskPortState.DiskPortStateNull != disk.State[0])
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Counts only ports whose PortState is exactly 1. A state such as 0x81 passes
        /// IsRaidActive, which tests only the low bit, but is not counted here or by IsExistRaid.
        /// </summary>
        public byte GetRaidCount(DllDefine.RaidPort[] raids)
        {
            int i = 0;
            byte count = 0;
            for (i = 0; i < DllDefine.Macro.MAX_PORT; i++)
            {
                DllDefine.RaidPort raid = raids[i];
                if (raid.PortState == 1)
                {
                    count++;
                }
            }
            return count;
        }
        /// <summary>
        /// True only for the exact PortState 0x81.
        /// </summary>
        public bool IsSingleRaid(DllDefine.RaidPort raid)
        {
            if (raid.PortState != 0x81)
            {
                return false;
            }

            return true;
        }
        public bool IsRaidActive(DllDefine.RaidPort raid)
        {
            if ((raid.PortState & 0x01) != 0x01)
            {
                return false;
            }

            return true;
        }
        public bool IsExistRaid(DllDefine.RaidPort raid)
        {
            if (raid.PortState != 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// First tries the disk's own RAID index, for non-spare disks. Otherwise it matches the
        /// name page and then the serial number page, also trying the serial number reversed. Only
        /// RAID-type disks can match.
        /// </summary>
        public bool IsSameGroup(DllDefine.DiskPort disk, DllDefine.RaidPort raid, int raidIndex)
        {
            // The serial number is cloned because Array.Reverse works in place and would otherwise
            // change the array the raid struct refers to.
            byte[] raidSerialNumber = raid.SerialNumber == null ? null : (byte[])raid.SerialNumber.Clone();
            if (disk.PortType != (byte)DllDefine.EnumDiskPortType.DiskPortTypeRaid)
            {
                return false;
            }

            if ((disk.State[0] != (byte)DllDefine.EnumDiskPortState.DiskPortStateSpare) && (disk.RAIDIndex[0] == (byte)raidIndex))
            {
                return true;
            }
            else
            {
                if (disk.RAIDNamePage0.SequenceEqual(raid.ModelName))
                {
                    if (disk.RAIDSerialNumberPage0.SequenceEqual(raid.SerialNumber))
                    {
                        return true;
                    }
                    else
                    {
                        Array.Reverse(raidSerialNumber);
                        if (disk.RAIDSerialNumberPage0.SequenceEqual(raidSerialNumber))
                        {
                            return true;
                        }

                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the first non-null group whose serial number and name both match the disk's
        /// page-0 copies; raidIndex is written only on success.
        /// </summary>
        public bool GetRaidIndex(DllDefine.DiskPort diskPort, DllDefine.RaidPort[] raidPorts, ref int raidIndex)
        {
            for (int i = 0; i < raidPorts.Length; i++)
            {
                if (((byte)DllDefine.EnumRaidPortState.RaidStateNull != raidPorts[i].PortState) && diskPort.RAIDSerialNumberPage0.SequenceEqual(raidPorts[i].SerialNumber) && diskPort.RAIDNamePage0.SequenceEqual(raidPorts[i].ModelName))
                {
                    raidIndex = i;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The high part is shifted left by 16, added to the low part, multiplied by the sector
        /// size and divided down to GB with integer truncation. For example, high 32768, low 0 and
        /// sector 512 give 2^31 × 512 = 2^40 bytes, which is 1024 GB.
        /// </summary>
        public ulong GetCapacityGB(ulong capacityHighDw, ulong capacityLowDw, ulong sectorSize)
        {
            return ((capacityHighDw << 16) + capacityLowDw) * sectorSize / 1024 / 1024 / 1024;
        }
        /// <summary>
        /// Uses member 0 of the group, so the result assumes every member uses the same amount.
        /// </summary>
        public ulong GetMemberUsedCapacityGB(DllDefine.Controller controller, int raidIndex)
        {
            ulong capacityHighDw = controller.RAID[raidIndex].RAIDMember[0].Capacity;
            ulong capacityLowDw = controller.RAID[raidIndex].RAIDMember[0].CapacityOffset;
            ulong sectorSize = controller.SectorSize;
            return GetCapacityGB(capacityHighDw, capacityLowDw, sectorSize);
        }
        public ulong GetDiskTotalCapacityGB(DllDefine.DiskPort disk)
        {
            ulong capacity = ((((ulong)disk.Capacity << 16) + disk.CapacityOffset) * disk.SectorSize);
            return capacity / 1024 / 1024 / 1024;//To GB unit
        }
        public ulong GetGroupCapacityGB(DllDefine.RaidPort raid, uint sectorSize)
        {
            ulong capacity = ((((ulong)raid.Capacity << 16) + raid.CapacityOffset) * sectorSize);
            return capacity / 1024 / 1024 / 1024;//To GB unit
        }
        /// <summary>
        /// Scans the group's members for the one on diskIndex; if several match, the last one wins,
        /// and if none match the result is 0.
        /// </summary>
        public ulong GetDiskUsedCapacityGB(DllDefine.Controller controller, DllDefine.RaidPort raid,int diskIndex)
        {
            ulong capacity = 0;
            for (int i = 0; i < raid.RAIDMemberCount; i++)
            {
                if (raid.RAIDMember[i].Port==diskIndex)
                {
                    capacity = ((((ulong)raid.RAIDMember[i].Capacity << 16) + raid.RAIDMember[i].CapacityOffset) * controller.SectorSize);
                }
            }
            return capacity / 1024 / 1024 / 1024;//To GB unit
        }

        /// <summary>
        /// Fills the entry for each port except Host and Off ports, whose entries keep their
        /// previous contents. The branches are tried in order: spare, hook or null states of HDD,
        /// RAID or null ports are sorted by type, while bad ports and all other states become Bad
        /// or Other.
        /// </summary>
        public void ClassifyDiskForGUI(DllDefine.DiskPort[] diskPorts, DllDefine.RaidPort[] raidPorts, ref DiskInfoForGUI[] diskInfoForGUI)
        {
            int i = 0; int j = 0; byte raidIndex = 0;
            for (i = 0; i < DllDefine.Macro.MAX_PORT; i++)
            {
                if ((diskPorts[i].PortType == (byte)DllDefine.EnumDiskPortType.DiskPortTypeHost) ||
                    (diskPorts[i].PortType == (byte)DllDefine.EnumDiskPortType.DiskPortTypeOff))
                {
                    continue;
                }
                else
                {
                    diskInfoForGUI[i].diskIndex = i;

                    if ((diskPorts[i].PortType == (byte)DllDefine.EnumDiskPortType.DiskPortTypeHdd) ||
                        (diskPorts[i].PortType == (byte)DllDefine.EnumDiskPortType.DiskPortTypeRaid) ||
                        (diskPorts[i].PortType == (byte)DllDefine.EnumDiskPortType.DiskPortTypeNull))
                    {
                        if ((diskPorts[i].State[0] == (byte)DllDefine.EnumDiskPortState.DiskPortStateHookPm) ||
                            (diskPorts[i].State[0] == (byte)DllDefine.EnumDiskPortState.DiskPortStateSpare) ||
                            (diskPorts[i].State[0] == (byte)DllDefine.EnumDiskPortState.DiskPortStateNull))
                        {
                            if (diskPorts[i].PortType == (byte)DllDefine.EnumDiskPortType.DiskPortTypeRaid)
                            {
                                // An out-of-range RAID index means the disk can only be matched by
                                // name and serial number; the last matching group wins, and with
                                // no match the type is left as it was.
                                if (diskPorts[i].RAIDIndex[0] >= DllDefine.Macro.MAX_RAID)
                                {
                                    for (j = 0; j < DllDefine.Macro.MAX_RAID; j++)
                                    {
                                        if (IsExistRaid(raidPorts[j]) && IsSameGroup(diskPorts[i], raidPorts[j], j))
                                        {
                                            diskInfoForGUI[i].diskType = (byte)EnumDiskTypeForGUI.LocalSpare;
                                            diskInfoForGUI[i].groupIndex = (byte)j;
                                        }
                                    }
                                }
                                else
                                {
                                    if (diskPorts[i].State[0] == (byte)DllDefine.EnumDiskPortState.DiskPortStateSpare)
                                    {
                                        for (j = 0; j < DllDefine.Macro.MAX_RAID; j++)
                                        {
                                            if (IsExistRaid(raidPorts[j]) && IsSameGroup(diskPorts[i], raidPorts[j], j))
                                            {
                                                diskInfoForGUI[i].diskType = (byte)EnumDiskTypeForGUI.LocalSpare;
                                                diskInfoForGUI[i].groupIndex = (byte)j;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        raidIndex = diskPorts[i].RAIDIndex[0];
                                        // The index comes straight from the disk's first RAID
                                        // index byte and is used to index raidPorts unchecked.
                                        if (0x81 == raidPorts[raidIndex].PortState)
                                        {
                                            diskInfoForGUI[i].diskType = (byte)EnumDiskTypeForGUI.SingleRaid;
                                        }
                                        else
                                        {
                                            diskInfoForGUI[i].diskType = (byte)EnumDiskTypeForGUI.Raid;
                                            diskInfoForGUI[i].groupIndex = diskPorts[i].RAIDIndex[0];

                                            if (diskPorts[i].State[0] == (byte)DllDefine.EnumDiskPortState.DiskPortStateSpare)
                                            {
                                                diskInfoForGUI[i].diskType = (byte)EnumDiskTypeForGUI.LocalSpare;
                                                diskInfoForGUI[i].groupIndex = diskPorts[i].RAIDIndex[0];
                                            }
                                        }
                                    }
                                }
                            }
                            else if (diskPorts[i].PortType == (byte)DllDefine.EnumDiskPortType.DiskPortTypeHdd)
                            {
                                if (diskPorts[i].State[0] == (byte)DllDefine.EnumDiskPortState.DiskPortStateSpare)
                                {
                                    diskInfoForGUI[i].diskType = (byte)EnumDiskTypeForGUI.GlobalSpare;
                                }
                                else
                                {
                                    diskInfoForGUI[i].diskType = (byte)EnumDiskTypeForGUI.Pure;
                                }

                            }
                            else
                            {
                                diskInfoForGUI[i].diskType = (byte)EnumDiskTypeForGUI.Empty;
                            }
                        }
                        else
                        {
                            if ((diskPorts[i].PortType == (byte)DllDefine.EnumDiskPortType.DiskPortTypeBad) ||
                                (diskPorts[i].State[0] == (byte)DllDefine.EnumDiskPortState.DiskPortStateBad))
                            {
                                diskInfoForGUI[i].diskType = (byte)EnumDiskTypeForGUI.Bad;
                            }
                            else
                            {
                                diskInfoForGUI[i].diskType = (byte)EnumDiskTypeForGUI.Other;
                                diskInfoForGUI[i].groupIndex = diskPorts[i].RAIDIndex[0];
                            }
                        }
                    }
                    else
                    {
                        if ((diskPorts[i].PortType == (byte)DllDefine.EnumDiskPortType.DiskPortTypeBad) ||
                            (diskPorts[i].State[0] == (byte)DllDefine.EnumDiskPortState.DiskPortStateBad))
                        {
                            diskInfoForGUI[i].diskType = (byte)EnumDiskTypeForGUI.Bad;
                        }
                        else
                        {
                            diskInfoForGUI[i].diskType = (byte)EnumDiskTypeForGUI.Other;
                            diskInfoForGUI[i].groupIndex = diskPorts[i].RAIDIndex[0];
                        }
                    }

                    // The raw capacity field is stored without the shift and sector scaling that
                    // GetDiskTotalCapacityGB applies.
                    diskInfoForGUI[i].capacity = diskPorts[i].Capacity;
                }
            }
        }
    }
}
