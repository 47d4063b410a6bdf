/*
 * Shows a fixed-size dialog whose label joins the product name, the localized version word with
 * the running application's product version, and the rights line; the confirm button closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VeldaNix.View;

namespace VeldaNix
{
    /// <summary>
    /// The waiting window's about dialog: the program's name, version and rights.
    /// </summary>
    public class AboutToolForm : Form
    {
        private Label aboutLabel;
        private Button confirmBtn;

        public AboutToolForm()
        {
            InitializeComponent();
            // The two newlines split the centered label into three lines.
            this.aboutLabel.Text = "RAID Manager\n" + LocalLanguage.VersionString + " " + Application.ProductVersion
                                   + "\n" + LocalLanguage.AllRightsReservedString;
            this.confirmBtn.Text = LocalLanguage.ConfirmString;
        }

        private void confirmBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.aboutLabel = new Label();
            this.confirmBtn = new Button();
            this.SuspendLayout();
            // 
            // aboutLabel
            // 
            this.aboutLabel.Location = new Point(12, 12);
            this.aboutLabel.Name = "aboutLabel";
            this.aboutLabel.Size = new Size(296, 70);
            this.aboutLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // confirmBtn
            // 
            this.confirmBtn.Location = new Point(122, 90);
            this.confirmBtn.Name = "confirmBtn";
            this.confirmBtn.Size = new Size(75, 25);
            this.confirmBtn.Click += new EventHandler(this.confirmBtn_Click);
            // 
            // AboutToolForm
            // 
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(320, 127);
            this.Controls.Add(this.confirmBtn);
            this.Controls.Add(this.aboutLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutToolForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "RAID Manager";
            this.ResumeLayout(false);
        }
    }
}
