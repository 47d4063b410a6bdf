/*
 * Shows a dialog for picking disks to add as spares to one RAID group on a controller. The caller
 * sets the controller index, the group index and the controller data, then passes the per-slot
 * classification, which lays out one clickable DiskForm per usable slot in the panel. Each click
 * checks the disk's capacity against the group, toggles its selection and refreshes the usage
 * figures. On confirmation, the selected slots become SPARE_DISK_INFO entries in spareDiskInfo,
 * and the dialog closes with DialogResult.Yes so the caller can read them. UpdateControllerInfo
 * must be set before UpdateDiskInfoForGUI, because building the disk forms reads controller.Disk.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Data;
using System.Diagnostics;
using System.ComponentModel;

namespace VeldaNix.View
{
    public class AddSpareForm : Form
    {
        /// <summary>
        /// Copy of the first entries of controller.Disk, indexed by slot number like diskInfoForGUI
        /// and diskFormArray.
        /// </summary>
        public DllDefine.DiskPort[] diskPorts = new DllDefine.DiskPort[DllDefine.Macro.MAX_PORT];
        private DllDefine.RaidPort[] raidPorts = new DllDefine.RaidPort[DllDefine.Macro.MAX_RAID];
        private int diskFormWidth;
        private int IntervalWidth = 8;
        private int targetControllerIndex;
        private int targetGroupIndex;
        /// <summary>
        /// Count of selected disk forms, rebuilt by UpdateManualSelect after every click; the
        /// Establish button refuses to proceed while it is below one.
        /// </summary>
        private int manualSelectCount;
        private int availableDiskCount;
        private CommonFunction.DiskInfoForGUI[] diskInfoForGUI = new CommonFunction.DiskInfoForGUI[DllDefine.Macro.MAX_PORT];
        /// <summary>
        /// Null until CreateAvailableDiskForm runs, which then fills every slot; hidden slots get a
        /// DiskForm that is never added to the panel, so the selection loops can index any slot.
        /// </summary>
        private DiskForm[] diskFormArray = new DiskForm[DllDefine.Macro.MAX_PORT];
        /// <summary>
        /// Result for the caller, one entry per selected disk; stays null unless RunAddSpare runs.
        /// </summary>
        public DllDefine.SPARE_DISK_INFO[] spareDiskInfo;
        private CommonFunction commonFunction = new CommonFunction();
        private DllDefine.Controller controller;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel availableDiskFrame;
        private System.Windows.Forms.Label selectDiskLabel;
        private System.Windows.Forms.Button addSpareBtn;
        private System.Windows.Forms.Button cancelBtn;

        public AddSpareForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the buttons and label exist only after it.
            InitLocalLanguage();
        }
        private void InitLocalLanguage()
        {
            this.addSpareBtn.Text = LocalLanguage.EstablishString;
            this.cancelBtn.Text = LocalLanguage.CancelString;
            this.selectDiskLabel.Text = LocalLanguage.SelectDiskString;
        }

        /// <summary>
        /// Write-only; the value is copied into each DiskForm created for the panel.
        /// </summary>
        public int UpdateControllerIndex
        {
            set
            {
                this.targetControllerIndex = value;
            }
        }
        /// <summary>
        /// Chooses the group whose member capacity sets the minimum disk size and whose first
        /// member supplies PageSize.
        /// </summary>
        public int UpdateGroupIndex
        {
            set
            {
                this.targetGroupIndex = value;
            }
        }
        /// <summary>
        /// Array.Copy throws if controller.Disk or controller.RAID is shorter than the local
        /// arrays; the classification computed here is replaced by any later UpdateDiskInfoForGUI.
        /// </summary>
        public DllDefine.Controller UpdateControllerInfo
        {
            set
            {
                this.controller = value;
                Array.Copy(controller.Disk, this.diskPorts, this.diskPorts.Length);
                Array.Copy(controller.RAID, this.raidPorts, this.raidPorts.Length);
                commonFunction.ClassifyDiskForGUI(diskPorts, raidPorts, ref diskInfoForGUI);
            }
        }
        /// <summary>
        /// With no available disk, the panel stays empty, so no form can be clicked and Establish
        /// only shows the at-least-one-disk message.
        /// </summary>
        public CommonFunction.DiskInfoForGUI[] UpdateDiskInfoForGUI
        {
            set
            {
                Array.Copy(value, this.diskInfoForGUI, this.diskInfoForGUI.Length);
                this.availableDiskCount = commonFunction.GetAvailableDiskCount(this.diskInfoForGUI);
                if (this.availableDiskCount < 1)
                {
                    return;
                }
                this.ShowAvailableDisk();
            }
        }

        /// <summary>
        /// The guard keeps the width division from dividing by zero.
        /// </summary>
        private void ShowAvailableDisk()
        {
            if (this.availableDiskCount <= 0)
            {
                return;
            }
            // Integer width per disk, so that the forms and the gaps between them fill the panel.
            // For example, with two disks, (654 - 8) / 2 = 323, and the second form starts at
            // 323 + 8 = 331 and ends at 654.
            diskFormWidth = ((availableDiskFrame.Width - IntervalWidth * (availableDiskCount - 1)) / availableDiskCount);
            this.CreateAvailableDiskForm();
        }
        private void cancelBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Clearing the panel first stops repeated calls from stacking forms. x advances only for
        /// shown disks, so forms sit side by side even when slots between them are skipped.
        /// </summary>
        private void CreateAvailableDiskForm()
        {
            int index = 0;
            UInt64 capacity = 0;
            int x = 0;
            this.availableDiskFrame.Controls.Clear();
            for (index = 0; index < DllDefine.Macro.MAX_PORT; index++)
            {
                diskFormArray[index] = new DiskForm();

                capacity = 0;
                // Only Pure, SingleRaid and GlobalSpare slots get a visible form.
                if (diskInfoForGUI[index].diskType == (int)CommonFunction.EnumDiskTypeForGUI.Pure ||
                    diskInfoForGUI[index].diskType == (int)CommonFunction.EnumDiskTypeForGUI.SingleRaid ||
                    diskInfoForGUI[index].diskType == (int)CommonFunction.EnumDiskTypeForGUI.GlobalSpare)
                {
                    capacity = commonFunction.GetDiskTotalCapacityGB(controller.Disk[index]);
                    DiskForm item = new DiskForm();
                    item.targetControllerIndex = this.targetControllerIndex;
                    // The model bytes are decoded as UTF-8, with NUL padding removed and
                    // whitespace trimmed.
                    item.modelName = Encoding.UTF8.GetString(controller.Disk[index].ModelName).Replace("\0", "").Trim();
                    item.Percentage = 0;
                    item.IsSpare = false;
                    item.DiskNumber = index;
                    item.Capacity = capacity;
                    item.usedCapacity = 0;
                    item.unUsedCapacity = capacity;
                    item.Width = this.diskFormWidth;
                    item.ProgressBarWidth = this.diskFormWidth;
                    // A Form can be added to another control's Controls only when TopLevel is
                    // false.
                    item.TopLevel = false;
                    item.StartPosition = FormStartPosition.Manual;
                    item.Location = new System.Drawing.Point(x, 0);
                    x = x + diskFormWidth + IntervalWidth;
                    item.DiskType = (CommonFunction.EnumDiskTypeForGUI)diskInfoForGUI[index].diskType;
                    this.availableDiskFrame.Controls.Add(item);
                    diskFormArray[index] = item;
                    item.Click += new EventHandler(diskFormClick);
                    item.Show();
                }
            }
        }
        /// <summary>
        /// Cancelling the warning prompt leaves the dialog open with the selection intact.
        /// </summary>
        private void addSpareBtn_Click(object sender, EventArgs e)
        {
            if (manualSelectCount < 1)
            {
                MessageBox.Show(LocalLanguage.OneDiskAtLeastString);
                return;
            }
            DialogResult result =  MessageBox.Show(LocalLanguage.CreateRaidRemind, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if (DialogResult.OK == result)
            {
                this.RunAddSpare();
                // Yes, not OK, is the result set here after spareDiskInfo is built.
                this.DialogResult = DialogResult.Yes;
                this.Close();
            }
        }
        /// <summary>
        /// The capacity check runs on every click. For example, if the group's members use 500 GB
        /// and the disk holds 465 GB, a warning mentioning 500GB appears and the disk stays
        /// unselected; otherwise the click flips its selection and highlight.
        /// </summary>
        private void diskFormClick(Object sender, EventArgs e)
        {
            UInt64 targetMemberCapacity = 0;
            UInt64 diskCapacity = 0;

            DiskForm diskform = (DiskForm)sender;

            targetMemberCapacity = commonFunction.GetMemberUsedCapacityGB(controller, this.targetGroupIndex);
            diskCapacity = commonFunction.GetDiskTotalCapacityGB(controller.Disk[diskform.DiskNumber]);
            if (diskCapacity < targetMemberCapacity)
            {
                MessageBox.Show(LocalLanguage.AtLeastCapacityString + targetMemberCapacity.ToString() + "GB", LocalLanguage.InsufficientDiskCapacityString, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                diskform.manualSelect = false;
                diskform.BackColor = System.Drawing.SystemColors.Control;
            }
            else
            {
                if (!diskform.manualSelect)
                {
                    diskform.manualSelect = true;
                    diskform.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
                }
                else
                {
                    diskform.manualSelect = false;
                    diskform.BackColor = System.Drawing.SystemColors.Control;
                }
            }
            this.UpdateManualSelect();


        }
        /// <summary>
        /// Copies the forms' flags into diskInfoForGUI for every slot, so later steps read the
        /// selection from there rather than from the forms.
        /// </summary>
        public void UpdateManualSelect()
        {
            int i = 0;
            int count = 0;
            for (i = 0; i < DllDefine.Macro.MAX_PORT; i++)
            {
                this.diskInfoForGUI[i].selected = false;
                if (this.diskFormArray[i].manualSelect)
                {
                    this.diskInfoForGUI[i].selected = true;
                    count++;
                }
            }
            this.manualSelectCount = count;
            this.UpdateSelect();
        }
        /// <summary>
        /// A selected disk shows the group's member capacity as used. For example, a group using
        /// 500 GB on a 1000 GB disk gives Percentage 50, used 500 and unused 500; unselected disks
        /// show all of their capacity as unused.
        /// </summary>
        private void UpdateSelect()
        {
            UInt64 capacity = 0;
            UInt64 groupCapacity = 0;
            for (int i = 0; i < DllDefine.Macro.MAX_PORT; i++)
            {
                if (diskInfoForGUI[i].selected)
                {
                    groupCapacity = commonFunction.GetMemberUsedCapacityGB(controller, this.targetGroupIndex);
                    capacity = commonFunction.GetDiskTotalCapacityGB(controller.Disk[i]);
                    // Returning here leaves the remaining slots with their previous figures.
                    if (capacity == 0)
                    {
                        Debug.WriteLine("[AddSpareForm][UpdateSelect] capacity = 0");
                        return;
                    }
                    // Percentage is computed in UInt64 and then truncated, so 333 GB of 1000 GB
                    // gives 33.
                    diskFormArray[i].Percentage = (int)(100 * groupCapacity / capacity);
                    diskFormArray[i].usedCapacity = groupCapacity;
                    diskFormArray[i].unUsedCapacity = capacity - groupCapacity;
                }
                else
                {
                    capacity = commonFunction.GetDiskTotalCapacityGB(controller.Disk[i]);
                    diskFormArray[i].Percentage = 0;
                    diskFormArray[i].usedCapacity = 0;
                    diskFormArray[i].unUsedCapacity = capacity;
                }
            }
        }

        /// <summary>
        /// Builds the request from the selection flags in diskInfoForGUI, not from the forms.
        /// </summary>
        private void RunAddSpare()
        {
            int spareIndex = 0;
            int slot = 0;
            int diskCount = this.manualSelectCount;
            if (diskCount < 1)
            {
                Debug.WriteLine("[AddSpareForm][RunAddSpare] select count < 1");
                return;
            }
            // One entry per selected disk. spareIndex fills entries in slot order while slot scans
            // all five slots.
            this.spareDiskInfo = new DllDefine.SPARE_DISK_INFO[diskCount];
            // spareIndex cannot pass diskCount, because manualSelectCount was counted from the
            // same selected flags.
            for (slot = 0; slot < DllDefine.Macro.MAX_PORT; slot++)
            {
                if (this.diskInfoForGUI[slot].selected)
                {
                    this.spareDiskInfo[spareIndex].EZBackupSupport = 0;
                    this.spareDiskInfo[spareIndex].SATAPage = 0;
                    // The port comes from the classification's diskIndex rather than from the slot
                    // number.
                    this.spareDiskInfo[spareIndex].SATAPort = (Byte)this.diskInfoForGUI[slot].diskIndex;
                    this.spareDiskInfo[spareIndex].PageSegBase = 0;
                    // Every spare gets the SATASize of the target group's first member as its
                    // size.
                    this.spareDiskInfo[spareIndex].PageSize = raidPorts[targetGroupIndex].RAIDMember[0].SATASize;
                    spareIndex++;
                }               
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panel width of 654 feeds the disk width calculation; the button and label texts set
        /// here are replaced by InitLocalLanguage.
        /// </summary>
        private void InitializeComponent()
        {
            this.availableDiskFrame = new System.Windows.Forms.Panel();
            this.selectDiskLabel = new System.Windows.Forms.Label();
            this.addSpareBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // availableDiskFrame
            // 
            this.availableDiskFrame.Location = new System.Drawing.Point(25, 56);
            this.availableDiskFrame.Name = "availableDiskFrame";
            this.availableDiskFrame.Size = new System.Drawing.Size(654, 196);
            this.availableDiskFrame.TabIndex = 0;
            // 
            // selectDiskLabel
            // 
            this.selectDiskLabel.AutoSize = true;
            this.selectDiskLabel.Location = new System.Drawing.Point(23, 38);
            this.selectDiskLabel.Name = "selectDiskLabel";
            this.selectDiskLabel.Size = new System.Drawing.Size(56, 12);
            this.selectDiskLabel.TabIndex = 1;
            this.selectDiskLabel.Text = "Select Disk";
            // 
            // addSpareBtn
            // 
            this.addSpareBtn.BackColor = System.Drawing.Color.White;
            this.addSpareBtn.Font = new System.Drawing.Font("新細明體", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.addSpareBtn.Location = new System.Drawing.Point(563, 277);
            this.addSpareBtn.Name = "addSpareBtn";
            this.addSpareBtn.Size = new System.Drawing.Size(111, 34);
            this.addSpareBtn.TabIndex = 2;
            this.addSpareBtn.Text = "Estblish";
            this.addSpareBtn.UseVisualStyleBackColor = false;
            this.addSpareBtn.Click += new System.EventHandler(this.addSpareBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.BackColor = System.Drawing.Color.White;
            this.cancelBtn.Font = new System.Drawing.Font("新細明體", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cancelBtn.Location = new System.Drawing.Point(422, 277);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(111, 34);
            this.cancelBtn.TabIndex = 3;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // AddSpareForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(700, 329);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.addSpareBtn);
            this.Controls.Add(this.selectDiskLabel);
            this.Controls.Add(this.availableDiskFrame);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddSpareForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
