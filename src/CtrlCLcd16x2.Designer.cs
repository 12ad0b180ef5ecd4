namespace ElraRex
{
    partial class CtrlCLcd16x2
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CtrlCLcd16x2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CtrlCLcd16x2";
            this.Size = new System.Drawing.Size(352, 68);
            this.Load += new System.EventHandler(this.CtrlCLcd16x2_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CtrlCLcd16x2_Paint);
            this.Resize += new System.EventHandler(this.CtrlCLcd16x2_Resize);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
