using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Properties;
using LanriLor.Utility;

namespace LanriLor.UI.Teacher
{
    /// <summary>
    /// 输入一个个人标签的对话框。GetText 在关闭后仍可读取。
    /// </summary>
    public class FrmPersonalLabel : Form
    {
        private IContainer components;

        private Button btnYes;

        private Button btnNo;

        private PictureBox pictureBox1;

        private TextBox tbLabel;

        private Label lbLabel;

        public FrmPersonalLabel()
        {
            this.InitializeComponent();
            ControlUtility.SetLengthLimit(this.tbLabel);
        }

        /// <summary>
        /// 输入的标签文字（已去空格）
        /// </summary>
        public string GetText()
        {
            return this.tbLabel.Text.Trim();
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            // An empty or blank tag is refused and the dialog stays open.
            if (this.tbLabel.Text.Trim() == string.Empty)
            {
                MessageBox.Show("个人标签不能为空");
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnYes = new Button();
            this.btnNo = new Button();
            this.pictureBox1 = new PictureBox();
            this.tbLabel = new TextBox();
            this.lbLabel = new Label();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.SuspendLayout();
            // btnYes
            this.btnYes.BackColor = Color.FromArgb(63, 65, 72);
            this.btnYes.BackgroundImage = Resources.Common_Confirm;
            this.btnYes.FlatAppearance.BorderSize = 0;
            this.btnYes.FlatStyle = FlatStyle.Flat;
            this.btnYes.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnYes.ForeColor = Color.White;
            this.btnYes.Location = new Point(155, 83);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(125, 30);
            this.btnYes.TabIndex = 1;
            this.btnYes.Text = "确定";
            this.btnYes.UseVisualStyleBackColor = false;
            this.btnYes.Click += new EventHandler(this.btnYes_Click);
            // btnNo
            this.btnNo.BackColor = Color.FromArgb(63, 65, 72);
            this.btnNo.BackgroundImage = Resources.Common_Cancel;
            this.btnNo.FlatAppearance.BorderSize = 0;
            this.btnNo.FlatStyle = FlatStyle.Flat;
            this.btnNo.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnNo.ForeColor = Color.White;
            this.btnNo.Location = new Point(20, 83);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new Size(125, 30);
            this.btnNo.TabIndex = 2;
            this.btnNo.Text = "取消";
            this.btnNo.UseVisualStyleBackColor = false;
            this.btnNo.Click += new EventHandler(this.btnNo_Click);
            // pictureBox1
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.BackgroundImage = Resources.Common_Input;
            this.pictureBox1.Location = new Point(20, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(260, 34);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // tbLabel
            this.tbLabel.BackColor = Color.FromArgb(58, 58, 58);
            this.tbLabel.BorderStyle = BorderStyle.None;
            this.tbLabel.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.tbLabel.ForeColor = Color.White;
            this.tbLabel.Location = new Point(83, 26);
            this.tbLabel.MaxLength = 16;
            this.tbLabel.Name = "tbLabel";
            this.tbLabel.Size = new Size(187, 22);
            this.tbLabel.TabIndex = 0;
            // lbLabel
            this.lbLabel.AutoSize = true;
            this.lbLabel.BackColor = Color.FromArgb(58, 58, 58);
            this.lbLabel.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.lbLabel.ForeColor = Color.White;
            this.lbLabel.Location = new Point(29, 26);
            this.lbLabel.Name = "lbLabel";
            this.lbLabel.Size = new Size(58, 21);
            this.lbLabel.TabIndex = 4;
            this.lbLabel.Text = "标签：";
            // FrmPersonalLabel
            this.AcceptButton = this.btnYes;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(63, 65, 72);
            this.BackgroundImage = Resources.Common_SmallBackground;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(300, 140);
            this.Controls.Add(this.tbLabel);
            this.Controls.Add(this.lbLabel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmPersonalLabel";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "个人标签";
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
