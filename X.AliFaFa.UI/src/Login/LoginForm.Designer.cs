namespace X.AliFaFa.UI.Login
{
    partial class LoginForm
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.cleanAccountLink = new System.Windows.Forms.LinkLabel();
            this.aliFaFaintroductiveLink = new System.Windows.Forms.LinkLabel();
            this.regAliFaFaLink = new System.Windows.Forms.LinkLabel();
            this.labelX5 = new DevComponents.DotNetBar.LabelX();
            this.savePassCheckX = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.saveAccountCheckX = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.aliFaFaPassTextX = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX4 = new DevComponents.DotNetBar.LabelX();
            this.aliPassTextX = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.aliNameBoxEx = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.cancelButX = new DevComponents.DotNetBar.ButtonX();
            this.loginButX = new DevComponents.DotNetBar.ButtonX();
            this.LoginWorker = new System.ComponentModel.BackgroundWorker();
            this.messageLab = new DevComponents.DotNetBar.LabelX();
            this.loadingCircle = new X.AliFaFa.UI.Miscellaneous.LoadingCircle();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.labelX6 = new DevComponents.DotNetBar.LabelX();
            this.updateLinkLabel = new System.Windows.Forms.LinkLabel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.updateLinkLabel);
            this.panel1.Controls.Add(this.labelX6);
            this.panel1.Controls.Add(this.linkLabel1);
            this.panel1.Controls.Add(this.cleanAccountLink);
            this.panel1.Controls.Add(this.aliFaFaintroductiveLink);
            this.panel1.Controls.Add(this.regAliFaFaLink);
            this.panel1.Controls.Add(this.labelX5);
            this.panel1.Controls.Add(this.savePassCheckX);
            this.panel1.Controls.Add(this.saveAccountCheckX);
            this.panel1.Controls.Add(this.aliFaFaPassTextX);
            this.panel1.Controls.Add(this.labelX4);
            this.panel1.Controls.Add(this.aliPassTextX);
            this.panel1.Controls.Add(this.labelX3);
            this.panel1.Controls.Add(this.aliNameBoxEx);
            this.panel1.Controls.Add(this.labelX2);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.labelX1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(555, 372);
            this.panel1.TabIndex = 0;
            // 
            // cleanAccountLink
            // 
            this.cleanAccountLink.AutoSize = true;
            this.cleanAccountLink.Location = new System.Drawing.Point(313, 255);
            this.cleanAccountLink.Name = "cleanAccountLink";
            this.cleanAccountLink.Size = new System.Drawing.Size(80, 17);
            this.cleanAccountLink.TabIndex = 13;
            this.cleanAccountLink.TabStop = true;
            this.cleanAccountLink.Text = "删除帐号信息";
            this.cleanAccountLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.cleanAccountLink_LinkClicked);
            // 
            // aliFaFaintroductiveLink
            // 
            this.aliFaFaintroductiveLink.AutoSize = true;
            this.aliFaFaintroductiveLink.Location = new System.Drawing.Point(329, 320);
            this.aliFaFaintroductiveLink.Name = "aliFaFaintroductiveLink";
            this.aliFaFaintroductiveLink.Size = new System.Drawing.Size(56, 17);
            this.aliFaFaintroductiveLink.TabIndex = 12;
            this.aliFaFaintroductiveLink.TabStop = true;
            this.aliFaFaintroductiveLink.Text = "产品说明";
            this.aliFaFaintroductiveLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.aliFaFaintroductiveLink_LinkClicked);
            // 
            // regAliFaFaLink
            // 
            this.regAliFaFaLink.AutoSize = true;
            this.regAliFaFaLink.Location = new System.Drawing.Point(287, 320);
            this.regAliFaFaLink.Name = "regAliFaFaLink";
            this.regAliFaFaLink.Size = new System.Drawing.Size(36, 17);
            this.regAliFaFaLink.TabIndex = 11;
            this.regAliFaFaLink.TabStop = true;
            this.regAliFaFaLink.Text = "注册 ";
            this.regAliFaFaLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.regAliFaFaLink_LinkClicked);
            // 
            // labelX5
            // 
            this.labelX5.BackgroundStyle.Class = "";
            this.labelX5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX5.Location = new System.Drawing.Point(161, 317);
            this.labelX5.Name = "labelX5";
            this.labelX5.Size = new System.Drawing.Size(126, 23);
            this.labelX5.TabIndex = 10;
            this.labelX5.Text = "还没有注册阿里发发?";
            // 
            // savePassCheckX
            // 
            this.savePassCheckX.BackgroundStyle.Class = "";
            this.savePassCheckX.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.savePassCheckX.Location = new System.Drawing.Point(161, 278);
            this.savePassCheckX.Name = "savePassCheckX";
            this.savePassCheckX.Size = new System.Drawing.Size(274, 23);
            this.savePassCheckX.TabIndex = 9;
            this.savePassCheckX.Text = "保存我的密码(&R)";
            // 
            // saveAccountCheckX
            // 
            this.saveAccountCheckX.BackgroundStyle.Class = "";
            this.saveAccountCheckX.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.saveAccountCheckX.Checked = true;
            this.saveAccountCheckX.CheckState = System.Windows.Forms.CheckState.Checked;
            this.saveAccountCheckX.CheckValue = "Y";
            this.saveAccountCheckX.Location = new System.Drawing.Point(161, 249);
            this.saveAccountCheckX.Name = "saveAccountCheckX";
            this.saveAccountCheckX.Size = new System.Drawing.Size(146, 23);
            this.saveAccountCheckX.TabIndex = 8;
            this.saveAccountCheckX.Text = "保存我的帐号信息(&B)";
            // 
            // aliFaFaPassTextX
            // 
            this.aliFaFaPassTextX.Border.Class = "TextBoxBorder";
            this.aliFaFaPassTextX.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.aliFaFaPassTextX.Location = new System.Drawing.Point(161, 201);
            this.aliFaFaPassTextX.Name = "aliFaFaPassTextX";
            this.aliFaFaPassTextX.Size = new System.Drawing.Size(274, 23);
            this.aliFaFaPassTextX.TabIndex = 7;
            // 
            // labelX4
            // 
            this.labelX4.BackgroundStyle.Class = "";
            this.labelX4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX4.Location = new System.Drawing.Point(161, 172);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new System.Drawing.Size(126, 23);
            this.labelX4.TabIndex = 6;
            this.labelX4.Text = "阿里发发注册号:";
            // 
            // aliPassTextX
            // 
            this.aliPassTextX.Border.Class = "TextBoxBorder";
            this.aliPassTextX.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.aliPassTextX.Location = new System.Drawing.Point(161, 143);
            this.aliPassTextX.Name = "aliPassTextX";
            this.aliPassTextX.PasswordChar = '*';
            this.aliPassTextX.Size = new System.Drawing.Size(274, 23);
            this.aliPassTextX.TabIndex = 5;
            // 
            // labelX3
            // 
            this.labelX3.BackgroundStyle.Class = "";
            this.labelX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX3.Location = new System.Drawing.Point(161, 114);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(75, 23);
            this.labelX3.TabIndex = 4;
            this.labelX3.Text = "诚信通密码:";
            // 
            // aliNameBoxEx
            // 
            this.aliNameBoxEx.DisplayMember = "Text";
            this.aliNameBoxEx.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.aliNameBoxEx.FormattingEnabled = true;
            this.aliNameBoxEx.ItemHeight = 17;
            this.aliNameBoxEx.Location = new System.Drawing.Point(161, 85);
            this.aliNameBoxEx.Name = "aliNameBoxEx";
            this.aliNameBoxEx.Size = new System.Drawing.Size(274, 23);
            this.aliNameBoxEx.TabIndex = 3;
            this.aliNameBoxEx.SelectedIndexChanged += new System.EventHandler(this.aliNameBoxEx_SelectedIndexChanged);
            this.aliNameBoxEx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.aliNameBoxEx_KeyPress);
            // 
            // labelX2
            // 
            this.labelX2.BackgroundStyle.Class = "";
            this.labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX2.Location = new System.Drawing.Point(161, 56);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(75, 23);
            this.labelX2.TabIndex = 2;
            this.labelX2.Text = "诚信通帐号:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::X.AliFaFa.UI.Properties.Resources.cxt;
            this.pictureBox1.Location = new System.Drawing.Point(20, 96);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(128, 102);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // labelX1
            // 
            this.labelX1.BackgroundStyle.Class = "";
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.Location = new System.Drawing.Point(12, 12);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(245, 23);
            this.labelX1.TabIndex = 0;
            this.labelX1.Text = "<b>登录阿里发发,创造财富人生</b>";
            // 
            // cancelButX
            // 
            this.cancelButX.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.cancelButX.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButX.Location = new System.Drawing.Point(468, 385);
            this.cancelButX.Name = "cancelButX";
            this.cancelButX.Size = new System.Drawing.Size(75, 23);
            this.cancelButX.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cancelButX.TabIndex = 1;
            this.cancelButX.Text = "取消";
            // 
            // loginButX
            // 
            this.loginButX.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.loginButX.Location = new System.Drawing.Point(368, 385);
            this.loginButX.Name = "loginButX";
            this.loginButX.Size = new System.Drawing.Size(75, 23);
            this.loginButX.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.loginButX.TabIndex = 2;
            this.loginButX.Text = "登陆(&S)";
            this.loginButX.Click += new System.EventHandler(this.loginButX_Click);
            // 
            // LoginWorker
            // 
            this.LoginWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.LoginWorker_DoWork);
            this.LoginWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.LoginWorker_RunWorkerCompleted);
            // 
            // messageLab
            // 
            this.messageLab.BackgroundStyle.Class = "";
            this.messageLab.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.messageLab.Location = new System.Drawing.Point(54, 385);
            this.messageLab.Name = "messageLab";
            this.messageLab.Size = new System.Drawing.Size(308, 23);
            this.messageLab.TabIndex = 3;
            this.messageLab.Text = "请登录";
            // 
            // loadingCircle
            // 
            this.loadingCircle.Active = false;
            this.loadingCircle.Color = System.Drawing.Color.OrangeRed;
            this.loadingCircle.InnerCircleRadius = 8;
            this.loadingCircle.Location = new System.Drawing.Point(12, 385);
            this.loadingCircle.Name = "loadingCircle";
            this.loadingCircle.NumberSpoke = 24;
            this.loadingCircle.OuterCircleRadius = 9;
            this.loadingCircle.RotationSpeed = 100;
            this.loadingCircle.Size = new System.Drawing.Size(28, 23);
            this.loadingCircle.SpokeThickness = 4;
            this.loadingCircle.StylePreset = X.AliFaFa.UI.Miscellaneous.LoadingCircle.StylePresets.IE7;
            this.loadingCircle.TabIndex = 4;
            this.loadingCircle.Text = "loadingCircle1";
            this.loadingCircle.Visible = false;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(17, 343);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(0, 17);
            this.linkLabel1.TabIndex = 14;
            // 
            // labelX6
            // 
            this.labelX6.BackgroundStyle.Class = "";
            this.labelX6.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX6.Location = new System.Drawing.Point(161, 340);
            this.labelX6.Name = "labelX6";
            this.labelX6.Size = new System.Drawing.Size(201, 23);
            this.labelX6.TabIndex = 15;
            this.labelX6.Text = "若无法正常登陆，请尝试手工更新";
            // 
            // updateLinkLabel
            // 
            this.updateLinkLabel.AutoSize = true;
            this.updateLinkLabel.Location = new System.Drawing.Point(354, 343);
            this.updateLinkLabel.Name = "updateLinkLabel";
            this.updateLinkLabel.Size = new System.Drawing.Size(56, 17);
            this.updateLinkLabel.TabIndex = 16;
            this.updateLinkLabel.TabStop = true;
            this.updateLinkLabel.Text = "手工更新";
            this.updateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.updateLinkLabel_LinkClicked);
            // 
            // LoginForm
            // 
            this.AcceptButton = this.loginButX;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButX;
            this.ClientSize = new System.Drawing.Size(555, 420);
            this.Controls.Add(this.loadingCircle);
            this.Controls.Add(this.messageLab);
            this.Controls.Add(this.loginButX);
            this.Controls.Add(this.cancelButX);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "登陆到阿里发发";
            this.Load += new System.EventHandler(this.LoginForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.ButtonX cancelButX;
        private DevComponents.DotNetBar.ButtonX loginButX;
        private DevComponents.DotNetBar.LabelX labelX1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevComponents.DotNetBar.Controls.TextBoxX aliFaFaPassTextX;
        private DevComponents.DotNetBar.LabelX labelX4;
        private DevComponents.DotNetBar.Controls.TextBoxX aliPassTextX;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.Controls.ComboBoxEx aliNameBoxEx;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.Controls.CheckBoxX savePassCheckX;
        private DevComponents.DotNetBar.Controls.CheckBoxX saveAccountCheckX;
        private DevComponents.DotNetBar.LabelX labelX5;
        private System.Windows.Forms.LinkLabel regAliFaFaLink;
        private System.Windows.Forms.LinkLabel aliFaFaintroductiveLink;
        private System.Windows.Forms.LinkLabel cleanAccountLink;
        private System.ComponentModel.BackgroundWorker LoginWorker;
        private DevComponents.DotNetBar.LabelX messageLab;
        private X.AliFaFa.UI.Miscellaneous.LoadingCircle loadingCircle;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private DevComponents.DotNetBar.LabelX labelX6;
        private System.Windows.Forms.LinkLabel updateLinkLabel;
    }
}
