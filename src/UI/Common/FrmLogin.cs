/*
 * Collects an account and password behind grey placeholder text and logs in through the web
 * service as a modal dialog. Enter and Leave handlers swap the placeholder for typed text and
 * back. The Yes handler treats a box still holding its placeholder as empty. After a Login call
 * that passes WebUtility.Check, the result is stored and DialogResult becomes OK, which closes the
 * dialog; the caller then reads the result with GetLoginResult. Empty fields, a rejected check or
 * an exception leave the dialog open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Properties;
using LanriLor.Utility;

namespace LanriLor.UI.Common
{
    /// <summary>
    /// 登录窗口：帐号与密码，登录成功返回 OK，结果由 GetLoginResult 取得。
    /// </summary>
    public class FrmLogin : Form
    {
        /// <summary>
        /// Stays null until a login succeeds, so read it only after ShowDialog returns OK.
        /// </summary>
        private LanriLor.WebReference.LoginResult _loginResult;

        private IContainer components;

        private Label lbTitle;

        private PictureBox pictureBox1;

        private Label lbCode;

        private TextBox tbCode;

        private PictureBox pictureBox2;

        private Label lbPassword;

        private TextBox tbPassword;

        private Button btnYes;

        private Button btnNo;

        /// <summary>
        /// Matched by exact text, so typing these very words is read as an empty field.
        /// </summary>
        private string _codePrompt = "请输入帐号";

        private string _passwordPrompt = "请输入密码";

        public FrmLogin()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 登录结果（ShowDialog 返回 OK 后有效）
        /// </summary>
        public LanriLor.WebReference.LoginResult GetLoginResult()
        {
            return this._loginResult;
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            // 提示文字视为未输入
            string code = this.tbCode.Text == this._codePrompt ? string.Empty : this.tbCode.Text.Trim();
            // Trimming makes input of only spaces count as empty, and leading or trailing spaces
            // are not sent.
            string password = this.tbPassword.Text == this._passwordPrompt ? string.Empty : this.tbPassword.Text.Trim();
            if (code == "")
            {
                MessageBox.Show("帐号不能为空");
                return;
            }
            if (password == "")
            {
                MessageBox.Show("密码不能为空");
                return;
            }
            // The finally block resets the cursor whether the login succeeds, is rejected or
            // throws.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                LanriLor.WebReference.MyWebService myWebService = new LanriLor.WebReference.MyWebService();
                LanriLor.WebReference.LoginResult result = myWebService.Login(0, code, password);
                // 帐号或密码错误时显示服务器的提示，窗口保持打开
                if (!WebUtility.Check(result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                {
                    return;
                }
                this._loginResult = result;
                // Setting DialogResult on a modal form closes it; an exception skips this line, so
                // the dialog stays open after the message.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void tbCode_Enter(object sender, EventArgs e)
        {
            if (this.tbCode.Text == this._codePrompt)
            {
                this.tbCode.Text = string.Empty;
                this.tbCode.ForeColor = Color.White;
            }
        }

        private void tbCode_Leave(object sender, EventArgs e)
        {
            // Only a fully empty box gets the placeholder back; text of only spaces is left as
            // typed.
            if (this.tbCode.Text == string.Empty)
            {
                this.tbCode.ForeColor = Color.Gray;
                this.tbCode.Text = this._codePrompt;
            }
        }

        private void tbPassword_Enter(object sender, EventArgs e)
        {
            // 先设掩码再清空，输入的每个字符都被隐藏
            this.tbPassword.PasswordChar = '*';
            if (this.tbPassword.Text == this._passwordPrompt)
            {
                this.tbPassword.Text = string.Empty;
                this.tbPassword.ForeColor = Color.White;
            }
        }

        private void tbPassword_Leave(object sender, EventArgs e)
        {
            if (this.tbPassword.Text == this._passwordPrompt || this.tbPassword.Text == string.Empty)
            {
                // '\0' turns masking off so the placeholder words stay readable; the next Enter
                // turns masking back on.
                this.tbPassword.PasswordChar = '\0';
                this.tbPassword.ForeColor = Color.Gray;
                this.tbPassword.Text = this._passwordPrompt;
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

        /// <summary>
        /// 两个输入框的初始 Text 必须等于各自的提示文字
        /// </summary>
        private void InitializeComponent()
        {
            this.lbTitle = new Label();
            this.pictureBox1 = new PictureBox();
            this.lbCode = new Label();
            this.tbCode = new TextBox();
            this.pictureBox2 = new PictureBox();
            this.lbPassword = new Label();
            this.tbPassword = new TextBox();
            this.btnYes = new Button();
            this.btnNo = new Button();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            ((ISupportInitialize)this.pictureBox2).BeginInit();
            this.SuspendLayout();
            // lbTitle
            this.lbTitle.AutoSize = true;
            this.lbTitle.BackColor = Color.Transparent;
            this.lbTitle.Font = new Font("微软雅黑", 14f, FontStyle.Bold, GraphicsUnit.Point, 134);
            this.lbTitle.ForeColor = Color.White;
            this.lbTitle.Location = new Point(20, 15);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new Size(88, 26);
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "用户登录";
            // pictureBox1
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.BackgroundImage = Resources.Common_Input;
            this.pictureBox1.Location = new Point(20, 55);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(260, 34);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // lbCode
            this.lbCode.AutoSize = true;
            this.lbCode.BackColor = Color.FromArgb(58, 58, 58);
            this.lbCode.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.lbCode.ForeColor = Color.White;
            this.lbCode.Location = new Point(29, 61);
            this.lbCode.Name = "lbCode";
            this.lbCode.Size = new Size(58, 21);
            this.lbCode.TabIndex = 2;
            this.lbCode.Text = "帐号：";
            // tbCode
            this.tbCode.BackColor = Color.FromArgb(58, 58, 58);
            this.tbCode.BorderStyle = BorderStyle.None;
            this.tbCode.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.tbCode.ForeColor = Color.Gray;
            this.tbCode.Location = new Point(83, 61);
            this.tbCode.Name = "tbCode";
            this.tbCode.Size = new Size(187, 22);
            this.tbCode.TabIndex = 3;
            this.tbCode.Text = "请输入帐号";
            this.tbCode.Enter += new EventHandler(this.tbCode_Enter);
            this.tbCode.Leave += new EventHandler(this.tbCode_Leave);
            // pictureBox2
            this.pictureBox2.BackColor = Color.Transparent;
            this.pictureBox2.BackgroundImage = Resources.Common_Input;
            this.pictureBox2.Location = new Point(20, 100);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(260, 34);
            this.pictureBox2.TabIndex = 4;
            this.pictureBox2.TabStop = false;
            // lbPassword
            this.lbPassword.AutoSize = true;
            this.lbPassword.BackColor = Color.FromArgb(58, 58, 58);
            this.lbPassword.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.lbPassword.ForeColor = Color.White;
            this.lbPassword.Location = new Point(29, 106);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new Size(58, 21);
            this.lbPassword.TabIndex = 5;
            this.lbPassword.Text = "密码：";
            // tbPassword
            this.tbPassword.BackColor = Color.FromArgb(58, 58, 58);
            this.tbPassword.BorderStyle = BorderStyle.None;
            this.tbPassword.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.tbPassword.ForeColor = Color.Gray;
            this.tbPassword.Location = new Point(83, 106);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new Size(187, 22);
            this.tbPassword.TabIndex = 6;
            this.tbPassword.Text = "请输入密码";
            this.tbPassword.Enter += new EventHandler(this.tbPassword_Enter);
            this.tbPassword.Leave += new EventHandler(this.tbPassword_Leave);
            // btnYes
            this.btnYes.BackColor = Color.FromArgb(63, 65, 72);
            this.btnYes.BackgroundImage = Resources.Common_Confirm;
            this.btnYes.FlatAppearance.BorderSize = 0;
            this.btnYes.FlatStyle = FlatStyle.Flat;
            this.btnYes.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnYes.ForeColor = Color.White;
            this.btnYes.Location = new Point(155, 155);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(125, 30);
            this.btnYes.TabIndex = 7;
            this.btnYes.Text = "登录";
            this.btnYes.UseVisualStyleBackColor = false;
            this.btnYes.Click += new EventHandler(this.btnYes_Click);
            // btnNo
            this.btnNo.BackColor = Color.FromArgb(63, 65, 72);
            this.btnNo.BackgroundImage = Resources.Common_Cancel;
            this.btnNo.FlatAppearance.BorderSize = 0;
            this.btnNo.FlatStyle = FlatStyle.Flat;
            this.btnNo.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnNo.ForeColor = Color.White;
            this.btnNo.Location = new Point(20, 155);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new Size(125, 30);
            this.btnNo.TabIndex = 8;
            this.btnNo.Text = "退出";
            this.btnNo.UseVisualStyleBackColor = false;
            this.btnNo.Click += new EventHandler(this.btnNo_Click);
            // FrmLogin
            this.AcceptButton = this.btnYes;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(63, 65, 72);
            this.BackgroundImage = Resources.Common_SmallBackground;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(300, 205);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.lbPassword);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.tbCode);
            this.Controls.Add(this.lbCode);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lbTitle);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmLogin";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "用户登录";
            ((ISupportInitialize)this.pictureBox1).EndInit();
            ((ISupportInitialize)this.pictureBox2).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
