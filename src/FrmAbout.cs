/*
 * An about dialog whose load handler fills the title and labels from the VERSION and DEV_DAY
 * settings. Clicking the address label opens the distribution address, and the close button or a
 * click on the form closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ElraRex.Properties;

namespace ElraRex
{
    public class FrmAbout : Form
    {
        private System.ComponentModel.IContainer components;
        private Label lblProgramName;
        private Label lblVersion;
        private Label lblUrl;
        /// <summary>
        /// Set as both AcceptButton and CancelButton, so Enter and Escape also close the dialog.
        /// </summary>
        private Button btnClose;
        private Label lblDate;

        public FrmAbout()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblProgramName = new Label();
            lblVersion = new Label();
            lblUrl = new Label();
            btnClose = new Button();
            lblDate = new Label();
            SuspendLayout();

            lblProgramName.AutoSize = true;
            lblProgramName.Location = new Point(22, 25);
            lblProgramName.Name = "lblProgramName";
            lblProgramName.Size = new Size(38, 12);
            lblProgramName.TabIndex = 0;
            lblProgramName.Text = "label1";

            lblVersion.AutoSize = true;
            lblVersion.Location = new Point(22, 47);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new Size(61, 12);
            lblVersion.TabIndex = 0;
            lblVersion.Text = "lblVersion";

            lblUrl.AutoSize = true;
            lblUrl.ForeColor = Color.Blue;
            lblUrl.Location = new Point(22, 100);
            lblUrl.Name = "lblUrl";
            lblUrl.Size = new Size(41, 12);
            lblUrl.TabIndex = 0;
            lblUrl.Text = "배포처";
            lblUrl.Click += new EventHandler(lblUrl_Click);

            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(258, 128);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(90, 33);
            btnClose.TabIndex = 1;
            btnClose.Text = "닫기";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new EventHandler(btnClose_Click);

            lblDate.AutoSize = true;
            lblDate.ForeColor = SystemColors.ControlText;
            lblDate.Location = new Point(22, 75);
            lblDate.Name = "lblDate";
            lblDate.Size = new Size(41, 12);
            lblDate.TabIndex = 0;
            lblDate.Text = "배포일";

            AcceptButton = btnClose;
            AutoScaleDimensions = new SizeF(7f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnClose;
            ClientSize = new Size(360, 173);
            Controls.Add(btnClose);
            Controls.Add(lblDate);
            Controls.Add(lblUrl);
            Controls.Add(lblVersion);
            Controls.Add(lblProgramName);
            MaximumSize = new Size(400, 200);
            Name = "FrmAbout";
            Text = "FrmAbout";
            Load += new EventHandler(FrmAbout_Load);
            Click += new EventHandler(FrmAbout_Click);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Replaces the placeholder texts assigned in InitializeComponent before the form is first
        /// shown.
        /// </summary>
        private void FrmAbout_Load(object sender, EventArgs e)
        {
            Text = "WATSIM " + Settings.Default.VERSION;

            lblProgramName.Text = "프로그램명: WATSIM ";
            lblVersion.Text = "버전: " + Settings.Default.VERSION;
            lblDate.Text = "배포일: " + Settings.Default.DEV_DAY;
            lblUrl.Text = "배포처: http://download.example";
        }

        /// <summary>
        /// Opens the distribution address in the default browser.
        /// </summary>
        private void lblUrl_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://download.example");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Routes background clicks through the close button, so they close the dialog the same
        /// way.
        /// </summary>
        private void FrmAbout_Click(object sender, EventArgs e)
        {
            btnClose.PerformClick();
        }
    }
}
