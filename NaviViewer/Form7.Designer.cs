namespace NaviViewer
{
    partial class Form7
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form7));
            this.radioButtonUTC = new System.Windows.Forms.RadioButton();
            this.radioButtonGPS = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.checkBoxBBR = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButtonUTC
            // 
            this.radioButtonUTC.AutoSize = true;
            this.radioButtonUTC.Location = new System.Drawing.Point(16, 21);
            this.radioButtonUTC.Name = "radioButtonUTC";
            this.radioButtonUTC.Size = new System.Drawing.Size(46, 16);
            this.radioButtonUTC.TabIndex = 0;
            this.radioButtonUTC.TabStop = true;
            this.radioButtonUTC.Text = "UTC";
            this.radioButtonUTC.UseVisualStyleBackColor = true;
            // 
            // radioButtonGPS
            // 
            this.radioButtonGPS.AutoSize = true;
            this.radioButtonGPS.Location = new System.Drawing.Point(16, 43);
            this.radioButtonGPS.Name = "radioButtonGPS";
            this.radioButtonGPS.Size = new System.Drawing.Size(43, 16);
            this.radioButtonGPS.TabIndex = 1;
            this.radioButtonGPS.TabStop = true;
            this.radioButtonGPS.Text = "GPS";
            this.radioButtonGPS.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonUTC);
            this.groupBox1.Controls.Add(this.radioButtonGPS);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(133, 72);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "TimeGrid";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(12, 133);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(129, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "Save Config";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Visible = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // checkBoxBBR
            // 
            this.checkBoxBBR.AutoSize = true;
            this.checkBoxBBR.Location = new System.Drawing.Point(12, 111);
            this.checkBoxBBR.Name = "checkBoxBBR";
            this.checkBoxBBR.Size = new System.Drawing.Size(48, 16);
            this.checkBoxBBR.TabIndex = 13;
            this.checkBoxBBR.Text = "BBR";
            this.checkBoxBBR.UseVisualStyleBackColor = true;
            // 
            // Form7
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(153, 168);
            this.Controls.Add(this.checkBoxBBR);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form7";
            this.Text = "TimeGrid";
            this.Load += new System.EventHandler(this.Form7_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton radioButtonUTC;
        private System.Windows.Forms.RadioButton radioButtonGPS;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.CheckBox checkBoxBBR;
    }
}
