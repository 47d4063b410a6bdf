namespace VeldaNix
{
    partial class InitForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InitForm));
            this.initTipLabel = new System.Windows.Forms.Label();
            this.aboutToolLabel = new System.Windows.Forms.Label();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // initTipLabel
            // 
            this.initTipLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.initTipLabel.Font = new System.Drawing.Font("新細明體", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.initTipLabel.Location = new System.Drawing.Point(0, 0);
            this.initTipLabel.Name = "initTipLabel";
            this.initTipLabel.Size = new System.Drawing.Size(484, 137);
            this.initTipLabel.TabIndex = 1;
            this.initTipLabel.Text = "initTip";
            this.initTipLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // aboutToolLabel
            // 
            this.aboutToolLabel.Font = new System.Drawing.Font("新細明體", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.aboutToolLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.aboutToolLabel.Image = ((System.Drawing.Image)(resources.GetObject("aboutToolLabel.Image")));
            this.aboutToolLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.aboutToolLabel.Location = new System.Drawing.Point(15, 94);
            this.aboutToolLabel.Name = "aboutToolLabel";
            this.aboutToolLabel.Size = new System.Drawing.Size(251, 31);
            this.aboutToolLabel.TabIndex = 2;
            this.aboutToolLabel.Text = "aboutTool";
            this.aboutToolLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.aboutToolLabel.Click += new System.EventHandler(this.AboutToolLabel_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // InitForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(484, 137);
            this.Controls.Add(this.aboutToolLabel);
            this.Controls.Add(this.initTipLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "InitForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RAID Manager";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InitForm_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.InitForm_VisibleChanged);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label initTipLabel;
        private System.Windows.Forms.Label aboutToolLabel;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
