/*
 * Shows one RAID group's manage view. The caller sets the controller and group indexes and the
 * controller records, then the disk info, whose setter copies it and draws the view. Drawing
 * titles the window with the group's name and level, and fills an embedded GroupForm in manager
 * mode through DiskFormFrame.ShowGroup. It also lays out tiles for the ports classified as members
 * of this group. After an OK on the warning, the delete button copies the group's record into
 * raidVolume[0] and closes the dialog with Yes.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using VeldaNix.View;

namespace VeldaNix
{
    /// <summary>
    /// GroupForm's manage dialog: the RAID group with its member disks and a delete button. It
    /// answers Yes with raidVolume[0] naming the RAID to delete.
    /// </summary>
    public class ManagerRaidForm : Form
    {
        /// <summary>
        /// Holds one volume; in this class it is written only by deleteRaidBtn_Click.
        /// </summary>
        public DllDefine.RaidVolume[] raidVolume = new DllDefine.RaidVolume[1];

        private InitForm initForm;
        private int targetControllerIndex;
        private int targetGroupIndex;
        private DllDefine.Controller[] controllers = new DllDefine.Controller[DllDefine.Macro.MAX_CONTROLLER];
        private CommonFunction.DiskInfoForGUI[] diskInfoForGUI = new CommonFunction.DiskInfoForGUI[DllDefine.Macro.MAX_PORT];
        private StringMapping getStringFunctions = new StringMapping();
        /// <summary>
        /// Made when the dialog is first filled, not in the constructor: GroupForm's constructor
        /// makes a ManagerRaidForm.
        /// </summary>
        private GroupForm groupForm;
        private DiskForm[] diskFormArray = new DiskForm[DllDefine.Macro.MAX_PORT];

        private Panel memberDiskFrame;
        private Button deleteRaidBtn;
        private Button cancelBtn;

        public ManagerRaidForm(InitForm initForm)
        {
            this.initForm = initForm;
            InitializeComponent();
            this.deleteRaidBtn.Text = LocalLanguage.DeleteRaidString;
            this.cancelBtn.Text = LocalLanguage.CancelString;
        }

        public int UpdateControllerIndex
        {
            set
            {
                targetControllerIndex = value;
            }
        }

        public int UpdateGroupIndex
        {
            set
            {
                targetGroupIndex = value;
            }
        }

        public DllDefine.Controller[] UpdateAllControllersInfo
        {
            set
            {
                // Copies MAX_CONTROLLER entries, and the dialog then works only on this copy.
                Array.Copy(value, controllers, controllers.Length);
            }
        }

        /// <summary>
        /// Set last, after the indexes and the controllers: it fills the dialog.
        /// </summary>
        public CommonFunction.DiskInfoForGUI[] UpdateDiskInfoForGUI
        {
            set
            {
                Array.Copy(value, diskInfoForGUI, diskInfoForGUI.Length);
                ShowRaid();
            }
        }

        private void ShowRaid()
        {
            DllDefine.Controller controller = controllers[targetControllerIndex];
            DllDefine.RaidPort raidPort = controller.RAID[targetGroupIndex];
            // The null padding is removed from the fixed-size name before trimming, so the title
            // shows only the name itself.
            this.Text = Encoding.UTF8.GetString(raidPort.ModelName).Replace("\0", "").Trim() + ": " + getStringFunctions.GetRaidPortLevelString(raidPort);

            if (groupForm == null)
            {
                groupForm = new GroupForm(initForm);
                groupForm.TopLevel = false;
                groupForm.Location = new Point(12, 12);
                this.Controls.Add(groupForm);
            }
            DiskFormFrame.ShowGroup(groupForm, controllers, targetControllerIndex, targetGroupIndex, diskInfoForGUI, true);

            // A port's tile is shown only when its classified type is Raid and its group index
            // matches this group.
            DiskForm.ShowDisks(memberDiskFrame, diskFormArray, controller, diskInfoForGUI,
                port => diskInfoForGUI[port].diskType == (byte)CommonFunction.EnumDiskTypeForGUI.Raid && diskInfoForGUI[port].groupIndex == targetGroupIndex);
        }

        private void deleteRaidBtn_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK != MessageBox.Show(LocalLanguage.DeleteRaidRemind, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
                return;

            DllDefine.RaidPort raidPort = controllers[targetControllerIndex].RAID[targetGroupIndex];
            raidVolume[0].RAIDLevel = raidPort.RAIDLevel;
            raidVolume[0].RAIDCapacity = raidPort.Capacity;
            raidVolume[0].RAIDCapacityOffset = raidPort.CapacityOffset;
            raidVolume[0].RAIDName = new byte[32];
            // RAIDName is 32 bytes and takes the first 32 bytes of ModelName, so ModelName must
            // hold at least that many.
            Array.Copy(raidPort.ModelName, raidVolume[0].RAIDName, raidVolume[0].RAIDName.Length);
            raidVolume[0].MemberCount = raidPort.RAIDMemberCount;
            // Each member array holds MAX_DISK_IN_RAID entries; only the first RAIDMemberCount are
            // filled below, the rest stay zero, and MemberFlag is left all zero.
            raidVolume[0].MemberFlag = new byte[DllDefine.MAX_DISK_IN_RAID];
            raidVolume[0].MemberPort = new byte[DllDefine.MAX_DISK_IN_RAID];
            raidVolume[0].MemberSize = new uint[DllDefine.MAX_DISK_IN_RAID];
            raidVolume[0].MemberPage = new byte[DllDefine.MAX_DISK_IN_RAID];
            raidVolume[0].MemberSegBase = new uint[DllDefine.MAX_DISK_IN_RAID];
            for (int member = 0; member < raidPort.RAIDMemberCount; member++)
            {
                raidVolume[0].MemberPort[member] = raidPort.RAIDMember[member].Port;
                raidVolume[0].MemberSize[member] = raidPort.RAIDMember[member].SATASize;
                raidVolume[0].MemberPage[member] = raidPort.RAIDMember[member].SATAPage;
                raidVolume[0].MemberSegBase[member] = raidPort.RAIDMember[member].SATABase;
            }
            // Clone gives raidVolume its own password array, separate from the controller
            // record's.
            raidVolume[0].Password = (byte[])raidPort.Password.Clone();
            // Setting DialogResult closes the modal dialog with Yes, whereas Cancel on the warning
            // leaves it open.
            this.DialogResult = DialogResult.Yes;
        }

        private void InitializeComponent()
        {
            this.memberDiskFrame = new Panel();
            this.deleteRaidBtn = new Button();
            this.cancelBtn = new Button();
            this.SuspendLayout();
            // 
            // memberDiskFrame
            // 
            this.memberDiskFrame.Location = new Point(12, 112);
            this.memberDiskFrame.Name = "memberDiskFrame";
            this.memberDiskFrame.Size = new Size(1040, 160);
            // 
            // deleteRaidBtn
            // 
            this.deleteRaidBtn.BackColor = Color.White;
            this.deleteRaidBtn.Location = new Point(941, 284);
            this.deleteRaidBtn.Name = "deleteRaidBtn";
            this.deleteRaidBtn.Size = new Size(111, 34);
            this.deleteRaidBtn.UseVisualStyleBackColor = false;
            this.deleteRaidBtn.Click += new EventHandler(this.deleteRaidBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.BackColor = Color.White;
            this.cancelBtn.DialogResult = DialogResult.Cancel;
            this.cancelBtn.Location = new Point(815, 284);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new Size(111, 34);
            this.cancelBtn.UseVisualStyleBackColor = false;
            // 
            // ManagerRaidForm
            // 
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(1064, 330);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.deleteRaidBtn);
            this.Controls.Add(this.memberDiskFrame);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManagerRaidForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
