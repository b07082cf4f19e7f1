namespace NaviViewer
{
    partial class Form2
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
            this.checkBoxGGA = new System.Windows.Forms.CheckBox();
            this.checkBoxGLL = new System.Windows.Forms.CheckBox();
            this.checkBoxGSA = new System.Windows.Forms.CheckBox();
            this.checkBoxGSV = new System.Windows.Forms.CheckBox();
            this.checkBoxRMC = new System.Windows.Forms.CheckBox();
            this.checkBoxVTG = new System.Windows.Forms.CheckBox();
            this.checkBoxGRS = new System.Windows.Forms.CheckBox();
            this.checkBoxGST = new System.Windows.Forms.CheckBox();
            this.checkBoxZDA = new System.Windows.Forms.CheckBox();
            this.checkBoxGNS = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxGGA
            // 
            this.checkBoxGGA.AutoSize = true;
            this.checkBoxGGA.Location = new System.Drawing.Point(16, 21);
            this.checkBoxGGA.Name = "checkBoxGGA";
            this.checkBoxGGA.Size = new System.Drawing.Size(48, 16);
            this.checkBoxGGA.TabIndex = 0;
            this.checkBoxGGA.Text = "GGA";
            this.checkBoxGGA.UseVisualStyleBackColor = true;
            // 
            // checkBoxGLL
            // 
            this.checkBoxGLL.AutoSize = true;
            this.checkBoxGLL.Location = new System.Drawing.Point(16, 43);
            this.checkBoxGLL.Name = "checkBoxGLL";
            this.checkBoxGLL.Size = new System.Drawing.Size(48, 16);
            this.checkBoxGLL.TabIndex = 1;
            this.checkBoxGLL.Text = "GLL";
            this.checkBoxGLL.UseVisualStyleBackColor = true;
            // 
            // checkBoxGSA
            // 
            this.checkBoxGSA.AutoSize = true;
            this.checkBoxGSA.Location = new System.Drawing.Point(16, 65);
            this.checkBoxGSA.Name = "checkBoxGSA";
            this.checkBoxGSA.Size = new System.Drawing.Size(48, 16);
            this.checkBoxGSA.TabIndex = 2;
            this.checkBoxGSA.Text = "GSA";
            this.checkBoxGSA.UseVisualStyleBackColor = true;
            // 
            // checkBoxGSV
            // 
            this.checkBoxGSV.AutoSize = true;
            this.checkBoxGSV.Location = new System.Drawing.Point(16, 87);
            this.checkBoxGSV.Name = "checkBoxGSV";
            this.checkBoxGSV.Size = new System.Drawing.Size(48, 16);
            this.checkBoxGSV.TabIndex = 3;
            this.checkBoxGSV.Text = "GSV";
            this.checkBoxGSV.UseVisualStyleBackColor = true;
            // 
            // checkBoxRMC
            // 
            this.checkBoxRMC.AutoSize = true;
            this.checkBoxRMC.Location = new System.Drawing.Point(16, 109);
            this.checkBoxRMC.Name = "checkBoxRMC";
            this.checkBoxRMC.Size = new System.Drawing.Size(48, 16);
            this.checkBoxRMC.TabIndex = 4;
            this.checkBoxRMC.Text = "RMC";
            this.checkBoxRMC.UseVisualStyleBackColor = true;
            // 
            // checkBoxVTG
            // 
            this.checkBoxVTG.AutoSize = true;
            this.checkBoxVTG.Location = new System.Drawing.Point(86, 21);
            this.checkBoxVTG.Name = "checkBoxVTG";
            this.checkBoxVTG.Size = new System.Drawing.Size(48, 16);
            this.checkBoxVTG.TabIndex = 5;
            this.checkBoxVTG.Text = "VTG";
            this.checkBoxVTG.UseVisualStyleBackColor = true;
            // 
            // checkBoxGRS
            // 
            this.checkBoxGRS.AutoSize = true;
            this.checkBoxGRS.Location = new System.Drawing.Point(86, 43);
            this.checkBoxGRS.Name = "checkBoxGRS";
            this.checkBoxGRS.Size = new System.Drawing.Size(48, 16);
            this.checkBoxGRS.TabIndex = 6;
            this.checkBoxGRS.Text = "GRS";
            this.checkBoxGRS.UseVisualStyleBackColor = true;
            // 
            // checkBoxGST
            // 
            this.checkBoxGST.AutoSize = true;
            this.checkBoxGST.Location = new System.Drawing.Point(86, 65);
            this.checkBoxGST.Name = "checkBoxGST";
            this.checkBoxGST.Size = new System.Drawing.Size(48, 16);
            this.checkBoxGST.TabIndex = 7;
            this.checkBoxGST.Text = "GST";
            this.checkBoxGST.UseVisualStyleBackColor = true;
            // 
            // checkBoxZDA
            // 
            this.checkBoxZDA.AutoSize = true;
            this.checkBoxZDA.Location = new System.Drawing.Point(86, 87);
            this.checkBoxZDA.Name = "checkBoxZDA";
            this.checkBoxZDA.Size = new System.Drawing.Size(48, 16);
            this.checkBoxZDA.TabIndex = 8;
            this.checkBoxZDA.Text = "ZDA";
            this.checkBoxZDA.UseVisualStyleBackColor = true;
            // 
            // checkBoxGNS
            // 
            this.checkBoxGNS.AutoSize = true;
            this.checkBoxGNS.Location = new System.Drawing.Point(86, 109);
            this.checkBoxGNS.Name = "checkBoxGNS";
            this.checkBoxGNS.Size = new System.Drawing.Size(48, 16);
            this.checkBoxGNS.TabIndex = 9;
            this.checkBoxGNS.Text = "GNS";
            this.checkBoxGNS.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxGGA);
            this.groupBox1.Controls.Add(this.checkBoxGLL);
            this.groupBox1.Controls.Add(this.checkBoxGSA);
            this.groupBox1.Controls.Add(this.checkBoxGSV);
            this.groupBox1.Controls.Add(this.checkBoxRMC);
            this.groupBox1.Controls.Add(this.checkBoxVTG);
            this.groupBox1.Controls.Add(this.checkBoxGRS);
            this.groupBox1.Controls.Add(this.checkBoxGST);
            this.groupBox1.Controls.Add(this.checkBoxZDA);
            this.groupBox1.Controls.Add(this.checkBoxGNS);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(160, 134);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "NMEA";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(97, 152);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(184, 187);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form2";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "NMEA Setting";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.CheckBox checkBoxGGA;
        private System.Windows.Forms.CheckBox checkBoxGLL;
        private System.Windows.Forms.CheckBox checkBoxGSA;
        private System.Windows.Forms.CheckBox checkBoxGSV;
        private System.Windows.Forms.CheckBox checkBoxRMC;
        private System.Windows.Forms.CheckBox checkBoxVTG;
        private System.Windows.Forms.CheckBox checkBoxGRS;
        private System.Windows.Forms.CheckBox checkBoxGST;
        private System.Windows.Forms.CheckBox checkBoxZDA;
        private System.Windows.Forms.CheckBox checkBoxGNS;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnOK;
    }
}
