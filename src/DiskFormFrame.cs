/*
 * Redraws one controller's page each time the full set of controller records arrives. It
 * classifies that controller's ports, shows a tile for each existing disk through
 * DiskForm.ShowDisks, then a second row with a tile for each existing RAID group. Create RAID is
 * enabled only while at least one disk is available. On OK from CreateRaidForm, the click stops
 * InitForm's monitor, starts the background worker and blocks on the progress dialog, then
 * restarts the monitor. The worker waits for the monitor, asks the RAID library to create the
 * volume, and waits for the controllers to relink.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VeldaNix.View;

namespace VeldaNix
{
    /// <summary>
    /// One controller's page in the main window: a tile for each disk, one for each RAID group and
    /// the Create RAID button.
    /// </summary>
    public class DiskFormFrame : Panel
    {
        private const int IntervalWidth = 8;

        private int targetControllerIndex;
        private InitForm initForm;
        /// <summary>
        /// This page's own copy of every controller record, which the Create RAID dialog and the
        /// worker both read.
        /// </summary>
        private DllDefine.Controller[] controllers = new DllDefine.Controller[DllDefine.Macro.MAX_CONTROLLER];
        private CommonFunction.DiskInfoForGUI[] diskInfoForGUI;
        private CommonFunction commonFunction = new CommonFunction();
        /// <summary>
        /// One tile per port and per RAID slot, made when first shown and reused on every update.
        /// </summary>
        private DiskForm[] diskFormArray = new DiskForm[DllDefine.Macro.MAX_PORT];
        private GroupForm[] groupFormArray = new GroupForm[DllDefine.Macro.MAX_RAID];

        /// <summary>
        /// Made on the first click, not at start-up for each of the controller slots.
        /// </summary>
        private CreateRaidForm createRaidForm;
        private ProgressBarForm progress = new ProgressBarForm();
        private Button createRaidBtn;
        private BackgroundWorker backgroundWorker1;

        public DiskFormFrame(InitForm initForm, int controllerIndex)
        {
            this.initForm = initForm;
            this.targetControllerIndex = controllerIndex;
            InitializeComponent();
            this.createRaidBtn.Text = LocalLanguage.CreateRaidBtnString;
        }

        /// <summary>
        /// Takes all MAX_CONTROLLER records and redraws this controller's disks and groups.
        /// </summary>
        public DllDefine.Controller[] UpdateAllControllersInfo
        {
            set
            {
                // Copies exactly MAX_CONTROLLER entries, so value must hold at least that many.
                Array.Copy(value, controllers, controllers.Length);
                DllDefine.Controller controller = controllers[targetControllerIndex];
                // ClassifyDiskForGUI leaves the entries of ports it skips as they were, so every
                // update starts from a fresh array.
                diskInfoForGUI = new CommonFunction.DiskInfoForGUI[DllDefine.Macro.MAX_PORT];
                commonFunction.ClassifyDiskForGUI(controller.Disk, controller.RAID, ref diskInfoForGUI);
                // One available disk is enough to enable Create RAID and, for groups whose level
                // allows spares, Add Spare.
                bool diskAvailable = commonFunction.GetAvailableDiskCount(diskInfoForGUI) >= 1;

                DiskForm.ShowDisks(this, diskFormArray, controller, diskInfoForGUI, port => commonFunction.IsExistDisk(controller.Disk[port]));

                int x = 0;
                // Groups follow RAID slot order; a slot with no RAID hides any tile it had, and
                // the next existing group takes the next x, so no gap is left.
                for (int raid = 0; raid < DllDefine.Macro.MAX_RAID; raid++)
                {
                    DllDefine.RaidPort raidPort = controller.RAID[raid];
                    if (!commonFunction.IsExistRaid(raidPort))
                    {
                        if (groupFormArray[raid] != null)
                            groupFormArray[raid].Hide();
                        continue;
                    }
                    if (groupFormArray[raid] == null)
                    {
                        groupFormArray[raid] = new GroupForm(initForm);
                        groupFormArray[raid].TopLevel = false;
                        this.Controls.Add(groupFormArray[raid]);
                    }
                    groupFormArray[raid].EnableAddSpare = diskAvailable && CanUseSpare(raidPort);
                    // Group tiles sit in a row at y 170, below the disk tiles, each one spaced by
                    // its own width plus IntervalWidth.
                    groupFormArray[raid].Location = new Point(x, 170);
                    // false marks this as the page's tile, as opposed to the one embedded in the
                    // manage dialog.
                    ShowGroup(groupFormArray[raid], controllers, targetControllerIndex, raid, diskInfoForGUI, false);
                    x += groupFormArray[raid].Width + IntervalWidth;
                }

                createRaidBtn.Enabled = diskAvailable;
            }
        }

        public void UpdateRebuildingPercentage(byte raid, byte port, uint percent)
        {
            // A rebuild report for a RAID slot whose tile has never been made is dropped.
            GroupForm groupForm = groupFormArray[raid];
            if (groupForm == null)
                return;
            groupForm.Percentage = percent;
            groupForm.RebuildDisk = port;
            groupForm.UpdateRebuildPercent();
        }

        /// <summary>
        /// Fills and shows a group tile in the order its members ask for: isManagerRaid before State.
        /// </summary>
        internal static void ShowGroup(GroupForm groupForm, DllDefine.Controller[] controllers, int controllerIndex, int raid,
                                       CommonFunction.DiskInfoForGUI[] diskInfoForGUI, bool isManagerRaid)
        {
            DllDefine.RaidPort raidPort = controllers[controllerIndex].RAID[raid];
            groupForm.UpdateAllControllersInfo = controllers;
            groupForm.UpdateControllerIndex = controllerIndex;
            groupForm.UpdateGroupIndex = raid;
            groupForm.UpdateDiskInfoForGUI = diskInfoForGUI;
            groupForm.IsManagerRaid = isManagerRaid;
            groupForm.ModelName = raidPort.ModelName;
            // The group's capacity comes from its RAID record and the controller's sector size.
            groupForm.Capacity = new CommonFunction().GetGroupCapacityGB(raidPort, controllers[controllerIndex].SectorSize);
            groupForm.State = raidPort.RAIDStatus;
            groupForm.Show();
        }

        private static bool CanUseSpare(DllDefine.RaidPort raidPort)
        {
            // Spares are allowed for levels 1, 3, 5 and 10; every other level gets false.
            switch ((DllDefine.EnumRaidPortLevel)raidPort.RAIDLevel)
            {
                case DllDefine.EnumRaidPortLevel.RaidLevelR1:
                case DllDefine.EnumRaidPortLevel.RaidLevelR3:
                case DllDefine.EnumRaidPortLevel.RaidLevelR5:
                case DllDefine.EnumRaidPortLevel.RaidLevelR10:
                    return true;
                default:
                    return false;
            }
        }

        private void createRaidBtn_Click(object sender, EventArgs e)
        {
            // The order CreateRaidForm asks for: the disk info comes last, as it lays out the disks.
            if (createRaidForm == null)
                createRaidForm = new CreateRaidForm();
            // InitSetting runs before each showing, since one dialog instance is reused across
            // clicks.
            createRaidForm.InitSetting();
            createRaidForm.UpdateControllerInfo = controllers;
            createRaidForm.selectedControllerIndex = targetControllerIndex;
            createRaidForm.UpdateDiskInfoForCreateRaid = diskInfoForGUI;
            if (DialogResult.OK == createRaidForm.ShowDialog())
            {
                // As GroupForm does for a deletion: the monitor stays stopped while the worker
                // creates the RAID and the progress dialog blocks.
                initForm.StopMonitor();
                // The worker starts before ShowDialog, which holds this handler until the progress
                // dialog closes; the worker ends it with Finish or Cancel.
                this.backgroundWorker1.RunWorkerAsync();
                progress.status = LocalLanguage.CreatingRaidString;
                progress.sleepMs = 100;
                progress.ShowDialog();
                // This is reached after success and after both failure returns in the worker, so
                // the monitor is restarted in every case.
                initForm.StartMonitor();
            }
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // If waiting on the monitor fails, nothing is sent to the controller and the user is
            // told to restart.
            if (!initForm.WaitMonitor())
            {
                progress.Cancel();
                MessageBox.Show("Warning! Please restart the application", "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            // Sends the volume that CreateRaidForm built for this controller, passing along this
            // page's copy of the controller records.
            RaidDllAPI.CreateRAID((byte)targetControllerIndex, 1, createRaidForm.raidVolume, controllers);
            // WaitRelink takes the same controllers array; false is reported to the user as a
            // configuration timeout.
            if (!initForm.WaitRelink(controllers))
            {
                progress.Cancel();
                MessageBox.Show(LocalLanguage.ConfigTimeoutString, "",
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
                return;
            }
            progress.Finish();
        }

        private void InitializeComponent()
        {
            this.createRaidBtn = new Button();
            this.backgroundWorker1 = new BackgroundWorker();
            this.SuspendLayout();
            // 
            // createRaidBtn
            // 
            this.createRaidBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.createRaidBtn.AutoSize = true;
            this.createRaidBtn.Location = new Point(920, 270);
            this.createRaidBtn.Name = "createRaidBtn";
            this.createRaidBtn.Size = new Size(111, 30);
            this.createRaidBtn.Click += new EventHandler(this.createRaidBtn_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            // 
            // DiskFormFrame
            // 
            this.Controls.Add(this.createRaidBtn);
            this.Dock = DockStyle.Fill;
            this.Name = "DiskFormFrame";
            this.Size = new Size(1040, 310);
            this.ResumeLayout(false);
        }
    }
}
