namespace KinectGestures
{
    partial class Gestures
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Gestures));
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.bPlay = new System.Windows.Forms.ToolStripButton();
            this.bStop = new System.Windows.Forms.ToolStripButton();
            this.lPosture = new System.Windows.Forms.ToolStripLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pBody = new System.Windows.Forms.Panel();
            this.pClipRight = new System.Windows.Forms.Panel();
            this.pClipLeft = new System.Windows.Forms.Panel();
            this.pClipBottom = new System.Windows.Forms.Panel();
            this.pClipTop = new System.Windows.Forms.Panel();
            this.bgBodyReader = new System.ComponentModel.BackgroundWorker();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(908, 25);
            this.panel1.TabIndex = 1;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bPlay,
            this.bStop,
            this.lPosture});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(908, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // bPlay
            // 
            this.bPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bPlay.Image = ((System.Drawing.Image)(resources.GetObject("bPlay.Image")));
            this.bPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bPlay.Name = "bPlay";
            this.bPlay.Size = new System.Drawing.Size(23, 22);
            this.bPlay.ToolTipText = "Play";
            this.bPlay.Click += new System.EventHandler(this.bPlay_Click);
            // 
            // bStop
            // 
            this.bStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bStop.Enabled = false;
            this.bStop.Image = ((System.Drawing.Image)(resources.GetObject("bStop.Image")));
            this.bStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bStop.Name = "bStop";
            this.bStop.Size = new System.Drawing.Size(23, 22);
            this.bStop.ToolTipText = "Stop";
            this.bStop.Click += new System.EventHandler(this.bStop_Click);
            // 
            // lPosture
            // 
            this.lPosture.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lPosture.Name = "lPosture";
            this.lPosture.Size = new System.Drawing.Size(0, 22);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pBody);
            this.panel2.Controls.Add(this.pClipRight);
            this.panel2.Controls.Add(this.pClipLeft);
            this.panel2.Controls.Add(this.pClipBottom);
            this.panel2.Controls.Add(this.pClipTop);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 25);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(908, 603);
            this.panel2.TabIndex = 2;
            // 
            // pBody
            // 
            this.pBody.BackColor = System.Drawing.Color.White;
            this.pBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pBody.Location = new System.Drawing.Point(8, 8);
            this.pBody.Name = "pBody";
            this.pBody.Size = new System.Drawing.Size(892, 587);
            this.pBody.TabIndex = 4;
            this.pBody.Paint += new System.Windows.Forms.PaintEventHandler(this.pBody_Paint);
            // 
            // pClipRight
            // 
            this.pClipRight.BackColor = System.Drawing.Color.White;
            this.pClipRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pClipRight.Location = new System.Drawing.Point(900, 8);
            this.pClipRight.Name = "pClipRight";
            this.pClipRight.Size = new System.Drawing.Size(8, 587);
            this.pClipRight.TabIndex = 3;
            // 
            // pClipLeft
            // 
            this.pClipLeft.BackColor = System.Drawing.Color.White;
            this.pClipLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pClipLeft.Location = new System.Drawing.Point(0, 8);
            this.pClipLeft.Name = "pClipLeft";
            this.pClipLeft.Size = new System.Drawing.Size(8, 587);
            this.pClipLeft.TabIndex = 2;
            // 
            // pClipBottom
            // 
            this.pClipBottom.BackColor = System.Drawing.Color.White;
            this.pClipBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pClipBottom.Location = new System.Drawing.Point(0, 595);
            this.pClipBottom.Name = "pClipBottom";
            this.pClipBottom.Size = new System.Drawing.Size(908, 8);
            this.pClipBottom.TabIndex = 1;
            // 
            // pClipTop
            // 
            this.pClipTop.BackColor = System.Drawing.Color.White;
            this.pClipTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pClipTop.Location = new System.Drawing.Point(0, 0);
            this.pClipTop.Name = "pClipTop";
            this.pClipTop.Size = new System.Drawing.Size(908, 8);
            this.pClipTop.TabIndex = 0;
            // 
            // bgBodyReader
            // 
            this.bgBodyReader.WorkerReportsProgress = true;
            this.bgBodyReader.WorkerSupportsCancellation = true;
            this.bgBodyReader.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgBodyReader_DoWork);
            this.bgBodyReader.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgBodyReader_ProgressChanged);
            this.bgBodyReader.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgBodyReader_RunWorkerCompleted);
            // 
            // Gestures
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(908, 628);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Gestures";
            this.Text = "Kinect Gestures";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Gestures_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton bPlay;
        private System.Windows.Forms.ToolStripButton bStop;
        private System.Windows.Forms.ToolStripLabel lPosture;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel pBody;
        private System.Windows.Forms.Panel pClipRight;
        private System.Windows.Forms.Panel pClipLeft;
        private System.Windows.Forms.Panel pClipBottom;
        private System.Windows.Forms.Panel pClipTop;
        private System.ComponentModel.BackgroundWorker bgBodyReader;
    }
}
