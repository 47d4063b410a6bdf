/*
 * Lets the user build one RAID volume from the disks of a single controller and, once the user
 * confirms, leaves its description in raidVolume[0] and closes with DialogResult OK. The caller
 * supplies the controller data, the controller index and per-port disk info. The disk-info setter
 * decides which RAID levels the chip and the disk count allow and lays out one DiskForm per usable
 * disk. Picking a level in automatic mode selects disks at once, while manual mode waits for disk
 * clicks. Both paths then run CalculateMinCapacity, CalculateRaidCapacity and UpdateSelect, which
 * share minSectorCount, raidSize and usedCapacityGB, before RunCreateRaid checks the choice and
 * fills the volume.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace VeldaNix
{
    public partial class CreateRaidForm : Form
    {
        //variable
        int IntervalWidth = 8;//區隔寬度(每個diskForm間的距離)
        /// <summary>
        /// Set by ShowAvailableDisk so that the shown disk forms and the gaps between them span the
        /// whole frame width.
        /// </summary>
        int diskFormWidth;//硬碟panel寬度
        /// <summary>
        /// Index into controllers used by every capacity lookup. It must be set through
        /// selectedControllerIndex before disk info is assigned, because that setter builds the
        /// disk forms from controllers[targetControllerIndex].
        /// </summary>
        int targetControllerIndex;
        /// <summary>
        /// Counted by GetAvailableDiskCount from the copied disk info. It decides which levels are
        /// enabled, how wide each disk form is, and how many disks automatic mode picks for levels
        /// other than RAID1 and RAID10.
        /// </summary>
        int availableDiskCount;//可用硬碟數量(disk的port != null)
        /// <summary>
        /// This is the target count, not the number actually marked. RunAutoSelect sets it to 2 for
        /// RAID1, 4 for RAID10 and the available count otherwise, and RunCreateRaid writes it as
        /// MemberCount.
        /// </summary>
        int autoSelectCount;         //自動模式選中disk數量
        /// <summary>
        /// Recounted from the disk forms by UpdateManualSelect, and set back to zero whenever the
        /// mode or the level changes.
        /// </summary>
        int manualSelectCount;        //手動模式選中disk數量
        /// <summary>
        /// Shifting this value left by 16 and multiplying by a sector size gives bytes. Example:
        /// 1000 with 512-byte sectors is 1000 × 65536 × 512 bytes, which UpdateSelect's integer
        /// division turns into 31 GB.
        /// </summary>
        ulong minSectorCount = 0x7fffffff;   //最小的sector數，形成RAID的大小不能大於最小的sector數。
        /// <summary>
        /// Sum of (Capacity - 1) over the selected disks, in the same units as minSectorCount; it
        /// becomes raidSize when Large is checked.
        /// </summary>
        ulong largeModeSectorCount;   //large mode 使用的Sector數
        /// <summary>
        /// Same units as minSectorCount. RunCreateRaid writes it as RAIDCapacity, and UpdateSelect
        /// turns it into groupCapacityGB.
        /// </summary>
        ulong raidSize;              //raid的大小
        /// <summary>
        /// The track bar value in GB from the last scroll.
        /// </summary>
        ulong adjustMinSize;
        /// <summary>
        /// GB each member gives to the volume, as last computed by UpdateSelect or set by a scroll.
        /// The Advance button uses it as the track bar's maximum and starting value.
        /// </summary>
        ulong usedCapacityGB;  //最小capacity
        /// <summary>
        /// Only UpdateSelect assigns it, so if that method returns early the label keeps the
        /// previous value.
        /// </summary>
        ulong groupCapacityGB; //Raid container group的大小

        /// <summary>
        /// Set by the first level click. ResetSelectMode and InitSetting leave it unchanged.
        /// Together with a level other than Large, it enables the Advance button.
        /// </summary>
        bool raidModeReady = false;//判斷選取的RAID模式

        /// <summary>
        /// Filled by UpdateControllerInfo; only the entry at targetControllerIndex is read here.
        /// </summary>
        private DllDefine.Controller[] controllers = new DllDefine.Controller[DllDefine.Macro.MAX_CONTROLLER];
        /// <summary>
        /// The selected flag of each entry is the one record of which ports go into the volume.
        /// RunAutoSelect, UpdateManualSelect and ResetSelect write it; the capacity methods and
        /// RunCreateRaid read it.
        /// </summary>
        private CommonFunction.DiskInfoForGUI[] diskInfoForCreateRaid = new CommonFunction.DiskInfoForGUI[DllDefine.Macro.MAX_PORT];//準備給CreateRaid的DiskInfo
        /// <summary>
        /// Indexed by port. After CreateAvailableDiskForm every slot holds a form, and ports that
        /// are not shown keep a placeholder, so the reset loops can touch all MAX_PORT slots.
        /// </summary>
        private DiskForm[] diskFormArray = new DiskForm[DllDefine.Macro.MAX_PORT];//儲存Disk面板的array
        private CommonFunction commonFunction = new CommonFunction();

        /// <summary>
        /// Only element 0 is built, by RunCreateRaid; the caller reads it after the form closes
        /// with DialogResult OK.
        /// </summary>
        public DllDefine.RaidVolume[] raidVolume = new DllDefine.RaidVolume[DllDefine.Macro.MAX_RAID];//RaidVolume类型数组
        /// <summary>
        /// Records the level button that was clicked last.
        /// </summary>
        private RadioButton targetRaidRadioBtn = new RadioButton();
        private RadioButton targetSelectRadioBtn = new RadioButton();

        //constructor
        public CreateRaidForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes into the controls that method
            // creates, replacing the designer's English captions.
            InitLocalLanguage();

            //radioButton click event
            this.manualRadioBtn.Click += new System.EventHandler(this.autoRadioBtn_Click);
            // The designer wires only autoRadioBtn and raid0RadioBtn. With the manual button wired
            // just above and the six level buttons here, both mode buttons reach
            // autoRadioBtn_Click and every level button reaches raidRadioBtn_Click.
            this.raid1RadioBtn.Click += new System.EventHandler(this.raidRadioBtn_Click);
            this.largeRadioBtn.Click += new System.EventHandler(this.raidRadioBtn_Click);
            this.raid3RadioBtn.Click += new System.EventHandler(this.raidRadioBtn_Click);
            this.cloneRadioBtn.Click += new System.EventHandler(this.raidRadioBtn_Click);
            this.raid5RadioBtn.Click += new System.EventHandler(this.raidRadioBtn_Click);
            this.raid10RadioBtn.Click += new System.EventHandler(this.raidRadioBtn_Click);
        }

        /// <summary>
        /// The Large button's caption is not set here; CreateRaidForm_Load sets it from
        /// IniSetting.largeAlias.
        /// </summary>
        private void InitLocalLanguage()
        {
            this.selectModeLabel.Text = View.LocalLanguage.SelectModeString;
            this.raidModeLabel.Text = View.LocalLanguage.RaidModeString;
            this.selectDiskLabel.Text = View.LocalLanguage.SelectDiskString;
            this.autoRadioBtn.Text = View.LocalLanguage.AutomaticString;
            this.manualRadioBtn.Text = View.LocalLanguage.ManualString;
            this.groupCapacityLabel.Text = View.LocalLanguage.GroupCapacityString;
            this.passwordCheckBox.Text = View.LocalLanguage.PasswordSettingString;
            this.cancelBtn.Text = View.LocalLanguage.CancelString;
            this.createBtn.Text = View.LocalLanguage.EstablishString;
            this.advanceBtn.Text = View.LocalLanguage.AdvanceString;
        }

        /// <summary>
        /// Returns the form to automatic mode with no level checked and the Advance controls
        /// hidden. It empties the disk frame without rebuilding it; new disk forms appear the next
        /// time UpdateDiskInfoForCreateRaid is assigned. Disk selections and counters are left as
        /// they are.
        /// </summary>
        public void InitSetting()
        {
            //reset all value
            availableDiskFrame.Controls.Clear();
            // Setting Checked from code raises CheckedChanged, not Click, so autoRadioBtn_Click
            // does not run here.
            this.autoRadioBtn.Checked = true;
            this.manualRadioBtn.Checked = false;
            ResetRaidModeCheck();
            groupCapacityLabel.Text = View.LocalLanguage.GroupCapacityString;
            ResetAdvance();
        }

        /// <summary>
        /// Assign this last: ShowAvailableDisk reads controllers[targetControllerIndex] to build
        /// the disk forms. Array.Copy copies MAX_PORT entries, so the source must hold at least
        /// that many.
        /// </summary>
        public CommonFunction.DiskInfoForGUI[] UpdateDiskInfoForCreateRaid
        {
            set
            {
                Array.Copy(value, diskInfoForCreateRaid, diskInfoForCreateRaid.Length);
                availableDiskCount = commonFunction.GetAvailableDiskCount(diskInfoForCreateRaid);
                // With no usable disk the setter stops here, so the level buttons keep their
                // earlier Enabled state and no disk forms are built.
                if (availableDiskCount < 1)
                {
                    Debug.WriteLine("[CreateRaidForm] Available disk count = 0");
                    return;
                }
                ResetRaidModeEnable();
                ShowAvailableDisk();
            }
        }

        public int selectedControllerIndex
        {
            set
            {
                targetControllerIndex = value;
            }
        }

        /// <summary>
        /// Array.Copy copies MAX_CONTROLLER entries, so the assigned array must hold at least that
        /// many.
        /// </summary>
        public DllDefine.Controller[] UpdateControllerInfo
        {
            set
            {
                Array.Copy(value, controllers, controllers.Length);
            }
        }          

        //function
        void ResetRaidModeCheck()
        {
            // With every level unchecked, IsSelectAnyRaid is false and GetSelectRaidMode returns
            // 0xff until the user picks a level again.
            raid0RadioBtn.Checked = false;
            raid1RadioBtn.Checked = false;
            largeRadioBtn.Checked = false;
            raid3RadioBtn.Checked = false;
            cloneRadioBtn.Checked = false;
            raid5RadioBtn.Checked = false;
            raid10RadioBtn.Checked = false;
        }

        void ResetAdvance()
        {
            // Only a level click or a manual disk toggle enables Advance again, and only for a
            // level other than Large. The track bar's range and value are left as they were.
            advanceBtn.Enabled = false;
            minCapacityTextBox.Visible = false;
            unitGBLabel.Visible = false;
            minCapacityTrackBar.Visible = false;
            minCapacityTextBox.Clear();
        }

        /// <summary>
        /// RAID0 needs at least two available disks on any chip.
        /// </summary>
        public bool DecideRaid0Enable()
        {
            bool bRet = false;
            if (availableDiskCount < 2)
            {
                bRet = false;
            }
            else
            {
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// Fewer than two disks always disables RAID1, and manual mode enables it whenever two are
        /// available. In automatic mode, JM59X and JM39X chips allow it with two or three disks,
        /// JM56X and JM586 chips only with exactly two, and any other chip type leaves it off.
        /// Example: on a JM59X with four disks, RAID1 is off in automatic mode but on in manual
        /// mode.
        /// </summary>
        public bool DecideRaid1Enable()
        {
            bool bRet = false;
            if (availableDiskCount < 2)
            {
                bRet = false;
            }
            else if (manualRadioBtn.Checked)
            {
                return true;
            }
            else
            {
                switch(RaidDllAPI.chipType)
                {
                    case DllDefine.JMChipType.JM59XSeries:
                    case DllDefine.JMChipType.JM39XSeries:
                        if (availableDiskCount >= 4)
                        {
                            bRet = false;
                        }
                        else
                        {
                            bRet = true;
                        }
                    break;
                    case DllDefine.JMChipType.JM56XSeries:
                    case DllDefine.JMChipType.JM586Series:                       
                        if( availableDiskCount == 2)
                        {
                            bRet = true;
                        }
                        else
                        {
                            bRet = false;
                        }
                    break;
                }
            }
            return bRet;
        }

 
        /// <summary>
        /// RAID3 is offered only on JM59XSeries chips with at least three available disks.
        /// </summary>
        bool DecideRaid3Enable()
        {
            bool bRet = false;
            switch(RaidDllAPI.chipType)
            {
                case DllDefine.JMChipType.JM39XSeries:
                case DllDefine.JMChipType.JM56XSeries:
                case DllDefine.JMChipType.JM586Series:
                    break;
                case DllDefine.JMChipType.JM59XSeries:

                    if (availableDiskCount <= 2)
                    {
                        bRet = false;
                    }
                    else
                    {
                        bRet = true;
                    }
                break;

          	}		
            return bRet; 
        }

        /// <summary>
        /// RAID5 is offered on JM39X and JM59X chips with at least three disks. JM56X and every
        /// other chip type fall through to the default and stay off.
        /// </summary>
        bool DecideRaid5Enable()
        {
            bool bRet = false;
            switch(RaidDllAPI.chipType)
            {
				case DllDefine.JMChipType.JM39XSeries:
				case DllDefine.JMChipType.JM59XSeries:
                    if (availableDiskCount <= 2)
                    {
                        bRet = false;
                    }
                    else
                    {
                        bRet = true;
                    }
                    break;
				case DllDefine.JMChipType.JM586Series:
                default:
                    break;

            }
            return bRet;
        }

        /// <summary>
        /// RAID10 is offered on JM39X and JM59X chips with at least four disks, the count that
        /// RunAutoSelect then picks.
        /// </summary>
        bool DecideRaid10Enable()
        {
            bool bRet = false;
            switch(RaidDllAPI.chipType)
            {

				case DllDefine.JMChipType.JM39XSeries:
				case DllDefine.JMChipType.JM59XSeries:  
                    if (availableDiskCount <= 3)
                    {
                        bRet = false;
                    }
                    else
                    {
                        bRet = true;
                    }
                    break;

				case DllDefine.JMChipType.JM56XSeries:
				case DllDefine.JMChipType.JM586Series:
					bRet = false;
					break;
                default:
                    break; 
          }
          return bRet;
        }

        /// <summary>
        /// Large needs only one available disk.
        /// </summary>
        bool DecideLargeEnable()
        {
            bool bRet = false;
            if (availableDiskCount <= 0)
            {
                bRet = false;
            }
            else
            {
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// Clone is offered only on JM59XSeries chips with at least three disks, the same minimum
        /// that CheckManualCount applies.
        /// </summary>
        bool DecideCloneEnable()
        {
            bool bRet = false;
            switch(RaidDllAPI.chipType)
            {
                case DllDefine.JMChipType.JM39XSeries:
                case DllDefine.JMChipType.JM56XSeries:
                case DllDefine.JMChipType.JM586Series:
                    break;
                case DllDefine.JMChipType.JM59XSeries:
                    if (availableDiskCount <= 2)
                    {
                        bRet = false;
                    }
                    else
                    {
                        bRet = true;
                    }
                    break;
            } 
            return bRet;
        }

        /// <summary>
        /// Sets each level button's Enabled flag from its Decide method. The disk-count test at the
        /// end runs after the buttons are set and only logs.
        /// </summary>
        void ResetRaidModeEnable()
        {
            raid0RadioBtn.Enabled = DecideRaid0Enable();
            raid1RadioBtn.Enabled = DecideRaid1Enable();
            largeRadioBtn.Enabled = DecideLargeEnable();
            raid3RadioBtn.Enabled = DecideRaid3Enable();
            cloneRadioBtn.Enabled = DecideCloneEnable();
            raid5RadioBtn.Enabled = DecideRaid5Enable();
            raid10RadioBtn.Enabled = DecideRaid10Enable();
            if (availableDiskCount < 1)
            {
                Debug.WriteLine("[CreateRaidForm][resetRaidModeEnable] Available disk count = 0");
                return;
            }
        }
        
        /**************Show Available Disk*************/
        void ShowAvailableDisk()
        {
            // The zero check also guards the division by availableDiskCount below.
            if (availableDiskCount <= 0)
            {
                Debug.WriteLine(String.Format("[CreateRaidForm][ShowAvailableDisk] Available disk count is 0, check the CreateRaidErrorMsg.log"));
                return;
            }
            // The forms and the gaps between them fill the frame. Example with 2 disks in the
            // 1091-pixel frame: (1091 - 8) / 2 = 541 pixels wide, with forms at x = 0 and x = 549.
            diskFormWidth = (availableDiskFrame.Width - IntervalWidth * (availableDiskCount - 1)) / availableDiskCount;
            CreateAvailableDiskForm();
        }

        void CreateAvailableDiskForm()
        {
            int i = 0;
            ulong totalCapacity = 0;            
            int formPosiX = 0;
            // The forms of the last refresh are released before the frame is emptied.
            for (i = 0; i < DllDefine.Macro.MAX_PORT; i++)
            {
                if (diskFormArray[i] != null)
                {
                    diskFormArray[i].Dispose();
                }
            }
            availableDiskFrame.Controls.Clear();

            // Every slot first gets a new DiskForm. For ports that are not shown, it stays an
            // unshown placeholder that is never added to the frame.
            for (i = 0; i < DllDefine.Macro.MAX_PORT; i++)
            {
                diskFormArray[i] = new DiskForm();
                totalCapacity = 0;
                // Only Pure, SingleRaid and GlobalSpare disks are offered as members; the same
                // three types are used by RunAutoSelect.
                if (diskInfoForCreateRaid[i].diskType == (int)CommonFunction.EnumDiskTypeForGUI.Pure ||
                   diskInfoForCreateRaid[i].diskType == (int)CommonFunction.EnumDiskTypeForGUI.SingleRaid ||
                   diskInfoForCreateRaid[i].diskType == (int)CommonFunction.EnumDiskTypeForGUI.GlobalSpare)
                {
                    totalCapacity = commonFunction.GetDiskTotalCapacityGB(controllers[targetControllerIndex].Disk[i]);
                    DiskForm diskForm = new DiskForm();
                    diskForm.targetControllerIndex = targetControllerIndex;
                    // The model name bytes are decoded as UTF-8, the NUL padding is removed and
                    // the result is trimmed.
                    diskForm.modelName = Encoding.UTF8.GetString(controllers[targetControllerIndex].Disk[i].ModelName).Replace("\0", "").Trim();
                    diskForm.isCreateRaid = true;
                    diskForm.Percentage = 0;
                    diskForm.IsSpare = false;
                    diskForm.DiskNumber = i;
                    diskForm.Capacity = totalCapacity;
                    diskForm.usedCapacity = 0;
                    diskForm.unUsedCapacity = totalCapacity;
                    diskForm.Width = diskFormWidth;
                    diskForm.ProgressBarWidth = diskFormWidth;
                    // TopLevel must be false before a form can be added as a child control of the
                    // frame panel.
                    diskForm.TopLevel = false;
                    diskForm.StartPosition = FormStartPosition.Manual;
                    // Forms are placed left to right in port order. formPosiX moves only for shown
                    // disks, so skipped ports leave no gap.
                    diskForm.Location = new Point(formPosiX, 0);
                    formPosiX += diskFormWidth + IntervalWidth;
                    diskForm.DiskType = (CommonFunction.EnumDiskTypeForGUI)diskInfoForCreateRaid[i].diskType;
                    diskForm.CreateRaidForm = this;
                    availableDiskFrame.Controls.Add(diskForm);
                    diskFormArray[i] = diskForm;
                    diskForm.Click += new EventHandler(this.diskFormClick);
                    diskForm.Show();
                }                
            } 
        }

        /***************Event*************/
        private void diskFormClick(object sender, EventArgs e)
        {
            // Clicks do nothing in automatic mode, where RunAutoSelect chooses the disks. In
            // manual mode a level must be checked first. Each click toggles one disk, and
            // UpdateManualSelect then rebuilds the selection and the capacities from all forms.
            DiskForm diskForm = (DiskForm)sender;
            if (manualRadioBtn.Checked)
            {
                if (!IsSelectAnyRaid)
                {
                    MessageBox.Show(View.LocalLanguage.SelectRaidModeString, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (!diskForm.manualSelect)
                {
                    diskForm.manualSelect = true;
                    diskForm.BackColor = SystemColors.GradientActiveCaption;
                }
                else
                {
                    diskForm.manualSelect = false;
                    diskForm.BackColor = SystemColors.Control;
                }
                UpdateManualSelect();
            }
        }

       private void cancelBtn_Click(object sender, EventArgs e)
        {
            // Unchecking the box raises CheckedChanged, whose handler clears and disables the
            // password text before the form closes. DialogResult is not set to OK here.
            this.passwordCheckBox.Checked = false;
            this.Close();
        }

        private void createBtn_Click(object sender, EventArgs e)
        {
            RunCreateRaid();
        }

        /// <summary>
        /// Shared by both mode buttons. Either switch clears the level, the disk picks, the Advance
        /// controls and the capacity label; only the manual count is zeroed here.
        /// </summary>
        private void autoRadioBtn_Click(object sender, EventArgs e)
        {
            ResetSelectMode();
            manualSelectCount = 0;
        }

        void ResetSelectMode()
        {
            // The enable rules run first so that RAID1's availability follows the newly chosen
            // mode.
            ResetRaidModeEnable();
            ResetRaidModeCheck();
            ResetAvailableDisk();
            ResetAdvance();
            groupCapacityLabel.Text = View.LocalLanguage.GroupCapacityString;
        }

        bool IsSelectAnyRaid
        {
            get
            {
                return  raid0RadioBtn.Checked || raid1RadioBtn.Checked ||
                        largeRadioBtn.Checked || raid3RadioBtn.Checked ||
                        cloneRadioBtn.Checked || raid5RadioBtn.Checked ||
                        raid10RadioBtn.Checked;
            }
        }

        /// <summary>
        /// Relies on every diskFormArray slot being filled, which CreateAvailableDiskForm does.
        /// </summary>
        void ResetAvailableDisk()
        {
            int i = 0;
            for (i = 0; i < DllDefine.Macro.MAX_PORT; i++)
            {
                this.diskFormArray[i].BackColor = SystemColors.Control;
            }
            ResetSelect();
        }

        /// <summary>
        /// In automatic mode the order of the calls matters. ResetSelect clears the old picks, and
        /// RunAutoSelect marks new ones. CalculateMinCapacity reads those marks,
        /// CalculateRaidCapacity needs minSectorCount and autoSelectCount, and UpdateSelect needs
        /// raidSize.
        /// </summary>
        private void raidRadioBtn_Click(object sender, EventArgs e)
        {
            targetRaidRadioBtn = (RadioButton)sender;
            raidModeReady = true;
            // The Advance controls are hidden because the size they showed belongs to the earlier
            // level or selection.
            ResetAdvance();
            if (autoRadioBtn.Checked)
            {
                ResetSelect();
                RunAutoSelect();
                CalculateMinCapacity();
                CalculateRaidCapacity();
                UpdateSelect();
                // The label is written again with groupCapacityGB after UpdateSelect, so it also
                // shows the last computed value when UpdateSelect returned early.
                groupCapacityLabel.Text = View.LocalLanguage.GroupCapacityString + " " + groupCapacityGB.ToString() + "GB";
                // Large is left out because each of its members uses its whole capacity, which
                // leaves nothing to adjust.
                if (! largeRadioBtn.Checked && raidModeReady)
                {
                    advanceBtn.Enabled = true;
                }
                else
                {
                    advanceBtn.Enabled = false;
                }
            }
            else
            {
                // In manual mode a level change drops all disk picks and their count, so the user
                // reselects disks for the new level.
                ResetSelect();
                manualSelectCount = 0;
            }
        }

        /// <summary>
        /// Clears the selection on every port and reads each port's capacity from the controller,
        /// including ports that have no shown form.
        /// </summary>
        void ResetSelect()
        {
            ulong totalCapacity = 0;
            for (int i = 0; i < DllDefine.Macro.MAX_PORT; i++)
            {
                totalCapacity = commonFunction.GetDiskTotalCapacityGB(controllers[targetControllerIndex].Disk[i]);
                diskInfoForCreateRaid[i].selected = false;
                diskFormArray[i].manualSelect = false;
                diskFormArray[i].BackColor = SystemColors.Control;
                diskFormArray[i].Percentage = 0;
                diskFormArray[i].usedCapacity = 0;
                diskFormArray[i].unUsedCapacity = totalCapacity;
            }
        }

        /// <summary>
        /// Picks the first available disks in ascending port order. Example: with ports 0, 2, 3 and
        /// 5 available and RAID1 checked, ports 0 and 2 are marked and the loop stops.
        /// </summary>
        void RunAutoSelect()
        {
            int i = 0;
            int autoSelectCnt = 0;
            if ( raid1RadioBtn.Checked)
            {
                autoSelectCount = 2;
            }else if (raid10RadioBtn.Checked)
            {
                autoSelectCount = 4;
            }
            else
            {
                autoSelectCount = availableDiskCount;
            }

            for (i = 0; i < DllDefine.Macro.MAX_PORT; i++)
            {
                if (diskInfoForCreateRaid[i].diskType == (int)CommonFunction.EnumDiskTypeForGUI.Pure ||
                    diskInfoForCreateRaid[i].diskType == (int)CommonFunction.EnumDiskTypeForGUI.SingleRaid ||
                    diskInfoForCreateRaid[i].diskType == (int)CommonFunction.EnumDiskTypeForGUI.GlobalSpare)
                {
                    diskInfoForCreateRaid[i].selected = true;
                    diskFormArray[i].BackColor = SystemColors.GradientActiveCaption;
                    autoSelectCnt++;
                    if (autoSelectCount == autoSelectCnt)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Both results are rebuilt from scratch on each call and count only selected disks.
        /// Example: selected capacities 1001 and 2001 give minSectorCount 1000 and
        /// largeModeSectorCount 1000 + 2000 = 3000.
        /// </summary>
        void CalculateMinCapacity()
        {
            int i = 0;
            this.minSectorCount = 0x7fffffff;
            this.largeModeSectorCount = 0;
            //找出最小sector
            for (i = 0; i < DllDefine.Macro.MAX_PORT; i++)
            {
                if (diskInfoForCreateRaid[i].selected)
                {
                    if (controllers[targetControllerIndex].Disk[i].Capacity - 1 < minSectorCount)
                    {
                        // The stored value is one unit below the disk's capacity, so every member
                        // gives up one unit, and each disk is compared by that value. The
                        // 0x7fffffff start value only means that the first selected disk always
                        // replaces it.
                        minSectorCount = controllers[targetControllerIndex].Disk[i].Capacity - 1;
                    }
                    largeModeSectorCount = largeModeSectorCount + (controllers[targetControllerIndex].Disk[i].Capacity - 1);
                }
            }
        }

        /// <summary>
        /// The member count is the automatic target or the manual count. With minSectorCount 1000
        /// and three members: RAID0 gives 3000, RAID3 and RAID5 give 1000 × 2 = 2000, and Clone
        /// gives 1000. RAID1 and RAID10 give 1000 below four members and 2000 at four or more. If
        /// no level is checked, raidSize keeps its old value.
        /// </summary>
        void CalculateRaidCapacity()
        {
            int selectCount = 0;
            if (autoRadioBtn.Checked)
            {
                selectCount = autoSelectCount;
            }
            else
            {
                selectCount = manualSelectCount;
            }
            if (raid0RadioBtn.Checked)
            {
                raidSize = minSectorCount * (ulong)selectCount;
            }
            else if (raid1RadioBtn.Checked || raid10RadioBtn.Checked)
            {
                if (selectCount < 4)
                {
                   raidSize = minSectorCount;
                }
                if (selectCount >= 4)
                {
                    raidSize = minSectorCount * 2;
                }
            }
            else if (largeRadioBtn.Checked)
            {
                raidSize = largeModeSectorCount;
            }
            else if (raid3RadioBtn.Checked || raid5RadioBtn.Checked )
            {
                raidSize = minSectorCount * (uint)(selectCount - 1);
            }
            else if (cloneRadioBtn.Checked)
            {
                raidSize = minSectorCount;
            }
            else
            {
                Debug.WriteLine("[CreateRaidForm][CalculateCapacity] Unknow Raid Level");
            }
        }

        /// <summary>
        /// Load runs after the constructor, so the alias from IniSetting replaces the Large
        /// caption, and manual mode is offered only when the settings enable it.
        /// </summary>
        private void CreateRaidForm_Load(object sender, EventArgs e)
        {
            largeRadioBtn.Text = IniSetting.largeAlias;

            manualRadioBtn.Enabled = IniSetting.enManual;
        }
       
                
        /// <summary>
        /// Refreshes each disk form's used and free capacity and then the group capacity. It
        /// returns early if minSectorCount is zero or a selected disk reports zero GB.
        /// </summary>
        private void UpdateSelect()
        {
            ulong totalCapacity = 0;
            if (minSectorCount == 0 )
            {
                Debug.WriteLine("[CreateRaidForm][UpdateSelect] minSectorCount = 0");
                return;
            }
            for (int i = 0; i < DllDefine.Macro.MAX_PORT; i++)
            {
                if (diskInfoForCreateRaid[i].selected )
                {
                    totalCapacity = commonFunction.GetDiskTotalCapacityGB(controllers[targetControllerIndex].Disk[i]);
                    if (totalCapacity == 0)
                    {
                        Debug.WriteLine("[CreateRaidForm][UpdateSelect] capacity = 0");
                        return;
                    }
                    if (largeRadioBtn.Checked)
                    {
                        // In Large mode every selected disk is shown as fully used.
                        diskFormArray[i].Percentage = 100;
                        diskFormArray[i].usedCapacity = totalCapacity;
                        diskFormArray[i].unUsedCapacity = 0;
                    }
                    else
                    {
                        // Uses this disk's own sector size. Example: minSectorCount 1000 with
                        // 512-byte sectors gives 31 GB; on a 62 GB disk that is 31 × 100 / 62 = 50
                        // percent.
                        usedCapacityGB = (minSectorCount << 16) * controllers[targetControllerIndex].Disk[i].SectorSize / 1024 / 1024 / 1024;
                        diskFormArray[i].Percentage = (int)(usedCapacityGB * 100 / totalCapacity);
                        diskFormArray[i].usedCapacity = usedCapacityGB;
                        diskFormArray[i].unUsedCapacity = totalCapacity - usedCapacityGB;
                    }              
                }
                else
                {
                    totalCapacity = commonFunction.GetDiskTotalCapacityGB(controllers[targetControllerIndex].Disk[i]);
                    diskFormArray[i].Percentage = 0;
                    diskFormArray[i].usedCapacity = 0;
                    diskFormArray[i].unUsedCapacity = totalCapacity;
                }
            }
           
            // The group size uses the controller's SectorSize, not a disk's. Example: raidSize
            // 2000 with 512 bytes gives 2000 × 2^25 / 2^30 = 62.5, which truncates to 62 GB.
            groupCapacityGB = (raidSize << 16) * controllers[targetControllerIndex].SectorSize / 1024 / 1024 / 1024;

            groupCapacityLabel.Text = View.LocalLanguage.GroupCapacityString + " " +groupCapacityGB + "GB";
        }

        /// <summary>
        /// Each click toggles the three Advance controls. It also rebuilds the track bar as 1 to
        /// usedCapacityGB with the thumb at the top. Because usedCapacityGB already reflects any
        /// earlier scroll, the range starts from the current member size.
        /// </summary>
        private void advanceBtn_Click(object sender, EventArgs e)
        {
            if (minCapacityTextBox.Visible)
            {
                minCapacityTextBox.Visible = false;
                unitGBLabel.Visible = false;
                minCapacityTrackBar.Visible = false;
            }
            else
            {
                minCapacityTextBox.Visible = true;
                unitGBLabel.Visible = true;
                minCapacityTrackBar.Visible = true;
                minCapacityTextBox.Text = usedCapacityGB.ToString();
            }

            minCapacityTrackBar.Maximum = (int)usedCapacityGB;
            minCapacityTrackBar.Minimum = 1;
            minCapacityTrackBar.SmallChange = 1;
            minCapacityTrackBar.Value = (int)usedCapacityGB;
        }

        /// <summary>
        /// Converts the chosen GB back to minSectorCount units and recomputes. Example: 31 GB with
        /// 512-byte sectors is 31 × 2^30 / 512 = 65,011,712, and shifting right by 16 gives 992. A
        /// round trip from 1000 therefore lands on 992.
        /// </summary>
        private void minCapacityTrackBar_Scroll(object sender, EventArgs e)
        {
            adjustMinSize =  (ulong) minCapacityTrackBar.Value;
            minCapacityTextBox.Text = adjustMinSize.ToString();

            if (adjustMinSize != usedCapacityGB)
            {
                usedCapacityGB = adjustMinSize;
                minSectorCount =  usedCapacityGB * 1024 * 1024 * 1024 / controllers[targetControllerIndex].SectorSize;          
                minSectorCount >>= 16;
                CalculateRaidCapacity();
                UpdateSelect();
            }

        }

        private void RunCreateRaid()
        {
            int i = 0;
            int j = 0;
            int selectedDisk= 0;
            // Returns 0xff when no level is checked, which is caught below.
            byte RAIDMode = GetSelectRaidMode();
            byte[] password = new byte[DllDefine.PASSWORD_LEN];
            if (RAIDMode == 0xff)
            {
                MessageBox.Show(View.LocalLanguage.SelectRaidModeString, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else
            {
                if (autoRadioBtn.Checked)
                {
                    selectedDisk = autoSelectCount;
                    
                }
                else
                {
                    // Only the manual count is checked against the level's rules; in automatic
                    // mode the enable rules and RunAutoSelect set the count.
                    if (!CheckManualCount())
                    {
                        return;
                    }
                    selectedDisk = manualSelectCount;
                }
            }

            if (selectedDisk < 1)
            {
                Debug.WriteLine("[CreateRaidForm][RunCreateRaid] select count < 1");
                return;
            }

            // Array.Clear resets every entry to its default, so no data from an earlier attempt
            // remains before element 0 is rebuilt.
            Array.Clear(raidVolume, 0, raidVolume.Length);
            this.raidVolume[0].MemberPort = new byte[DllDefine.MAX_DISK_IN_RAID];
            this.raidVolume[0].MemberPage = new byte[DllDefine.MAX_DISK_IN_RAID];
            this.raidVolume[0].MemberSize = new uint[DllDefine.MAX_DISK_IN_RAID];
            this.raidVolume[0].MemberSegBase = new uint[DllDefine.MAX_DISK_IN_RAID];
            this.raidVolume[0].Password = new byte[DllDefine.PASSWORD_LEN];
            this.raidVolume[0].RAIDLevel = RAIDMode;
            this.raidVolume[0].MemberCount = (byte)selectedDisk;
            this.raidVolume[0].RAIDCapacity = (uint)raidSize;
            j = 0;
            // Members are listed in ascending port order, with j counting the selected ports
            // written so far.
            for (i = 0; i < DllDefine.Macro.MAX_PORT; i++)
            {
                if (diskInfoForCreateRaid[i].selected)
                {
                    this.raidVolume[0].MemberPort[j] = (byte)i;
                    this.raidVolume[0].MemberPage[j] = 0;
                    this.raidVolume[0].MemberSegBase[j] = 0;
                    if (largeRadioBtn.Checked)
                    {
                        // Large members keep their own size, one unit below their capacity. Every
                        // other level gives each member minSectorCount, which the track bar may
                        // have lowered.
                        this.raidVolume[0].MemberSize[j] = controllers[targetControllerIndex].Disk[i].Capacity - 1;
                    }
                    else
                    {
                        this.raidVolume[0].MemberSize[j] = (uint)minSectorCount;
                    }
                    j++;
                }
            }
            // The password checks run after the volume is filled. Any failure shows a warning and
            // returns with the form still open. Encoding.ASCII turns characters outside ASCII into
            // '?', and the bytes are copied into the zero-filled Password array.
            if (passwordCheckBox.Checked)
            {
                if (passwordTextBox.TextLength > DllDefine.PASSWORD_LEN)
                {
                    MessageBox.Show(View.LocalLanguage.PasswordExceed8CharString, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (passwordTextBox.TextLength <= 0)
                {
                    MessageBox.Show(View.LocalLanguage.PasswordLessThan1CharString, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (passwordTextBox.Text.Contains(" "))
                {
                    MessageBox.Show(View.LocalLanguage.PasswordContainSpaceString, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                password = Encoding.ASCII.GetBytes(passwordTextBox.Text);
                Array.Copy(password, this.raidVolume[0].Password, password.Length);
            }

            // DialogResult is set only when the user confirms. Choosing Cancel leaves the form
            // open with raidVolume already filled.
            if (System.Windows.Forms.DialogResult.OK == MessageBox.Show(View.LocalLanguage.CreateRaidRemind, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
            {
                this.passwordCheckBox.Checked = false;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// These codes are written into RAIDLevel; Large mode is the JBOD level. 0xff means no
        /// level is checked.
        /// </summary>
        byte GetSelectRaidMode()
        {
            if (raid0RadioBtn.Checked)
            {
                return (byte)DllDefine.EnumRaidPortLevel.RaidLevelR0;
            }
            if (raid1RadioBtn.Checked)
            {
                return (byte)DllDefine.EnumRaidPortLevel.RaidLevelR1;
            }
            if (largeRadioBtn.Checked)
            {
                return (byte)DllDefine.EnumRaidPortLevel.RaidLevelJBOD;
            }
            if (raid3RadioBtn.Checked)
            {
                return (byte)DllDefine.EnumRaidPortLevel.RaidLevelR3;
            }
            if (cloneRadioBtn.Checked)
            {
                return (byte)DllDefine.EnumRaidPortLevel.RaidLevelClone;
            }
            if (raid5RadioBtn.Checked)
            {
                return (byte)DllDefine.EnumRaidPortLevel.RaidLevelR5;
            }
            if (raid10RadioBtn.Checked)
            {
                return (byte)DllDefine.EnumRaidPortLevel.RaidLevelR10;
            }
            return 0xff;
        }
        /// <summary>
        /// Rebuilds every selected flag from the manualSelect state of all disk forms, then runs
        /// the same capacity chain as automatic mode with manualSelectCount as the member count.
        /// </summary>
        public void UpdateManualSelect()
        {
            int i = 0;
            int manualCount = 0;

            for (i = 0; i < DllDefine.Macro.MAX_PORT; i++)
            {
                diskInfoForCreateRaid[i].selected = false;

                if (diskFormArray[i].manualSelect)
                {

                    diskInfoForCreateRaid[i].selected = true;
                    manualCount++;
                }
            }


            this.manualSelectCount = manualCount;
            CalculateMinCapacity();

            CalculateRaidCapacity();
            UpdateSelect();

            // With no disk picked, the label shows only its caption and no size.
            if (manualSelectCount == 0)
            {
                groupCapacityLabel.Text = View.LocalLanguage.GroupCapacityString;
            }
            else
            {
                groupCapacityLabel.Text = View.LocalLanguage.GroupCapacityString + " " + groupCapacityGB.ToString() + "GB";
            }

            // This uses the same rule as the automatic path: Advance is enabled for any level
            // except Large once a level has been clicked.
            if (!largeRadioBtn.Checked && raidModeReady)
            {
                advanceBtn.Enabled = true;
            }
            else
            {
                advanceBtn.Enabled = false;
            }
        }

        /// <summary>
        /// Checks the manual count for the checked level. RAID0 needs at least two disks, RAID1
        /// exactly two, Large at least one, RAID3, Clone and RAID5 at least three, and RAID10
        /// exactly four. A failing count shows a message and returns false.
        /// </summary>
        private bool CheckManualCount()
        {
            if (raid0RadioBtn.Checked)
            {
                if (manualSelectCount < 2)
                {
                    MessageBox.Show(View.LocalLanguage.TwoDiskAtLeastString);
                    return false;
                }
            }
            else if( raid1RadioBtn.Checked)
            {
                if(manualSelectCount != 2)
                {
                    MessageBox.Show(View.LocalLanguage.TwoDiskOnlyString);
                    return false;
                }
            }
            else if( largeRadioBtn.Checked)
            {
                if (manualSelectCount  < 1)
                {
                    MessageBox.Show(View.LocalLanguage.OneDiskAtLeastString);
                    return false;
                }
            }
            else if( raid3RadioBtn.Checked || cloneRadioBtn.Checked || raid5RadioBtn.Checked)
            {
                if( manualSelectCount <  3)
                {
                    MessageBox.Show(View.LocalLanguage.ThreeDiskAtLeastString);
                    return false;
                }
            }
            else if(raid10RadioBtn.Checked)
            {
                if(manualSelectCount != 4)
                {
                    MessageBox.Show(View.LocalLanguage.FourDiskOnlyString);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Unchecking clears the text as well as disabling the box, so RunCreateRaid never reads an
        /// old password.
        /// </summary>
        private void passwordCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (passwordCheckBox.Checked)
            {
                passwordTextBox.Enabled = true;
            }
            else
            {
                passwordTextBox.Clear();
                passwordTextBox.Enabled = false;
            }
        }
    }
}
