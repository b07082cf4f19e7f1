namespace NaviViewer
{
    partial class Property
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.txtDistance = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.gpbDeviation = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPoints = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.gpbPosition = new System.Windows.Forms.GroupBox();
            this.cboPosition = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtLongitude = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtLatitude = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gpbDeviation.SuspendLayout();
            this.gpbPosition.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtDistance
            // 
            this.txtDistance.Location = new System.Drawing.Point(112, 28);
            this.txtDistance.Name = "txtDistance";
            this.txtDistance.Size = new System.Drawing.Size(91, 22);
            this.txtDistance.TabIndex = 0;
            this.txtDistance.Text = "1";
            this.txtDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(269, 25);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // gpbDeviation
            // 
            this.gpbDeviation.Controls.Add(this.label3);
            this.gpbDeviation.Controls.Add(this.txtPoints);
            this.gpbDeviation.Controls.Add(this.label2);
            this.gpbDeviation.Controls.Add(this.label1);
            this.gpbDeviation.Controls.Add(this.txtDistance);
            this.gpbDeviation.Location = new System.Drawing.Point(12, 135);
            this.gpbDeviation.Name = "gpbDeviation";
            this.gpbDeviation.Size = new System.Drawing.Size(245, 115);
            this.gpbDeviation.TabIndex = 2;
            this.gpbDeviation.TabStop = false;
            this.gpbDeviation.Text = "Visiable Area";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 66);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 38);
            this.label3.TabIndex = 6;
            this.label3.Text = "Display Max Count: \r\n(10~1000000)";
            // 
            // txtPoints
            // 
            this.txtPoints.Location = new System.Drawing.Point(112, 66);
            this.txtPoints.Name = "txtPoints";
            this.txtPoints.Size = new System.Drawing.Size(91, 22);
            this.txtPoints.TabIndex = 5;
            this.txtPoints.Text = "100";
            this.txtPoints.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(209, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(30, 23);
            this.label2.TabIndex = 4;
            this.label2.Text = "(m)";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 3;
            this.label1.Text = "Max. Deviation:";
            // 
            // gpbPosition
            // 
            this.gpbPosition.Controls.Add(this.cboPosition);
            this.gpbPosition.Controls.Add(this.label4);
            this.gpbPosition.Controls.Add(this.label7);
            this.gpbPosition.Controls.Add(this.txtLongitude);
            this.gpbPosition.Controls.Add(this.label5);
            this.gpbPosition.Controls.Add(this.label6);
            this.gpbPosition.Controls.Add(this.txtLatitude);
            this.gpbPosition.Location = new System.Drawing.Point(12, 14);
            this.gpbPosition.Name = "gpbPosition";
            this.gpbPosition.Size = new System.Drawing.Size(245, 115);
            this.gpbPosition.TabIndex = 7;
            this.gpbPosition.TabStop = false;
            this.gpbPosition.Text = "Reference Position";
            // 
            // cboPosition
            // 
            this.cboPosition.FormattingEnabled = true;
            this.cboPosition.Items.AddRange(new object[] {
            "Current",
            "User",
            "Get last point",
            "Median",
            "Center"});
            this.cboPosition.Location = new System.Drawing.Point(112, 21);
            this.cboPosition.Name = "cboPosition";
            this.cboPosition.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cboPosition.Size = new System.Drawing.Size(91, 20);
            this.cboPosition.TabIndex = 8;
            this.cboPosition.Text = "Current";
            this.cboPosition.SelectedIndexChanged += new System.EventHandler(this.cboPosition_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(209, 89);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 23);
            this.label4.TabIndex = 7;
            this.label4.Text = "( ° )";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(6, 89);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 23);
            this.label7.TabIndex = 6;
            this.label7.Text = "Longitude:";
            // 
            // txtLongitude
            // 
            this.txtLongitude.Enabled = false;
            this.txtLongitude.Location = new System.Drawing.Point(112, 86);
            this.txtLongitude.Name = "txtLongitude";
            this.txtLongitude.Size = new System.Drawing.Size(91, 22);
            this.txtLongitude.TabIndex = 5;
            this.txtLongitude.Text = "0";
            this.txtLongitude.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(209, 57);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(30, 23);
            this.label5.TabIndex = 4;
            this.label5.Text = "( ° )";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(6, 57);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 23);
            this.label6.TabIndex = 3;
            this.label6.Text = "Latitude:";
            // 
            // txtLatitude
            // 
            this.txtLatitude.Enabled = false;
            this.txtLatitude.Location = new System.Drawing.Point(112, 54);
            this.txtLatitude.Name = "txtLatitude";
            this.txtLatitude.Size = new System.Drawing.Size(91, 22);
            this.txtLatitude.TabIndex = 0;
            this.txtLatitude.Text = "0";
            this.txtLatitude.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(269, 54);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // Property
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(356, 262);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gpbPosition);
            this.Controls.Add(this.gpbDeviation);
            this.Controls.Add(this.btnOK);
            this.Name = "Property";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Property";
            this.gpbDeviation.ResumeLayout(false);
            this.gpbDeviation.PerformLayout();
            this.gpbPosition.ResumeLayout(false);
            this.gpbPosition.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox txtDistance;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox gpbDeviation;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtPoints;
        private System.Windows.Forms.GroupBox gpbPosition;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtLatitude;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtLongitude;
        private System.Windows.Forms.ComboBox cboPosition;
        private System.Windows.Forms.Button btnCancel;
    }
}
