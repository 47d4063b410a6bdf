/*
 * Draws one disk as a borderless tile whose property setters write straight into its labels and
 * bar panels, so each value shows as soon as it is set. ShowDisks is the entry point for both the
 * controller page and the manage dialog. It makes tiles lazily in an array the caller owns,
 * indexed by port, and hides the ones the predicate rejects. It lays the rest out left to right,
 * and ShowDisk fills each one from the controller record and that port's classified disk info. A
 * click on any child control is forwarded as the tile's own Click.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using VeldaNix.View;

namespace VeldaNix
{
    /// <summary>
    /// One disk's tile, shown inside a panel (TopLevel false): its number, model, capacity, a usage
    /// bar and the used and unused sizes. A click anywhere on it raises its own Click.
    /// </summary>
    public class DiskForm : Form
    {
        /// <summary>
        /// TileWidth is both the tile's width and its bar's width; ShowDisks steps each shown tile
        /// by TileWidth plus IntervalWidth, so the third shown tile starts at x = 2 * 208 = 416.
        /// </summary>
        private const int TileWidth = 200;
        private const int IntervalWidth = 8;

        public int targetControllerIndex;
        public bool isCreateRaid;
        public CreateRaidForm CreateRaidForm;
        /// <summary>
        /// Whether the dialogs that show this tile have it picked.
        /// </summary>
        public bool manualSelect;

        private int diskNumber;
        private int percentage;
        private int progressBarWidth;
        private bool isSpare;
        private CommonFunction.EnumDiskTypeForGUI diskType;

        private Label diskNumberLabel;
        private Label modelNameLabel;
        private Label capacityLabel;
        private Panel usageBarPanel;
        private Panel usedBarPanel;
        private Label usedLabel;
        private Label unUsedLabel;
        private Label spareLabel;

        public DiskForm()
        {
            InitializeComponent();
            // Child controls take their own clicks, so without this forwarding a click on a label
            // or a bar would never reach handlers attached to the tile.
            foreach (Control control in new Control[] { diskNumberLabel, modelNameLabel, capacityLabel, usageBarPanel,
                                                        usedBarPanel, usedLabel, unUsedLabel, spareLabel })
            {
                control.Click += (sender, e) => this.OnClick(e);
            }
        }

        public string modelName
        {
            set
            {
                modelNameLabel.Text = value;
            }
        }

        public int DiskNumber
        {
            get
            {
                return diskNumber;
            }
            set
            {
                diskNumber = value;
                // diskNumber stays as given, and the label adds one, so index 0 reads as disk 1.
                diskNumberLabel.Text = LocalLanguage.DiskString + " " + Convert.ToString(value + 1);
            }
        }

        public ulong Capacity
        {
            set
            {
                capacityLabel.Text = Convert.ToString(value) + " GB";
            }
        }

        public ulong usedCapacity
        {
            set
            {
                usedLabel.Text = LocalLanguage.UsedString + ": " + Convert.ToString(value) + " GB";
            }
        }

        public ulong unUsedCapacity
        {
            set
            {
                unUsedLabel.Text = LocalLanguage.UnUsedString + ": " + Convert.ToString(value) + " GB";
            }
        }

        /// <summary>
        /// Percentage and ProgressBarWidth each redraw the bar using the other's last value, so
        /// either may be set first.
        /// </summary>
        public int Percentage
        {
            set
            {
                percentage = value;
                ShowUsageBar();
            }
        }

        public int ProgressBarWidth
        {
            set
            {
                progressBarWidth = value;
                ShowUsageBar();
            }
        }

        /// <summary>
        /// IsSpare and DiskType both redraw the spare label, since its text depends on both values.
        /// </summary>
        public bool IsSpare
        {
            set
            {
                isSpare = value;
                ShowSpare();
            }
        }

        public CommonFunction.EnumDiskTypeForGUI DiskType
        {
            set
            {
                diskType = value;
                ShowSpare();
            }
        }

        /// <summary>
        /// Lays out in parent, left to right, the tiles of the ports that shown picks, with the
        /// part of each disk that its RAID uses. The tiles are made on first use and kept in tiles.
        /// </summary>
        internal static void ShowDisks(Control parent, DiskForm[] tiles, DllDefine.Controller controller,
                                       CommonFunction.DiskInfoForGUI[] diskInfoForGUI, Predicate<int> shown)
        {
            int x = 0;
            // Every slot is visited, so a port that stops being shown is hidden rather than left
            // with old content; x advances only for shown tiles, so hidden ones leave no gap.
            for (int port = 0; port < tiles.Length; port++)
            {
                if (tiles[port] == null)
                {
                    // A tile is made once per slot, added to parent as an embedded form, and
                    // reused by every later call.
                    tiles[port] = new DiskForm();
                    tiles[port].TopLevel = false;
                    parent.Controls.Add(tiles[port]);
                }
                if (!shown(port))
                {
                    tiles[port].Hide();
                    continue;
                }
                // diskInfoForGUI is read with the same port index as tiles, so it must be at least
                // as long as tiles.
                tiles[port].ShowDisk(controller, diskInfoForGUI[port]);
                tiles[port].Location = new Point(x, 0);
                tiles[port].Show();
                x += TileWidth + IntervalWidth;
            }
        }

        private void ShowDisk(DllDefine.Controller controller, CommonFunction.DiskInfoForGUI diskInfo)
        {
            CommonFunction commonFunction = new CommonFunction();
            ulong capacity = commonFunction.GetDiskTotalCapacityGB(controller.Disk[diskInfo.diskIndex]);
            ulong used = 0;
            // Only a disk classified as a RAID member has a used part; any other type shows used 0
            // and its whole capacity as unused.
            if (diskInfo.diskType == (byte)CommonFunction.EnumDiskTypeForGUI.Raid)
                used = commonFunction.GetDiskUsedCapacityGB(controller, controller.RAID[diskInfo.groupIndex], diskInfo.diskIndex);

            this.modelName = Encoding.UTF8.GetString(controller.Disk[diskInfo.diskIndex].ModelName).Replace("\0", "").Trim();
            this.DiskNumber = diskInfo.diskIndex;
            this.Capacity = capacity;
            this.usedCapacity = used;
            this.unUsedCapacity = capacity - used;
            this.Width = TileWidth;
            this.ProgressBarWidth = TileWidth;
            // The percentage is rounded down, and zero capacity gives 0 instead of dividing by
            // zero; for example, 250 GB used of 1000 GB gives 25.
            this.Percentage = capacity == 0 ? 0 : (int)(used * 100 / capacity);
            this.DiskType = (CommonFunction.EnumDiskTypeForGUI)diskInfo.diskType;
            // This reads the diskType field that the line above just set, so these two lines must
            // stay in this order.
            this.IsSpare = diskType == CommonFunction.EnumDiskTypeForGUI.LocalSpare || diskType == CommonFunction.EnumDiskTypeForGUI.GlobalSpare;
        }

        /// <summary>
        /// Mono's ShowDialog disables every open form but the dialog, the tiles shown inside the
        /// dialog included; a tile whose parent is enabled takes its clicks back.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Only an embedded tile is re-enabled, and only while its parent is enabled, so a tile
            // inside a disabled form stays disabled.
            if (!Enabled && !TopLevel && Parent != null && Parent.Enabled)
                Enabled = true;
        }

        private void ShowUsageBar()
        {
            usageBarPanel.Width = progressBarWidth;
            // For example, a 200-pixel bar at 25 percent fills 50 pixels; the used panel is docked
            // left, so it grows from the left edge.
            usedBarPanel.Width = progressBarWidth * percentage / 100;
        }

        private void ShowSpare()
        {
            // A disk that is not a spare shows no text whatever its type, and any spare type other
            // than LocalSpare reads as global.
            if (!isSpare)
                spareLabel.Text = string.Empty;
            else if (diskType == CommonFunction.EnumDiskTypeForGUI.LocalSpare)
                spareLabel.Text = LocalLanguage.LocalSpareString;
            else
                spareLabel.Text = LocalLanguage.GlobalSpareString;
        }

        /// <summary>
        /// Makes an auto-sized label at the tile's left margin at height y and adds it to the tile.
        /// </summary>
        private Label NewLabel(string name, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(4, y);
            label.Name = name;
            this.Controls.Add(label);
            return label;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.diskNumberLabel = NewLabel("diskNumberLabel", 6);
            this.modelNameLabel = NewLabel("modelNameLabel", 26);
            this.capacityLabel = NewLabel("capacityLabel", 46);
            this.usedLabel = NewLabel("usedLabel", 92);
            this.unUsedLabel = NewLabel("unUsedLabel", 112);
            this.spareLabel = NewLabel("spareLabel", 132);
            // 
            // usageBarPanel: the whole bar, with usedBarPanel filling the used part from the left
            // 
            this.usedBarPanel = new Panel();
            this.usedBarPanel.BackColor = Color.SteelBlue;
            this.usedBarPanel.Dock = DockStyle.Left;
            this.usedBarPanel.Name = "usedBarPanel";
            this.usedBarPanel.Width = 0;
            this.usageBarPanel = new Panel();
            this.usageBarPanel.BackColor = Color.LightGray;
            this.usageBarPanel.Controls.Add(this.usedBarPanel);
            this.usageBarPanel.Location = new Point(0, 68);
            this.usageBarPanel.Name = "usageBarPanel";
            this.usageBarPanel.Size = new Size(0, 16);
            this.Controls.Add(this.usageBarPanel);
            // 
            // DiskForm
            // 
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(200, 156);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "DiskForm";
            this.Text = "DiskForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
