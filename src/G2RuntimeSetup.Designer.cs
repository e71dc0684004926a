namespace G2RuntimeSetup
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;
    using System;

    public partial class G2RuntimeSetup : Form
    {
        private System.ComponentModel.IContainer components = null;
        private BackgroundWorker bgWorker_runtimesetup;
        private Label label_status;
        private PictureBox pictureBox1;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(G2RuntimeSetup));
            this.bgWorker_runtimesetup = new System.ComponentModel.BackgroundWorker();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label_status = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // bgWorker_runtimesetup
            // 
            this.bgWorker_runtimesetup.WorkerReportsProgress = true;
            this.bgWorker_runtimesetup.WorkerSupportsCancellation = true;
            this.bgWorker_runtimesetup.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_runtimesetup_DoWork);
            this.bgWorker_runtimesetup.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorker_runtimesetup_ProgressChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(123, 63);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(291, 50);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.UseWaitCursor = true;
            // 
            // label_status
            // 
            this.label_status.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label_status.BackColor = System.Drawing.Color.Transparent;
            this.label_status.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label_status.ForeColor = System.Drawing.Color.White;
            this.label_status.Location = new System.Drawing.Point(124, 2);
            this.label_status.Name = "label_status";
            this.label_status.Size = new System.Drawing.Size(290, 58);
            this.label_status.TabIndex = 3;
            this.label_status.Text = "installazione runtime in corso...";
            this.label_status.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_status.UseWaitCursor = true;
            // 
            // G2RuntimeSetup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackgroundImage = global::G2RuntimeSetup.Properties.Resources.g2_thin_splash;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ClientSize = new System.Drawing.Size(417, 113);
            this.Controls.Add(this.label_status);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "G2RuntimeSetup";
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "G2RuntimeSetup";
            this.UseWaitCursor = true;
            this.Load += new System.EventHandler(this.G2RuntimeSetup_Load);
            this.Shown += new System.EventHandler(this.G2RuntimeSetup_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
