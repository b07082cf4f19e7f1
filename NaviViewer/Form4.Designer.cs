namespace NaviViewer
{
    partial class Form4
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
            this.btnProperty = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.picDeviation = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picDeviation)).BeginInit();
            this.SuspendLayout();
            // 
            // btnProperty
            // 
            this.btnProperty.Location = new System.Drawing.Point(12, 12);
            this.btnProperty.Name = "btnProperty";
            this.btnProperty.Size = new System.Drawing.Size(75, 23);
            this.btnProperty.TabIndex = 0;
            this.btnProperty.Text = "Property";
            this.btnProperty.UseVisualStyleBackColor = true;
            this.btnProperty.Click += new System.EventHandler(this.btnProperty_Click);
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(100, 17);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(312, 18);
            this.lblInfo.TabIndex = 1;
            this.lblInfo.Text = "Points: 0  Mean distance: 0.000 m";
            // 
            // picDeviation
            // 
            this.picDeviation.BackColor = System.Drawing.Color.White;
            this.picDeviation.Location = new System.Drawing.Point(12, 44);
            this.picDeviation.Name = "picDeviation";
            this.picDeviation.Size = new System.Drawing.Size(400, 400);
            this.picDeviation.TabIndex = 2;
            this.picDeviation.TabStop = false;
            this.picDeviation.Resize += new System.EventHandler(this.picDeviation_Resize);
            // 
            // Form4
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 456);
            this.Controls.Add(this.picDeviation);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnProperty);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form4";
            this.Text = "Deviation";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form4_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.picDeviation)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnProperty;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.PictureBox picDeviation;
    }
}
