namespace VeldaNix
{
    partial class CreateRaidForm
    {
        /// <summary>
        /// 必要的設計工具變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.selectModeLabel = new System.Windows.Forms.Label();
            this.raidModeLabel = new System.Windows.Forms.Label();
            this.manualRadioBtn = new System.Windows.Forms.RadioButton();
            this.autoRadioBtn = new System.Windows.Forms.RadioButton();
            this.raid0RadioBtn = new System.Windows.Forms.RadioButton();
            this.raid1RadioBtn = new System.Windows.Forms.RadioButton();
            this.largeRadioBtn = new System.Windows.Forms.RadioButton();
            this.raid3RadioBtn = new System.Windows.Forms.RadioButton();
            this.cloneRadioBtn = new System.Windows.Forms.RadioButton();
            this.raid5RadioBtn = new System.Windows.Forms.RadioButton();
            this.raid10RadioBtn = new System.Windows.Forms.RadioButton();
            this.selectDiskLabel = new System.Windows.Forms.Label();
            this.groupCapacityLabel = new System.Windows.Forms.Label();
            this.advanceBtn = new System.Windows.Forms.Button();
            this.passwordCheckBox = new System.Windows.Forms.CheckBox();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.minCapacityTrackBar = new System.Windows.Forms.TrackBar();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.createBtn = new System.Windows.Forms.Button();
            this.availableDiskFrame = new System.Windows.Forms.Panel();
            this.selectModePanel = new System.Windows.Forms.Panel();
            this.RaidModePanel = new System.Windows.Forms.Panel();
            this.minCapacityTextBox = new System.Windows.Forms.TextBox();
            this.unitGBLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.minCapacityTrackBar)).BeginInit();
            this.selectModePanel.SuspendLayout();
            this.RaidModePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // selectModeLabel
            // 
            this.selectModeLabel.AutoSize = true;
            this.selectModeLabel.Location = new System.Drawing.Point(21, 21);
            this.selectModeLabel.Name = "selectModeLabel";
            this.selectModeLabel.Size = new System.Drawing.Size(67, 13);
            this.selectModeLabel.TabIndex = 0;
            this.selectModeLabel.Text = "Select Mode";
            // 
            // raidModeLabel
            // 
            this.raidModeLabel.AutoSize = true;
            this.raidModeLabel.Location = new System.Drawing.Point(21, 99);
            this.raidModeLabel.Name = "raidModeLabel";
            this.raidModeLabel.Size = new System.Drawing.Size(59, 13);
            this.raidModeLabel.TabIndex = 1;
            this.raidModeLabel.Text = "Raid Mode";
            // 
            // manualRadioBtn
            // 
            this.manualRadioBtn.AutoSize = true;
            this.manualRadioBtn.Location = new System.Drawing.Point(3, 3);
            this.manualRadioBtn.Name = "manualRadioBtn";
            this.manualRadioBtn.Size = new System.Drawing.Size(60, 17);
            this.manualRadioBtn.TabIndex = 2;
            this.manualRadioBtn.TabStop = true;
            this.manualRadioBtn.Text = "Manual";
            this.manualRadioBtn.UseVisualStyleBackColor = true;
            // 
            // autoRadioBtn
            // 
            this.autoRadioBtn.AutoSize = true;
            this.autoRadioBtn.Location = new System.Drawing.Point(108, 3);
            this.autoRadioBtn.Name = "autoRadioBtn";
            this.autoRadioBtn.Size = new System.Drawing.Size(72, 17);
            this.autoRadioBtn.TabIndex = 3;
            this.autoRadioBtn.Text = "Automatic";
            this.autoRadioBtn.UseVisualStyleBackColor = true;
            this.autoRadioBtn.Click += new System.EventHandler(this.autoRadioBtn_Click);
            // 
            // raid0RadioBtn
            // 
            this.raid0RadioBtn.AutoSize = true;
            this.raid0RadioBtn.Location = new System.Drawing.Point(3, 4);
            this.raid0RadioBtn.Name = "raid0RadioBtn";
            this.raid0RadioBtn.Size = new System.Drawing.Size(57, 17);
            this.raid0RadioBtn.TabIndex = 4;
            this.raid0RadioBtn.TabStop = true;
            this.raid0RadioBtn.Text = "RAID0";
            this.raid0RadioBtn.UseVisualStyleBackColor = true;
            this.raid0RadioBtn.Click += new System.EventHandler(this.raidRadioBtn_Click);
            // 
            // raid1RadioBtn
            // 
            this.raid1RadioBtn.AutoSize = true;
            this.raid1RadioBtn.Location = new System.Drawing.Point(108, 3);
            this.raid1RadioBtn.Name = "raid1RadioBtn";
            this.raid1RadioBtn.Size = new System.Drawing.Size(57, 17);
            this.raid1RadioBtn.TabIndex = 5;
            this.raid1RadioBtn.TabStop = true;
            this.raid1RadioBtn.Text = "RAID1";
            this.raid1RadioBtn.UseVisualStyleBackColor = true;
            // 
            // largeRadioBtn
            // 
            this.largeRadioBtn.AutoSize = true;
            this.largeRadioBtn.Location = new System.Drawing.Point(217, 3);
            this.largeRadioBtn.Name = "largeRadioBtn";
            this.largeRadioBtn.Size = new System.Drawing.Size(61, 17);
            this.largeRadioBtn.TabIndex = 6;
            this.largeRadioBtn.TabStop = true;
            this.largeRadioBtn.Text = "LARGE";
            this.largeRadioBtn.UseVisualStyleBackColor = true;
            // 
            // raid3RadioBtn
            // 
            this.raid3RadioBtn.AutoSize = true;
            this.raid3RadioBtn.Location = new System.Drawing.Point(330, 3);
            this.raid3RadioBtn.Name = "raid3RadioBtn";
            this.raid3RadioBtn.Size = new System.Drawing.Size(57, 17);
            this.raid3RadioBtn.TabIndex = 7;
            this.raid3RadioBtn.TabStop = true;
            this.raid3RadioBtn.Text = "RAID3";
            this.raid3RadioBtn.UseVisualStyleBackColor = true;
            // 
            // cloneRadioBtn
            // 
            this.cloneRadioBtn.AutoSize = true;
            this.cloneRadioBtn.Location = new System.Drawing.Point(436, 3);
            this.cloneRadioBtn.Name = "cloneRadioBtn";
            this.cloneRadioBtn.Size = new System.Drawing.Size(61, 17);
            this.cloneRadioBtn.TabIndex = 8;
            this.cloneRadioBtn.TabStop = true;
            this.cloneRadioBtn.Text = "CLONE";
            this.cloneRadioBtn.UseVisualStyleBackColor = true;
            // 
            // raid5RadioBtn
            // 
            this.raid5RadioBtn.AutoSize = true;
            this.raid5RadioBtn.Location = new System.Drawing.Point(544, 3);
            this.raid5RadioBtn.Name = "raid5RadioBtn";
            this.raid5RadioBtn.Size = new System.Drawing.Size(57, 17);
            this.raid5RadioBtn.TabIndex = 9;
            this.raid5RadioBtn.TabStop = true;
            this.raid5RadioBtn.Text = "RAID5";
            this.raid5RadioBtn.UseVisualStyleBackColor = true;
            // 
            // raid10RadioBtn
            // 
            this.raid10RadioBtn.AutoSize = true;
            this.raid10RadioBtn.Location = new System.Drawing.Point(650, 3);
            this.raid10RadioBtn.Name = "raid10RadioBtn";
            this.raid10RadioBtn.Size = new System.Drawing.Size(63, 17);
            this.raid10RadioBtn.TabIndex = 10;
            this.raid10RadioBtn.TabStop = true;
            this.raid10RadioBtn.Text = "RAID10";
            this.raid10RadioBtn.UseVisualStyleBackColor = true;
            // 
            // selectDiskLabel
            // 
            this.selectDiskLabel.AutoSize = true;
            this.selectDiskLabel.Location = new System.Drawing.Point(21, 178);
            this.selectDiskLabel.Name = "selectDiskLabel";
            this.selectDiskLabel.Size = new System.Drawing.Size(61, 13);
            this.selectDiskLabel.TabIndex = 11;
            this.selectDiskLabel.Text = "Select Disk";
            // 
            // groupCapacityLabel
            // 
            this.groupCapacityLabel.AutoSize = true;
            this.groupCapacityLabel.Font = new System.Drawing.Font("PMingLiU", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.groupCapacityLabel.Location = new System.Drawing.Point(19, 411);
            this.groupCapacityLabel.Name = "groupCapacityLabel";
            this.groupCapacityLabel.Size = new System.Drawing.Size(129, 19);
            this.groupCapacityLabel.TabIndex = 13;
            this.groupCapacityLabel.Text = "Group Capacity ";
            // 
            // advanceBtn
            // 
            this.advanceBtn.BackColor = System.Drawing.Color.White;
            this.advanceBtn.Enabled = false;
            this.advanceBtn.Location = new System.Drawing.Point(20, 449);
            this.advanceBtn.Name = "advanceBtn";
            this.advanceBtn.Size = new System.Drawing.Size(75, 25);
            this.advanceBtn.TabIndex = 14;
            this.advanceBtn.Text = "Advance";
            this.advanceBtn.UseVisualStyleBackColor = false;
            this.advanceBtn.Click += new System.EventHandler(this.advanceBtn_Click);
            // 
            // passwordCheckBox
            // 
            this.passwordCheckBox.AutoSize = true;
            this.passwordCheckBox.Location = new System.Drawing.Point(23, 502);
            this.passwordCheckBox.Name = "passwordCheckBox";
            this.passwordCheckBox.Size = new System.Drawing.Size(72, 17);
            this.passwordCheckBox.TabIndex = 15;
            this.passwordCheckBox.Text = "Password";
            this.passwordCheckBox.UseVisualStyleBackColor = true;
            this.passwordCheckBox.CheckedChanged += new System.EventHandler(this.passwordCheckBox_CheckedChanged);
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Enabled = false;
            this.passwordTextBox.Location = new System.Drawing.Point(112, 502);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.Size = new System.Drawing.Size(189, 20);
            this.passwordTextBox.TabIndex = 17;
            // 
            // minCapacityTrackBar
            // 
            this.minCapacityTrackBar.Location = new System.Drawing.Point(219, 451);
            this.minCapacityTrackBar.Name = "minCapacityTrackBar";
            this.minCapacityTrackBar.Size = new System.Drawing.Size(202, 45);
            this.minCapacityTrackBar.TabIndex = 18;
            this.minCapacityTrackBar.Visible = false;
            this.minCapacityTrackBar.Scroll += new System.EventHandler(this.minCapacityTrackBar_Scroll);
            // 
            // cancelBtn
            // 
            this.cancelBtn.BackColor = System.Drawing.Color.White;
            this.cancelBtn.Font = new System.Drawing.Font("PMingLiU", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cancelBtn.Location = new System.Drawing.Point(872, 489);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(111, 37);
            this.cancelBtn.TabIndex = 19;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // createBtn
            // 
            this.createBtn.BackColor = System.Drawing.Color.White;
            this.createBtn.Font = new System.Drawing.Font("PMingLiU", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.createBtn.Location = new System.Drawing.Point(998, 489);
            this.createBtn.Name = "createBtn";
            this.createBtn.Size = new System.Drawing.Size(111, 37);
            this.createBtn.TabIndex = 20;
            this.createBtn.Text = "Establish";
            this.createBtn.UseVisualStyleBackColor = false;
            this.createBtn.Click += new System.EventHandler(this.createBtn_Click);
            // 
            // availableDiskFrame
            // 
            this.availableDiskFrame.Location = new System.Drawing.Point(23, 207);
            this.availableDiskFrame.Name = "availableDiskFrame";
            this.availableDiskFrame.Size = new System.Drawing.Size(1091, 186);
            this.availableDiskFrame.TabIndex = 21;
            // 
            // selectModePanel
            // 
            this.selectModePanel.Controls.Add(this.autoRadioBtn);
            this.selectModePanel.Controls.Add(this.manualRadioBtn);
            this.selectModePanel.Location = new System.Drawing.Point(23, 47);
            this.selectModePanel.Name = "selectModePanel";
            this.selectModePanel.Size = new System.Drawing.Size(199, 25);
            this.selectModePanel.TabIndex = 23;
            // 
            // RaidModePanel
            // 
            this.RaidModePanel.Controls.Add(this.raid0RadioBtn);
            this.RaidModePanel.Controls.Add(this.raid3RadioBtn);
            this.RaidModePanel.Controls.Add(this.raid1RadioBtn);
            this.RaidModePanel.Controls.Add(this.largeRadioBtn);
            this.RaidModePanel.Controls.Add(this.cloneRadioBtn);
            this.RaidModePanel.Controls.Add(this.raid5RadioBtn);
            this.RaidModePanel.Controls.Add(this.raid10RadioBtn);
            this.RaidModePanel.Location = new System.Drawing.Point(23, 122);
            this.RaidModePanel.Name = "RaidModePanel";
            this.RaidModePanel.Size = new System.Drawing.Size(730, 25);
            this.RaidModePanel.TabIndex = 24;
            // 
            // minCapacityTextBox
            // 
            this.minCapacityTextBox.Location = new System.Drawing.Point(102, 452);
            this.minCapacityTextBox.Name = "minCapacityTextBox";
            this.minCapacityTextBox.Size = new System.Drawing.Size(86, 20);
            this.minCapacityTextBox.TabIndex = 25;
            this.minCapacityTextBox.Visible = false;
            // 
            // unitGBLabel
            // 
            this.unitGBLabel.AutoSize = true;
            this.unitGBLabel.Location = new System.Drawing.Point(191, 455);
            this.unitGBLabel.Name = "unitGBLabel";
            this.unitGBLabel.Size = new System.Drawing.Size(22, 13);
            this.unitGBLabel.TabIndex = 26;
            this.unitGBLabel.Text = "GB";
            this.unitGBLabel.Visible = false;
            // 
            // CreateRaidForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1129, 538);
            this.Controls.Add(this.unitGBLabel);
            this.Controls.Add(this.minCapacityTextBox);
            this.Controls.Add(this.RaidModePanel);
            this.Controls.Add(this.selectModePanel);
            this.Controls.Add(this.availableDiskFrame);
            this.Controls.Add(this.createBtn);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.minCapacityTrackBar);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.passwordCheckBox);
            this.Controls.Add(this.advanceBtn);
            this.Controls.Add(this.groupCapacityLabel);
            this.Controls.Add(this.selectDiskLabel);
            this.Controls.Add(this.raidModeLabel);
            this.Controls.Add(this.selectModeLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateRaidForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.CreateRaidForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.minCapacityTrackBar)).EndInit();
            this.selectModePanel.ResumeLayout(false);
            this.selectModePanel.PerformLayout();
            this.RaidModePanel.ResumeLayout(false);
            this.RaidModePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label selectModeLabel;
        private System.Windows.Forms.Label raidModeLabel;
        private System.Windows.Forms.RadioButton manualRadioBtn;
        private System.Windows.Forms.RadioButton autoRadioBtn;
        private System.Windows.Forms.RadioButton raid0RadioBtn;
        private System.Windows.Forms.RadioButton raid1RadioBtn;
        private System.Windows.Forms.RadioButton largeRadioBtn;
        private System.Windows.Forms.RadioButton raid3RadioBtn;
        private System.Windows.Forms.RadioButton cloneRadioBtn;
        private System.Windows.Forms.RadioButton raid5RadioBtn;
        private System.Windows.Forms.RadioButton raid10RadioBtn;
        private System.Windows.Forms.Label selectDiskLabel;
        private System.Windows.Forms.Label groupCapacityLabel;
        private System.Windows.Forms.Button advanceBtn;
        private System.Windows.Forms.CheckBox passwordCheckBox;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.TrackBar minCapacityTrackBar;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button createBtn;
        private System.Windows.Forms.Panel availableDiskFrame;
        private System.Windows.Forms.Panel selectModePanel;
        private System.Windows.Forms.Panel RaidModePanel;
        private System.Windows.Forms.TextBox minCapacityTextBox;
        private System.Windows.Forms.Label unitGBLabel;
    }
}
