namespace BE.Camera
{
    partial class FrmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.flpCams = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flpCams
            // 
            this.flpCams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpCams.Name = "flpCams";
            // 
            // FrmMain
            // 
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.flpCams);
            this.Name = "FrmMain";
            this.Text = "BECamera";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flpCams;
    }
}
