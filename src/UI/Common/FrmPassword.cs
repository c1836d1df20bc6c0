/*
 * Shows a borderless modal dialog that checks typed text against the password passed to the
 * constructor. The box shows a grey prompt as a placeholder: entering the box masks input and
 * clears the prompt, and leaving it empty puts the prompt back. Confirm sets DialogResult.OK only
 * when the text matches, and Cancel sets DialogResult.No.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Properties;

namespace LanriLor.UI.Common
{
    public class FrmPassword : Form
    {
        private string _password;

        private IContainer components;

        private Button btnYes;

        private Button btnNo;

        private PictureBox pictureBox1;

        private TextBox tbPassword;

        private Label lbPassword;

        private string _prompt = "请输入密码";

        public FrmPassword(string password)
        {
            this.InitializeComponent();
            this._password = password;
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            // Text equal to the prompt counts as empty. Only the typed text is trimmed, so with
            // password "abc" an input of " abc " is accepted.
            if (this.tbPassword.Text == this._prompt | this.tbPassword.Text == "")
            {
                MessageBox.Show("密码不能为空");
            }
            else if (this._password != this.tbPassword.Text.Trim())
            {
                MessageBox.Show("密码输入错误！");
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
        }

        private void tbPassword_Enter(object sender, EventArgs e)
        {
            this.tbPassword.PasswordChar = '*';
            if (this.tbPassword.Text == this._prompt)
            {
                this.tbPassword.Text = string.Empty;
            }
        }

        /// <summary>
        /// Sets PasswordChar to '\0' so the restored prompt shows as plain text instead of
        /// asterisks.
        /// </summary>
        private void tbPassword_Leave(object sender, EventArgs e)
        {
            if (this.tbPassword.Text == this._prompt || this.tbPassword.Text == string.Empty)
            {
                this.tbPassword.PasswordChar = '\0';
                this.tbPassword.Text = this._prompt;
            }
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
            this.tbPassword = new TextBox();
            this.lbPassword = new Label();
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
            this.btnYes.TabIndex = 60;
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
            this.btnNo.TabIndex = 61;
            this.btnNo.Text = "取消";
            this.btnNo.UseVisualStyleBackColor = false;
            this.btnNo.Click += new EventHandler(this.btnNo_Click);
            // pictureBox1
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.BackgroundImage = Resources.Common_Input;
            this.pictureBox1.Location = new Point(20, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(260, 34);
            this.pictureBox1.TabIndex = 62;
            this.pictureBox1.TabStop = false;
            // tbPassword
            this.tbPassword.BackColor = Color.FromArgb(58, 58, 58);
            this.tbPassword.BorderStyle = BorderStyle.None;
            this.tbPassword.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.tbPassword.ForeColor = Color.Gray;
            this.tbPassword.Location = new Point(83, 26);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new Size(187, 22);
            this.tbPassword.TabIndex = 64;
            this.tbPassword.Text = "请输入密码";
            this.tbPassword.Enter += new EventHandler(this.tbPassword_Enter);
            this.tbPassword.Leave += new EventHandler(this.tbPassword_Leave);
            // lbPassword
            this.lbPassword.AutoSize = true;
            this.lbPassword.BackColor = Color.FromArgb(58, 58, 58);
            this.lbPassword.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.lbPassword.ForeColor = Color.White;
            this.lbPassword.Location = new Point(29, 26);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new Size(58, 21);
            this.lbPassword.TabIndex = 63;
            this.lbPassword.Text = "密码：";
            // FrmPassword
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(63, 65, 72);
            this.BackgroundImage = Resources.Common_SmallBackground;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(300, 140);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.lbPassword);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmPassword";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "请输入密码";
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
