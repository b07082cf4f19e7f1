namespace NaviViewer
{
    partial class Form5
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
            this.radioButtonCont0 = new System.Windows.Forms.RadioButton();
            this.radioButtonCont4 = new System.Windows.Forms.RadioButton();
            this.radioButtonPowerSave = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButtonCont0
            // 
            this.radioButtonCont0.AutoSize = true;
            this.radioButtonCont0.Location = new System.Drawing.Point(16, 21);
            this.radioButtonCont0.Name = "radioButtonCont0";
            this.radioButtonCont0.Size = new System.Drawing.Size(82, 16);
            this.radioButtonCont0.TabIndex = 0;
            this.radioButtonCont0.Text = "Cont0 Mode";
            this.radioButtonCont0.UseVisualStyleBackColor = true;
            // 
            // radioButtonCont4
            // 
            this.radioButtonCont4.AutoSize = true;
            this.radioButtonCont4.Location = new System.Drawing.Point(16, 43);
            this.radioButtonCont4.Name = "radioButtonCont4";
            this.radioButtonCont4.Size = new System.Drawing.Size(82, 16);
            this.radioButtonCont4.TabIndex = 1;
            this.radioButtonCont4.Text = "Cont4 Mode";
            this.radioButtonCont4.UseVisualStyleBackColor = true;
            // 
            // radioButtonPowerSave
            // 
            this.radioButtonPowerSave.AutoSize = true;
            this.radioButtonPowerSave.Location = new System.Drawing.Point(16, 65);
            this.radioButtonPowerSave.Name = "radioButtonPowerSave";
            this.radioButtonPowerSave.Size = new System.Drawing.Size(106, 16);
            this.radioButtonPowerSave.TabIndex = 2;
            this.radioButtonPowerSave.Text = "Power Save Mode";
            this.radioButtonPowerSave.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonCont0);
            this.groupBox1.Controls.Add(this.radioButtonCont4);
            this.groupBox1.Controls.Add(this.radioButtonPowerSave);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(160, 94);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Power Mode";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(97, 112);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // Form5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(184, 147);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form5";
            this.ShowInTaskbar = false;
            this.Text = "Power Mode (u-blox 8)";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RadioButton radioButtonCont0;
        private System.Windows.Forms.RadioButton radioButtonCont4;
        private System.Windows.Forms.RadioButton radioButtonPowerSave;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnOK;
    }
}
