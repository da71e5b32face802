namespace X.AliFaFa.UI.Settings
{
    partial class SettingsForm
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
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.timeOutInput = new DevComponents.Editors.IntegerInput();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.beginTimeInput = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.endTimeInput = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.labelX4 = new DevComponents.DotNetBar.LabelX();
            this.spanTimeInput = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.disableAutoUpdatePlansCheckX = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.autoLoginCheckX = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.autoStartCheckX = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.okButX = new DevComponents.DotNetBar.ButtonX();
            this.cancelButX = new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.timeOutInput)).BeginInit();
            this.SuspendLayout();
            // 
            // labelX1
            // 
            this.labelX1.Location = new System.Drawing.Point(12, 15);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(180, 23);
            this.labelX1.TabIndex = 0;
            this.labelX1.Text = "重发超时（分钟）:";
            // 
            // timeOutInput
            // 
            this.timeOutInput.Location = new System.Drawing.Point(200, 15);
            this.timeOutInput.MaxValue = 1440;
            this.timeOutInput.MinValue = 1;
            this.timeOutInput.Name = "timeOutInput";
            this.timeOutInput.Size = new System.Drawing.Size(150, 23);
            this.timeOutInput.TabIndex = 1;
            this.timeOutInput.Value = 5;
            // 
            // labelX2
            // 
            this.labelX2.Location = new System.Drawing.Point(12, 47);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(180, 23);
            this.labelX2.TabIndex = 2;
            this.labelX2.Text = "默认重发开始时间:";
            // 
            // beginTimeInput
            // 
            this.beginTimeInput.CustomFormat = "HH时mm分ss秒";
            this.beginTimeInput.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.beginTimeInput.Location = new System.Drawing.Point(200, 47);
            this.beginTimeInput.Name = "beginTimeInput";
            this.beginTimeInput.ShowUpDown = true;
            this.beginTimeInput.Size = new System.Drawing.Size(150, 23);
            this.beginTimeInput.TabIndex = 3;
            // 
            // labelX3
            // 
            this.labelX3.Location = new System.Drawing.Point(12, 79);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(180, 23);
            this.labelX3.TabIndex = 4;
            this.labelX3.Text = "默认重发结束时间:";
            // 
            // endTimeInput
            // 
            this.endTimeInput.CustomFormat = "HH时mm分ss秒";
            this.endTimeInput.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.endTimeInput.Location = new System.Drawing.Point(200, 79);
            this.endTimeInput.Name = "endTimeInput";
            this.endTimeInput.ShowUpDown = true;
            this.endTimeInput.Size = new System.Drawing.Size(150, 23);
            this.endTimeInput.TabIndex = 5;
            // 
            // labelX4
            // 
            this.labelX4.Location = new System.Drawing.Point(12, 111);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new System.Drawing.Size(180, 23);
            this.labelX4.TabIndex = 6;
            this.labelX4.Text = "默认重发间隔:";
            // 
            // spanTimeInput
            // 
            this.spanTimeInput.CustomFormat = "HH小时mm分ss秒";
            this.spanTimeInput.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.spanTimeInput.Location = new System.Drawing.Point(200, 111);
            this.spanTimeInput.Name = "spanTimeInput";
            this.spanTimeInput.ShowUpDown = true;
            this.spanTimeInput.Size = new System.Drawing.Size(150, 23);
            this.spanTimeInput.TabIndex = 7;
            // 
            // disableAutoUpdatePlansCheckX
            // 
            this.disableAutoUpdatePlansCheckX.Location = new System.Drawing.Point(12, 147);
            this.disableAutoUpdatePlansCheckX.Name = "disableAutoUpdatePlansCheckX";
            this.disableAutoUpdatePlansCheckX.Size = new System.Drawing.Size(338, 23);
            this.disableAutoUpdatePlansCheckX.TabIndex = 8;
            this.disableAutoUpdatePlansCheckX.Text = "不自动从网上更新重发计划(&P)";
            // 
            // autoLoginCheckX
            // 
            this.autoLoginCheckX.Location = new System.Drawing.Point(12, 176);
            this.autoLoginCheckX.Name = "autoLoginCheckX";
            this.autoLoginCheckX.Size = new System.Drawing.Size(338, 23);
            this.autoLoginCheckX.TabIndex = 9;
            this.autoLoginCheckX.Text = "选择帐号后自动登录(&L)";
            // 
            // autoStartCheckX
            // 
            this.autoStartCheckX.Location = new System.Drawing.Point(12, 205);
            this.autoStartCheckX.Name = "autoStartCheckX";
            this.autoStartCheckX.Size = new System.Drawing.Size(338, 23);
            this.autoStartCheckX.TabIndex = 10;
            this.autoStartCheckX.Text = "开机时自动启动阿里发发(&A)";
            // 
            // okButX
            // 
            this.okButX.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.okButX.Location = new System.Drawing.Point(194, 245);
            this.okButX.Name = "okButX";
            this.okButX.Size = new System.Drawing.Size(75, 23);
            this.okButX.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.okButX.TabIndex = 11;
            this.okButX.Text = "确定(&O)";
            this.okButX.Click += new System.EventHandler(this.okButX_Click);
            // 
            // cancelButX
            // 
            this.cancelButX.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.cancelButX.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButX.Location = new System.Drawing.Point(275, 245);
            this.cancelButX.Name = "cancelButX";
            this.cancelButX.Size = new System.Drawing.Size(75, 23);
            this.cancelButX.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cancelButX.TabIndex = 12;
            this.cancelButX.Text = "取消";
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.okButX;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButX;
            this.ClientSize = new System.Drawing.Size(364, 282);
            this.Controls.Add(this.cancelButX);
            this.Controls.Add(this.okButX);
            this.Controls.Add(this.autoStartCheckX);
            this.Controls.Add(this.autoLoginCheckX);
            this.Controls.Add(this.disableAutoUpdatePlansCheckX);
            this.Controls.Add(this.spanTimeInput);
            this.Controls.Add(this.labelX4);
            this.Controls.Add(this.endTimeInput);
            this.Controls.Add(this.labelX3);
            this.Controls.Add(this.beginTimeInput);
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.timeOutInput);
            this.Controls.Add(this.labelX1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "阿里发发设置";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.timeOutInput)).EndInit();
            this.ResumeLayout(false);
        }

        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.Editors.IntegerInput timeOutInput;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput beginTimeInput;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput endTimeInput;
        private DevComponents.DotNetBar.LabelX labelX4;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput spanTimeInput;
        private DevComponents.DotNetBar.Controls.CheckBoxX disableAutoUpdatePlansCheckX;
        private DevComponents.DotNetBar.Controls.CheckBoxX autoLoginCheckX;
        private DevComponents.DotNetBar.Controls.CheckBoxX autoStartCheckX;
        private DevComponents.DotNetBar.ButtonX okButX;
        private DevComponents.DotNetBar.ButtonX cancelButX;
    }
}
