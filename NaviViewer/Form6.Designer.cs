namespace NaviViewer
{
    partial class Form6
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
            this.checkBoxGPS = new System.Windows.Forms.CheckBox();
            this.checkBoxSBAS = new System.Windows.Forms.CheckBox();
            this.checkBoxGalileo = new System.Windows.Forms.CheckBox();
            this.checkBoxBeiDou = new System.Windows.Forms.CheckBox();
            this.checkBoxQZSS = new System.Windows.Forms.CheckBox();
            this.checkBoxGLONASS = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxGPS
            // 
            this.checkBoxGPS.AutoSize = true;
            this.checkBoxGPS.Location = new System.Drawing.Point(16, 21);
            this.checkBoxGPS.Name = "checkBoxGPS";
            this.checkBoxGPS.Size = new System.Drawing.Size(51, 16);
            this.checkBoxGPS.TabIndex = 0;
            this.checkBoxGPS.Text = "GPS";
            this.checkBoxGPS.UseVisualStyleBackColor = true;
            // 
            // checkBoxSBAS
            // 
            this.checkBoxSBAS.AutoSize = true;
            this.checkBoxSBAS.Location = new System.Drawing.Point(16, 43);
            this.checkBoxSBAS.Name = "checkBoxSBAS";
            this.checkBoxSBAS.Size = new System.Drawing.Size(58, 16);
            this.checkBoxSBAS.TabIndex = 1;
            this.checkBoxSBAS.Text = "SBAS";
            this.checkBoxSBAS.UseVisualStyleBackColor = true;
            // 
            // checkBoxGalileo
            // 
            this.checkBoxGalileo.AutoSize = true;
            this.checkBoxGalileo.Location = new System.Drawing.Point(16, 65);
            this.checkBoxGalileo.Name = "checkBoxGalileo";
            this.checkBoxGalileo.Size = new System.Drawing.Size(79, 16);
            this.checkBoxGalileo.TabIndex = 2;
            this.checkBoxGalileo.Text = "Galileo";
            this.checkBoxGalileo.UseVisualStyleBackColor = true;
            // 
            // checkBoxBeiDou
            // 
            this.checkBoxBeiDou.AutoSize = true;
            this.checkBoxBeiDou.Location = new System.Drawing.Point(16, 87);
            this.checkBoxBeiDou.Name = "checkBoxBeiDou";
            this.checkBoxBeiDou.Size = new System.Drawing.Size(72, 16);
            this.checkBoxBeiDou.TabIndex = 3;
            this.checkBoxBeiDou.Text = "BeiDou";
            this.checkBoxBeiDou.UseVisualStyleBackColor = true;
            // 
            // checkBoxQZSS
            // 
            this.checkBoxQZSS.AutoSize = true;
            this.checkBoxQZSS.Location = new System.Drawing.Point(16, 109);
            this.checkBoxQZSS.Name = "checkBoxQZSS";
            this.checkBoxQZSS.Size = new System.Drawing.Size(58, 16);
            this.checkBoxQZSS.TabIndex = 4;
            this.checkBoxQZSS.Text = "QZSS";
            this.checkBoxQZSS.UseVisualStyleBackColor = true;
            // 
            // checkBoxGLONASS
            // 
            this.checkBoxGLONASS.AutoSize = true;
            this.checkBoxGLONASS.Location = new System.Drawing.Point(16, 131);
            this.checkBoxGLONASS.Name = "checkBoxGLONASS";
            this.checkBoxGLONASS.Size = new System.Drawing.Size(79, 16);
            this.checkBoxGLONASS.TabIndex = 5;
            this.checkBoxGLONASS.Text = "GLONASS";
            this.checkBoxGLONASS.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxGPS);
            this.groupBox1.Controls.Add(this.checkBoxSBAS);
            this.groupBox1.Controls.Add(this.checkBoxGalileo);
            this.groupBox1.Controls.Add(this.checkBoxBeiDou);
            this.groupBox1.Controls.Add(this.checkBoxQZSS);
            this.groupBox1.Controls.Add(this.checkBoxGLONASS);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(133, 158);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "GNSS";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(12, 180);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(133, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // Form6
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(157, 215);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.Name = "Form6";
            this.ShowInTaskbar = false;
            this.Text = "GNSS";
            this.Load += new System.EventHandler(this.Form6_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox checkBoxGPS;
        private System.Windows.Forms.CheckBox checkBoxSBAS;
        private System.Windows.Forms.CheckBox checkBoxGalileo;
        private System.Windows.Forms.CheckBox checkBoxBeiDou;
        private System.Windows.Forms.CheckBox checkBoxQZSS;
        private System.Windows.Forms.CheckBox checkBoxGLONASS;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnOK;
    }
}
